namespace mercApp.core.actions
{
	/// <summary>
	/// Finishes a running entry of the town for coins.
	/// </summary>
	public class FinishNext : AAction<object>
	{
		public string nextID;

		public FinishNext(string nextID)
		{
			this.nextID = nextID;
		}
	}
}
