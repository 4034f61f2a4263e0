using mercApp.core.actions;
using mercApp.models;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class GroupWarListScroller : ListScroller<GetGroupWars.GroupWar>
	{
		/// <summary>
		/// The opponent and the region fought over, e.g. "[NW] Night Wolves: Region 4".
		/// </summary>
		protected override void Fill(GameObject row, GetGroupWars.GroupWar war)
		{
			row.GetComponent<Text>().text = string.Format("[{0}] {1}: {2}", war.tag, war.name, Models.i18n.Get("map.region." + war.region));
		}
	}
}
