using UnityEngine;
using UnityEngine.UI;
using scene.ui.page;

namespace scene.ui
{
	/// <summary>
	/// Pages under a tab bar.
	/// </summary>
	public class PageCollection : MonoBehaviour
	{
		public RectTransform tabs;

		/// <summary>
		/// A tab per page, shown while the page is enabled and titled by it.
		/// </summary>
		public void UpdateTabs()
		{
			var pages = GetComponentsInChildren<TabPage>(true);
			for (int i = 0; i < pages.Length; i++)
			{
				if (i == tabs.childCount) new GameObject("tab" + i).AddComponent<Text>().transform.SetParent(tabs, false);
				var tab = tabs.GetChild(i).GetComponent<Text>();
				bool enabled = pages[i].IsEnabled();
				tab.gameObject.SetActive(enabled);
				if (enabled) tab.text = pages[i].GetTitle();
			}
		}
	}
}
