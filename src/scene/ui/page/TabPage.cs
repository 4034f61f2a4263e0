/*
 * Base for tab pages: each gives a title and is enabled unless it overrides IsEnabled.
 */
using UnityEngine;

namespace scene.ui.page
{
	public abstract class TabPage : MonoBehaviour
	{
		public abstract string GetTitle();

		public virtual bool IsEnabled()
		{
			return true;
		}
	}
}
