namespace mercApp.tutorial
{
	/// <summary>
	/// The map's step, done once the player has seen a battle's result.
	/// </summary>
	public class MapTutorial : ATutorialStep
	{
		public MapTutorial()
		{
			_name = "map";
		}

		public override bool Init()
		{
			return true;
		}
	}
}
