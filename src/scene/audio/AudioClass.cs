/*
 * Audio categories as bit values; ALL is 7, all three combined.
 */
namespace scene.audio
{
	public enum AudioClass
	{
		SOUND = 1,
		MUSIC = 2,
		AMBIENCE = 4,
		ALL = 7,
	}
}
