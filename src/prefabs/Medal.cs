/*
 * Displays one map-region medal. Its caption comes from localization, and its icon is assigned
 * when ResourceHolder raises LoadResourceEvent. It is dimmed while locked.
 */
using mercApp.models;
using scene;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class Medal : MonoBehaviour
	{
		public Text _region;
		public Image _icon;

		public void SetRegion(int region)
		{
			_region.text = Models.i18n.Get("map.region." + region);
			ResourceHolder.LoadResourceEvent += resources => _icon.sprite = resources.mapProfilesNamed[region.ToString()];
		}

		public void SetUnlocked(bool unlocked)
		{
			// Locked medals are drawn at 0.2 alpha through the icon's CanvasGroup.
			_icon.GetComponent<CanvasGroup>().alpha = unlocked ? 1f : 0.2f;
		}
	}
}
