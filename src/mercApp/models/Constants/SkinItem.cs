using System.Collections.Generic;

namespace mercApp.models.Constants
{
	public class SkinItem
	{
		public string type;
		public string name;
		public int coin;
		public int sort;
		/// <summary>
		/// Bonus in percent by effect name.
		/// </summary>
		public Dictionary<string, double> effects;
	}
}
