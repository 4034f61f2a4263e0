using System;
using scene.ui;
using UnityEngine;

/// <summary>
/// Starts the game against the server at the settings' address, runs frames until the UI is
/// initialised, and prints the screen.
/// </summary>
public static class Program
{
	public static void Main()
	{
		bool ready = false;
		Scene.Build();
		UiController.InitializedEvent += () => ready = true;
		for (int i = 0; i < 100 && !ready; i++)
		{
			Host.Frame();
			System.Threading.Thread.Sleep(20);
		}
		Host.Frame();
		Console.Write(Host.Print());
	}
}
