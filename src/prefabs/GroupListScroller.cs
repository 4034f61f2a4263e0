/*
 * Fills each group search row by passing its GroupInfo to the row's GroupListEntry.
 */
using mercApp.core.actions;
using UnityEngine;

namespace prefabs
{
	public class GroupListScroller : ListScroller<SearchGroup.GroupInfo>
	{
		protected override void Fill(GameObject row, SearchGroup.GroupInfo group)
		{
			row.GetComponent<GroupListEntry>().SetData(group);
		}
	}
}
