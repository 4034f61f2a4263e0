using System;
using System.Collections.Generic;
using System.Linq;
using mercApp.models.Constants;
using mercApp.models.types;

namespace mercApp.models
{
	public class Town : ChangeEventSource<Town>
	{
		/// <summary>
		/// Research level by research type.
		/// </summary>
		public Dictionary<string, int> research;
		public Ware wares;
		public Dictionary<string, Building> buildings;
		/// <summary>
		/// Running research by nextID.
		/// </summary>
		public Dictionary<string, NextEntry> next;

		public NextEntry GetNextResearch(string type)
		{
			return next.Values.FirstOrDefault(e => e.type == type);
		}

		public bool HasCurrentResearch()
		{
			return next.Count > 0;
		}

		/// <summary>
		/// Research may start while none runs and it is below its last level.
		/// </summary>
		public bool MayResearch(Research research)
		{
			return !HasCurrentResearch() && this.research[research.type] < research.costs.Count;
		}

		public bool HasSufficientWaresToResearch(Research research)
		{
			Ware costs = research.costs[this.research[research.type]];
			return wares.food >= costs.food && wares.buildingMat >= costs.buildingMat && wares.fuel >= costs.fuel && wares.ammo >= costs.ammo;
		}

		public class Building
		{
			public int level;
		}

		public class NextEntry
		{
			public string nextID;
			public string type;
			public DateTime dtStart;
			public DateTime dtEnd;

			/// <summary>
			/// A coin for each started con.secondsPerCoin of the time left.
			/// </summary>
			public int GetCompletionCoins()
			{
				double seconds = Math.Max(0, (dtEnd - App.ServerNow).TotalSeconds);
				return (int)Math.Ceiling(seconds / Models.con.secondsPerCoin);
			}
		}
	}
}
