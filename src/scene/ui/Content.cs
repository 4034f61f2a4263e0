using UnityEngine;

namespace scene.ui
{
	/// <summary>
	/// Holds the windows by name; window is the one shown.
	/// </summary>
	public class Content : MonoBehaviour
	{
		public Window window;
	}
}
