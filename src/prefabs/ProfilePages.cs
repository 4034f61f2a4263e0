using System.Linq;
using mercApp.models;
using scene.ui;

namespace prefabs
{
	/// <summary>
	/// The pages of a player's profile; user is the player shown.
	/// </summary>
	public class ProfilePages : PageCollection
	{
		public User user;

		/// <summary>
		/// Shows the player: the medals, the achievements list (its data before its rows are built)
		/// and the tabs.
		/// </summary>
		private void OnEnable()
		{
			user = Models.user;
			foreach (var page in GetComponentsInChildren<MedalsPage>(true)) page.RefreshUser();
			var list = GetComponentInChildren<AchievementScroller>(true);
			list.SetData(Models.con.achievements.Values.ToList());
			list.gameObject.SetActive(true);
			UpdateTabs();
		}
	}
}
