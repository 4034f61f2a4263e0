using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Host.Frame();
		Console.Write(Host.Print());
	}
}
