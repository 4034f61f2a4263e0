namespace mercApp.core.actions
{
	/// <summary>
	/// Buys the missing wares with coins and starts the research.
	/// </summary>
	public class BuyAndStartResearch : BuyAndStart
	{
		public string type;

		public BuyAndStartResearch(string type)
		{
			this.type = type;
		}
	}
}
