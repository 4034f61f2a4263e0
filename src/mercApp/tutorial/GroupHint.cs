/*
 * Tutorial step about groups that completes itself at once when the user already has a group. Its
 * text, which names the ranks needed to create and join a group, is built only when the User
 * changes.
 */
using mercApp.models;

namespace mercApp.tutorial
{
	public class GroupHint : ATutorialStep
	{
		public static string stepName = "group";

		public GroupHint()
		{
			_name = stepName;
			ChangeEventSource<User>.Changed += OnUserChanged;
		}

		public override bool Init()
		{
			if (Models.user.hasGroup)
			{
				Complete();
				return false;
			}

			return true;
		}

		void OnUserChanged( object sender, ChangedArgs<User> e )
		{
			_text = Models.i18n.Get("tutorial.step.group", 
				"createRank", 
				Models.i18n.Get("rank_" + Group.MIN_RANK_TO_CREATE),
				"joinRank",
				Models.i18n.Get("rank_" + Group.MIN_RANK_TO_JOIN));
		}
	}
}
