/*
 * Action naming the research type to start; its result type is object.
 */
namespace mercApp.core.actions
{
	public class StartResearch : AAction<object>
	{
		public string type;

		public StartResearch(string type)
		{
			this.type = type;
		}
	}
}
