/*
 * Fullscreen battle result window. SetData stores the outcome, completes the map tutorial step and
 * shows the looted food, building materials and fuel. When nothing was looted it moves the
 * rescued-units text into the no-loot panel. Enabling the window plays the victory or defeat
 * voice.
 */
using UnityEngine;
using UnityEngine.UI;
using mercApp;
using mercApp.core;
using mercApp.models;
using mercApp.models.Constants;
using mercApp.models.types;
using mercApp.tutorial;
using scene.audio;
using scene.ui;

namespace prefabs
{
	public class BattleResultController : FullscreenWindow
	{

		//layout elements
		public GameObject wares;

        public GameObject food;
        public Text foodText;

        public GameObject buildingMat;
        public Text buildingMatText;

        public GameObject fuel;
        public Text fuelText;

        public Text rescued;
        public GameObject noLootVersion;

		private bool _isWinner;

		private void OnEnable()
		{
			// Uses the flag from the last SetData call, so SetData must run before the window is
			// enabled for the voice to match this battle.
			if (_isWinner) {
				SoundController.PlaySound (Sound.VOICE_VICTORY);
			} else {
				SoundController.PlaySound (Sound.VOICE_DEFEAT);
			}
		}

		public void SetData(bool isWinner, Ware loot, int medEvac, bool isAttacker)
		{
			_isWinner = isWinner;

			Tutorial.MapStep().Complete();
			bool noLoot = false;

			if (loot == null) {
				wares.SetActive (false);
				noLoot = true;
			} else {
				wares.SetActive (true);
				food.SetActive(loot.food > 0);
				foodText.text = Utilities.ShortNum (loot.food);
				buildingMat.SetActive(loot.buildingMat > 0);
				buildingMatText.text = Utilities.ShortNum (loot.buildingMat);
				fuel.SetActive(loot.fuel > 0);
				fuelText.text = Utilities.ShortNum (loot.fuel);

				// Ammo counts toward loot here even though it has no row of its own; only all four
				// at zero means no loot.
				noLoot = loot.food + loot.buildingMat + loot.fuel + loot.ammo == 0;
			}

			// Puts the rescued text inside the no-loot panel when that panel is shown, otherwise
			// back under this window.
			rescued.transform.SetParent( noLoot ? noLootVersion.transform : transform );
			rescued.gameObject.SetActive(isAttacker && medEvac > 0);
			rescued.text = Models.i18n.Get("battle.result.medEvac.text", "num", medEvac);

			noLootVersion.SetActive(noLoot);
		}
	}
}
