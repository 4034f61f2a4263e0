/*
 * Action naming the skin type to activate; its result type is object.
 */
namespace mercApp.core.actions
{
	public class ActivateSkinItem : AAction<object>
	{
		public string type;

		public ActivateSkinItem(string type)
		{
			this.type = type;
		}
	}
}
