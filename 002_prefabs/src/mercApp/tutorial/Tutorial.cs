namespace mercApp.tutorial
{
	public static class Tutorial
	{
		private static GroupHint _groupStep;

		public static ATutorialStep GroupStep()
		{
			return _groupStep ?? (_groupStep = new GroupHint());
		}
	}
}
