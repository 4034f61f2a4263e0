using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player anew on the example's scene.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Scene.Build();
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Touch At(float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
	{
		return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };
	}

	/// <summary>One frame with these touches down.</summary>
	protected static void Touches(params Touch[] touches)
	{
		Host.SetTouches(touches);
		Host.Frame();
	}
}
