/*
 * Action naming the skin type to buy; its result type is object.
 */
namespace mercApp.core.actions
{
	public class BuySkinItem : AAction<object>
	{
		public string type;

		public BuySkinItem(string type)
		{
			this.type = type;
		}
	}
}
