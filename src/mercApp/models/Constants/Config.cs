using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace mercApp.models.Constants
{
	/// <summary>
	/// The game's configuration as the server sends it.
	/// </summary>
	public class Config
	{
		/// <summary>
		/// Missing wares that one coin buys.
		/// </summary>
		public int waresPerCoin;
		/// <summary>
		/// Seconds of running research that one coin finishes.
		/// </summary>
		public int secondsPerCoin;
		public Dictionary<string, SkinItem> skinItems;
		public Dictionary<string, Research> research;
		public Dictionary<string, Unit> units;
		public Dictionary<int, Achievement> achievements;

		private Dictionary<string, Sprite> _effectIcons;

		/// <summary>
		/// The skin effects' icons by effect name.
		/// </summary>
		public Dictionary<string, Sprite> effectIcons
		{
			get { return _effectIcons ?? (_effectIcons = Resources.LoadAll<Sprite>("effects").ToDictionary(s => s.name)); }
		}
	}
}
