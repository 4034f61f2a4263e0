/*
 * Action applying to the group with this ID, with a text.
 */
namespace mercApp.core.actions
{
	public class AddApplication : AAction<object>
	{
		public string groupID;
		public string text;

		public AddApplication(string groupID, string text)
		{
			this.groupID = groupID;
			this.text = text;
		}
	}
}
