/*
 * Shows one research requirement: it looks up the research by type, then fills its icon for the
 * given level, its title, and the localized word for level followed by the number.
 */
using UnityEngine;
using UnityEngine.UI;
using mercApp.models;
using Constants = mercApp.models.Constants;

namespace prefabs
{
	public class ResearchRequirement : ARequirement
	{
		public Image _icon;
		public Text _textRequirement;
		public Text _textLevel;

		public override void SetData(string type, int level)
		{
			Constants.Research conResearch = Models.con.research[type];

			_icon.sprite = conResearch.GetIcon(level);
			_textRequirement.text = conResearch.GetTitle();
			_textLevel.text = string.Format("{0} {1}", Models.i18n.Get("level"), level);
		}
	}
}
