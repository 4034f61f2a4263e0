using UnityEngine;

namespace scene.audio
{
	public class SoundController : MonoBehaviour
	{
		public AudioSource source;

		private static SoundController _instance;

		private void Awake()
		{
			_instance = this;
		}

		/// <summary>
		/// Plays the clip named after the sound.
		/// </summary>
		public static void PlaySound(Sound sound)
		{
			_instance.source.clip = Resources.Load<AudioClip>("sounds/" + sound);
			_instance.source.Play();
		}
	}
}
