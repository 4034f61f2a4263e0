namespace mercApp.models
{
	public static class GroupHelpers
	{
		/// <summary>
		/// Only the group's leader edits it.
		/// </summary>
		public static bool CanEditGroup(Group group)
		{
			Group.Member member;
			return group.members.TryGetValue(Models.user.userID, out member) && member.role == "leader";
		}
	}
}
