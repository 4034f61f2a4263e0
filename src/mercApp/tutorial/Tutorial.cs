/*
 * Returns one lazily made GroupHint and MapTutorial, each built on first request and reused on
 * later calls.
 */
namespace mercApp.tutorial
{
	public static class Tutorial
	{
		private static GroupHint _groupStep;
		private static MapTutorial _mapStep;

		public static ATutorialStep GroupStep()
		{
			return _groupStep ?? (_groupStep = new GroupHint());
		}

		public static ATutorialStep MapStep()
		{
			return _mapStep ?? (_mapStep = new MapTutorial());
		}
	}
}
