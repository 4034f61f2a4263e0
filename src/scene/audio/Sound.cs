/*
 * Names the sounds: the button sound and three voice sounds.
 */
namespace scene.audio
{
	public enum Sound
	{
		BUTTON,
		VOICE_VICTORY,
		VOICE_DEFEAT,
		VOICE_GOT_IT
	}
}
