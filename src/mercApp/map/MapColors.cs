/*
 * Holds fixed colours for map regions, sectors, happenings and challenges, each built from byte
 * RGBA values and stored as a floating-point Color.
 */
using UnityEngine;

namespace mercApp.map {
	public static class MapColors {
		/// <summary>
		/// Color32 channels run 0 to 255, so an alpha of 1 becomes about 0.004 in the stored Color;
		/// only challengeRegion uses 255, giving alpha 1.
		/// </summary>
		public static readonly Color defaultRegion = new Color32(43,184,44,1);
		public static readonly Color currentRegion = new Color32(98,211,255,1);
		/// <summary>
		/// conqueredRegion, userRegion, conqueredSector and conqueredByGroup share 36,145,210 with
		/// alpha 1, so they render identically.
		/// </summary>
		public static readonly Color conqueredRegion = new Color32 (36, 145, 210, 1);
		public static readonly Color groupWarRegion = new Color32(222,136,0,1);
		public static readonly Color userRegion = new Color32 (36, 145, 210, 1);
		
		public static readonly Color outpostRegion = new Color32(30,130,30,1);
		public static readonly Color conqueredOutpostRegion = new Color32(20,100,150,1);
		
		public static readonly Color freeSector = new Color32(157,157,157,1);
		public static readonly Color battledSector = new Color32(52,229,126,1);
		public static readonly Color conqueredSector = new Color32 (36, 145, 210, 1);
		/// <summary>
		/// Same values as currentRegion.
		/// </summary>
		public static readonly Color conqueredByMe = new Color32 (98, 211, 255, 1);
		public static readonly Color conqueredByGroup = new Color32 (36, 145, 210, 1);
		public static readonly Color conqueredByOpponent = new Color32 (195, 95, 95, 1);
		
		public static readonly Color happeningDefault = new Color32(96,96,96,1);
		public static readonly Color happeningWarmup = new Color32(164,136,0,1);
		public static readonly Color happeningActive = new Color32(195,95,95,1);
		public static readonly Color happeningCooldown = new Color32(45,45,45,1);

		public static readonly Color challengeRegion = new Color32(195, 95, 95, 255);
	}
}
