/*
 * Display modes for map regions; DEFAULT is the only value.
 */
namespace mercApp.map
{
	public enum RegionDisplayMode
	{
		DEFAULT
	}
}
