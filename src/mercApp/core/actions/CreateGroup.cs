/*
 * Action creating a group from a name, a tag and a profile text.
 */
namespace mercApp.core.actions
{
	public class CreateGroup : AAction<object>
	{
		public string name;
		public string tag;
		public string profileText;

		public CreateGroup(string name, string tag, string profileText)
		{
			this.name = name;
			this.tag = tag;
			this.profileText = profileText;
		}
	}
}
