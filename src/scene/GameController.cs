using mercApp;
using mercApp.core;
using mercApp.core.actions;
using scene.ui;
using UnityEngine;

namespace scene
{
	/// <summary>
	/// The start: logs in, then initialises the UI; each frame it hands the server's answers on.
	/// </summary>
	public class GameController : MonoBehaviour
	{
		public static GameController instance;

		public Feedback feedback;

		private void Awake()
		{
			instance = this;
		}

		private void Start()
		{
			new Login().Run(result => UiController.Initialize());
		}

		private void Update()
		{
			App.Update();
			TimerController.Update();
		}
	}
}
