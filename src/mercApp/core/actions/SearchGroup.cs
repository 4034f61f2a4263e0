/*
 * Group search request by term, answered with a Result that lists GroupInfo entries.
 */
using System.Collections.Generic;
using mercApp.models;
using mercApp.models.profiles;

namespace mercApp.core.actions
{
	/// <summary>
	/// Finds the groups whose name or tag holds the term.
	/// </summary>
	public class SearchGroup : AAction<SearchGroup.Result>
	{
		public string term;

		public SearchGroup(string term)
		{
			this.term = term;
		}

		public class Result
		{
			public List<GroupInfo> groups;
		}

		/// <summary>
		/// Carries the same profile fields as Group through IGroupProfileable, so a search hit can
		/// be shown like a group. It has no applicants or unread count.
		/// </summary>
		public class GroupInfo : IGroupProfileable
		{
			public string groupID { get; set; }
			public string name { get; set; }
			public string tag { get; set; }
			public int rankPoints { get; set; }
			public string profileText { get; set; }
			public string image { get; set; }
			public bool searching { get; set; }
			public bool applying { get; set; }
			public Dictionary<string, Group.Member> members { get; set; }
			public List<Group.AchievementStage> achievements { get; set; }
		}
	}
}
