using System.Collections.Generic;

namespace mercApp.models.profiles
{
	/// <summary>
	/// What a group's profile shows: the player's own group or one found by a search.
	/// </summary>
	public interface IGroupProfileable
	{
		string groupID { get; }
		string name { get; }
		string tag { get; }
		int rankPoints { get; }
		string profileText { get; }
		string image { get; }
		bool searching { get; }
		/// <summary>
		/// The player has applied to the group.
		/// </summary>
		bool applying { get; }
		Dictionary<string, Group.Member> members { get; }
		List<Group.AchievementStage> achievements { get; }
	}
}
