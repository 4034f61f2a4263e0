using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace scene
{
	/// <summary>
	/// Loads the named sprite sets of the game's art.
	/// </summary>
	public class ResourceHolder : MonoBehaviour
	{
		public Dictionary<string, Sprite> skinsTeamsNamed;
		public Dictionary<string, Sprite> mapProfilesNamed;
		public Dictionary<string, Sprite> achievementsNamed;

		private static ResourceHolder _loaded;
		private static Action<ResourceHolder> _onLoad;

		/// <summary>
		/// Raised once the art is loaded; a handler added after that runs at once.
		/// </summary>
		public static event Action<ResourceHolder> LoadResourceEvent
		{
			add { if (_loaded != null) value(_loaded); else _onLoad += value; }
			remove { _onLoad -= value; }
		}

		private void Awake()
		{
			skinsTeamsNamed = Load("skins");
			mapProfilesNamed = Load("mapProfiles");
			achievementsNamed = Load("achievements");

			_loaded = this;
			var handlers = _onLoad;
			_onLoad = null;
			if (handlers != null) handlers(this);
		}

		private static Dictionary<string, Sprite> Load(string path)
		{
			return Resources.LoadAll<Sprite>(path).ToDictionary(s => s.name);
		}
	}
}
