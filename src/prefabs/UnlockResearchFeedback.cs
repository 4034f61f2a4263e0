/*
 * Feedback panel for a newly unlocked research. It plays a voice line on enable. SetData sets the
 * unit icon and the attacker unit's title in upper case, and copies each image into a mirrored
 * second image.
 */
using UnityEngine;
using UnityEngine.UI;
using scene;
using scene.audio;
using mercApp.models;
using mercApp.models.Constants;

namespace prefabs
{
	public class UnlockResearchFeedback : MonoBehaviour 
	{
		public Image iconImage;
		public Image mirroredIcon;
		public Text titleText;
		public Image unitImage;
		public Image mirroredImage;

		private void OnEnable()
		{
			SoundController.PlaySound(Sound.VOICE_GOT_IT);
		}

		public void SetData(Research research) 
		{
			mirroredIcon.sprite = iconImage.sprite = research.GetUnitIcon();
			titleText.text = research.GetAttackerUnit().GetTitle().ToUpper();

			var skin = Models.con.skinItems[Models.user.currentSkin];
			// Skinned image loads through a callback; both unit images receive it.
			research.GetAttackerUnit().GetSkinedImage(skin, sprite => mirroredImage.sprite = unitImage.sprite = sprite);
		}
	}
}
