using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using mercApp;
using mercApp.models;
using Newtonsoft.Json.Linq;
using scene.ui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the server stand-in on a free loopback port and the player anew on the
/// example's scene.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected Server server;

	/// <summary>
	/// Starts the game, the server's state first changed by edit, and waits for the login.
	/// </summary>
	protected void Start(Action<JObject> edit = null)
	{
		Boot(edit);
		Settle();
	}

	protected void Boot(Action<JObject> edit = null)
	{
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		App.serverUrl = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
		port.Stop();
		server = new Server(App.serverUrl);
		if (edit != null) edit(server.state);
		// A new start of the player: no models yet, and none kept for Changed.
		foreach (var f in typeof(Models).GetFields())
		{
			var source = f.FieldType.BaseType;
			if (source.IsGenericType && source.GetGenericTypeDefinition() == typeof(ChangeEventSource<>))
				source.GetMethod("MaybeFireChanged").Invoke(null, new object[2]);
			f.SetValue(null, null);
		}
		Host.Reset();
		Scene.Build();
	}

	public void Dispose()
	{
		Host.Reset();
		if (server != null) server.Dispose();
	}

	/// <summary>
	/// Runs frames until every request sent has been answered, and one frame more.
	/// </summary>
	protected static void Settle()
	{
		for (int i = 0; i < 500; i++)
		{
			Host.Frame();
			if (App.pendingRequests == 0)
			{
				Host.Frame();
				return;
			}
			Thread.Sleep(2);
		}
		throw new TimeoutException();
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Clicks the button on the component's object and waits for the answers.
	/// </summary>
	protected static void Click(Component target)
	{
		target.GetComponent<Button>().onClick.Invoke();
		Settle();
	}

	/// <summary>
	/// Shows the window and waits for the requests it sends.
	/// </summary>
	protected static Window Show(string window)
	{
		Window.Show(window);
		Settle();
		return UiController.content.window;
	}

	protected static Dialog dialog
	{
		get { return UiController.overlay.dialog; }
	}

	protected static Touch At(float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
	{
		return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };
	}

	/// <summary>
	/// One frame with these touches down.
	/// </summary>
	protected static void Touches(params Touch[] touches)
	{
		Host.SetTouches(touches);
		Host.Frame();
	}
}
