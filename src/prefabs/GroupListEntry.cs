using mercApp.core.actions;
using mercApp.models;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	/// <summary>
	/// A group found by the search; a click shows it in the page's view area.
	/// </summary>
	public class GroupListEntry : MonoBehaviour
	{
		public Text groupName;
		public Text points;

		private SearchGroup.GroupInfo _group;

		public void SetData(SearchGroup.GroupInfo group)
		{
			_group = group;
			groupName.text = string.Format("[{0}] {1}", group.tag, group.name);
			points.text = Models.i18n.Get("group.points", "points", group.rankPoints);
		}

		public void OnClick()
		{
			GetComponentInParent<GroupListPage>().viewArea.DisplayGroup(_group);
		}
	}
}
