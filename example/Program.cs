using System;
using System.Threading;
using mercApp;
using UnityEngine;

/// <summary>
/// Starts the game against the server at the settings' address, runs frames until the UI is
/// initialised and prints the screen; then shows each window named in the arguments and prints it.
/// </summary>
public static class Program
{
	public static void Main(string[] windows)
	{
		Scene.Build();
		Settle();
		Console.Write(Host.Print());
		foreach (var name in windows)
		{
			Console.WriteLine("--- " + name);
			Window.Show(name);
			Settle();
			Console.Write(Host.Print());
		}
	}

	private static void Settle()
	{
		do
		{
			Host.Frame();
			Thread.Sleep(20);
		}
		while (App.pendingRequests > 0);
		Host.Frame();
	}
}
