using mercApp.models.Constants;

namespace mercApp.models
{
	/// <summary>
	/// The models the server last sent.
	/// </summary>
	public static class Models
	{
		public static User user;
		public static Town town;
		public static Group group;
		public static Config con;
		public static Localization i18n;
	}
}
