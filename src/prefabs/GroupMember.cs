using mercApp.models;
using mercApp.models.profiles;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	/// <summary>
	/// A member or applicant of a group: name and role.
	/// </summary>
	public class GroupMember : MonoBehaviour
	{
		public Text userName;
		public Text role;

		public void Init(IGroupProfileable group, Group.Member member)
		{
			userName.text = member.name;
			role.text = Models.i18n.Get("group.role." + member.role);
		}
	}
}
