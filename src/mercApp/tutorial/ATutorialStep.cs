using UnityEngine;

namespace mercApp.tutorial
{
	public abstract class ATutorialStep
	{
		public string _name;
		public string _text;

		/// <summary>
		/// Whether the step is to be shown now.
		/// </summary>
		public abstract bool Init();

		/// <summary>
		/// Remembers the step as done.
		/// </summary>
		public void Complete()
		{
			PlayerPrefs.SetInt("tutorial." + _name, 1);
		}
	}
}
