using System.Collections.Generic;
using mercApp.models.types;
using UnityEngine;

namespace mercApp.models.Constants
{
	public class Research
	{
		public string type;
		/// <summary>
		/// The costs of reaching the next level, one per level.
		/// </summary>
		public List<Ware> costs;
		/// <summary>
		/// Seconds the research takes, one per level.
		/// </summary>
		public List<double> durations;
		/// <summary>
		/// Building level needed, by building type.
		/// </summary>
		public Dictionary<string, int> buildingRequirements;

		public double GetDuration(int level)
		{
			return durations[level];
		}

		public Sprite GetUnitIcon()
		{
			return Resources.Load<Sprite>("units/" + type);
		}

		public Sprite GetIcon(int level)
		{
			return Resources.Load<Sprite>("research/" + type + "_" + level);
		}

		public string GetTitle()
		{
			return GetAttackerUnit().GetTitle();
		}

		public Unit GetAttackerUnit()
		{
			return Models.con.units[type];
		}
	}
}
