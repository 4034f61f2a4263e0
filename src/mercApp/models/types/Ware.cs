/*
 * Amounts of four wares: food, buildingMat, fuel and ammo.
 */
namespace mercApp.models.types
{
	public class Ware
	{
		public int food;
		public int buildingMat;
		public int fuel;
		public int ammo;
	}
}
