/*
 * Shows one achievement icon and keeps its ID and stage. The sprite arrives through
 * LoadResourceEvent. A click opens a dialog with the title and the stage-specific description.
 */
using mercApp.models;
using Constants = mercApp.models.Constants;
using scene;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class ProfileAchievement : MonoBehaviour
	{
		private int _acvID;
		private int _stage;

		public void SetData(int acvID, int stage)
		{
			_acvID = acvID;
			_stage = stage;

			ResourceHolder.LoadResourceEvent += resources => GetComponent<Image>().sprite = resources.achievementsNamed[acvID.ToString()];
		}

		public void OnClick()
		{
			// The stored ID indexes Models.con.achievements, and the stored stage selects the
			// description.
			Constants.Achievement acv = Models.con.achievements[_acvID];
			Dialog.Show(acv.GetTitle(), acv.GetDescription(_stage), Models.i18n.Get("close"));
		}
	}
}
