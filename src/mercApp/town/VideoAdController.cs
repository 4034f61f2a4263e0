/*
 * Shows its game object only while the current user has a next video token, re-checked on every
 * User change; the subscription lasts from Start to OnDestroy.
 */
namespace mercApp.town
{
	using core;
	using models;
	using UnityEngine;

	public class VideoAdController : MonoBehaviour
	{
		private void Start()
		{
			ChangeEventSource<User>.Changed += OnUserChanged;
		}

		private void OnDestroy()
		{
			ChangeEventSource<User>.Changed -= OnUserChanged;
		}

		private void OnUserChanged(object sender, ChangedArgs<User> args)
		{
			gameObject.SetActive( args.Now.nextVideoToken != null );
		}
	}
}
