/*
 * Action cancelling the application to the group with this ID.
 */
namespace mercApp.core.actions
{
	public class CancelApplication : AAction<object>
	{
		public string groupID;

		public CancelApplication(string groupID)
		{
			this.groupID = groupID;
		}
	}
}
