using System;
using mercApp.models;
using mercApp.models.types;

namespace mercApp.core.actions
{
	/// <summary>
	/// An action that buys the missing wares with coins before it starts.
	/// </summary>
	public abstract class BuyAndStart : AAction<object>
	{
		/// <summary>
		/// A coin for each started con.waresPerCoin of the wares missing.
		/// </summary>
		public static int GetCoinsNeeded(Ware wares, Ware costs)
		{
			int missing = Math.Max(0, costs.food - wares.food) + Math.Max(0, costs.buildingMat - wares.buildingMat)
				+ Math.Max(0, costs.fuel - wares.fuel) + Math.Max(0, costs.ammo - wares.ammo);
			return (missing + Models.con.waresPerCoin - 1) / Models.con.waresPerCoin;
		}
	}
}
