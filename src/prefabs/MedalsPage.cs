/*
 * Builds the 25 region medals once, on the first RefreshUser call. Each call then updates which
 * medals are unlocked from the profile user's iteration.
 */
using mercApp.core;
using mercApp.models;
using scene.ui.page;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class MedalsPage : TabPage
	{
		private const int NUM_MEDALS = 25;

		public LayoutGroup _medalContainer;
		public GameObject _medalPrefab;

		public ProfilePages _parent;

		private Medal[] medals;

		public void RefreshUser()
		{
			if (medals == null)
			{
				medals = new Medal[NUM_MEDALS];

				for (int a = 0; a < NUM_MEDALS; a++)
				{
					Medal m = _medalContainer.AddInstance<Medal>(_medalPrefab);
					m.SetRegion(a+1);

					medals[a] = m;
				}
			}

			for (int a = 0; a < NUM_MEDALS; a++)
			{
				Medal m = medals[a];
				// Region a+1 is unlocked only when a+1 is below iteration. For example, iteration
				// 3 unlocks regions 1 and 2.
				m.SetUnlocked(a + 1 < _parent.user.iteration);
			}
		}

		public override string GetTitle()
		{
			return Models.i18n.Get("profile.medals", "name", _parent.user.name);
		}
	}
}
