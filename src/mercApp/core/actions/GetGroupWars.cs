using System.Collections.Generic;

namespace mercApp.core.actions
{
	public class GetGroupWars : AAction<GetGroupWars.Result>
	{
		public class Result
		{
			public List<GroupWar> groupWars;
		}

		/// <summary>
		/// A war of the player's group: the opponent group and the region.
		/// </summary>
		public class GroupWar
		{
			public string tag;
			public string name;
			public int region;
		}
	}
}
