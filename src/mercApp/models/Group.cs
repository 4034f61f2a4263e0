/*
 * Group model holding the profile fields required by IGroupProfileable and the members, keyed by
 * string. It also holds the pending applicants with an unread count, plus the limits for joining,
 * creating, name and tag length, and member count.
 */
using System.Collections.Generic;
using mercApp.models.profiles;

namespace mercApp.models
{
	public class Group : ChangeEventSource<Group>, IGroupProfileable
	{
		/// <summary>
		/// Rank thresholds: joining needs rank 3 and creating needs rank 5.
		/// </summary>
		public const int MIN_RANK_TO_JOIN = 3;
		public const int MIN_RANK_TO_CREATE = 5;
		public const int NAME_MIN_LENGTH = 3;
		public const int NAME_MAX_LENGTH = 24;
		public const int TAG_MIN_LENGTH = 2;
		public const int TAG_MAX_LENGTH = 5;
		public const int MAX_MEMBERS = 30;

		public string groupID { get; set; }
		public string name { get; set; }
		public string tag { get; set; }
		public int rankPoints { get; set; }
		public string profileText { get; set; }
		public string image { get; set; }
		public bool searching { get; set; }
		public bool applying { get; set; }
		public Dictionary<string, Member> members { get; set; }
		public List<AchievementStage> achievements { get; set; }
		public List<Member> applicants;
		public int numUnreadApplications;

		public class Member
		{
			public string userID;
			public string name;
			/// <summary>
			/// "leader", "member" or "applicant".
			/// </summary>
			public string role;
		}

		public class AchievementStage
		{
			public int acvID;
			public int stage;
		}
	}
}
