using System;
using System.Collections.Generic;
using System.Linq;

namespace mercApp.models
{
	public class User : ChangeEventSource<User>
	{
		public string userID;
		public string name;
		public int coin;
		public int rank;
		public int iteration;
		public bool hasGroup;
		/// <summary>
		/// Owned skins by type; the value marks the active one.
		/// </summary>
		public Dictionary<string, bool> skinItems;
		public string nextVideoToken;
		public Dictionary<int, UserAchievement> achievements;

		/// <summary>
		/// The active skin's type.
		/// </summary>
		public string currentSkin
		{
			get { return skinItems.First(e => e.Value).Key; }
		}

		public bool CanCreateGroup()
		{
			return rank >= Group.MIN_RANK_TO_CREATE;
		}

		public bool CanJoinGroup()
		{
			return rank >= Group.MIN_RANK_TO_JOIN;
		}

		public class UserAchievement
		{
			public DateTime? dtDone;
			public int stage;
			public int progress;
			public int required;
			public int offset;
		}
	}
}
