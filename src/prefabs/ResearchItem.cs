/*
 * One research row: shows a unit's research level, costs and building requirements, plus an action
 * button, and handles taps on it. Init stores the research and level, and each town change
 * re-reads the level and redraws through Refresh. Refresh resets the widgets and then picks one
 * state: blocked by another research, blocked by a missing building, startable with wares or with
 * coins, finishable with coins under a live countdown, or at the top level. The click handler
 * decides again from current town data and runs the matching action, asking for confirmation
 * before it spends coins.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using mercApp;
using mercApp.core;
using mercApp.core.actions;
using mercApp.models;
using mercApp.models.types;
using mercApp.models.Constants;
using scene;
using scene.audio;
using scene.ui;
using Utilities = mercApp.core.Utilities;
using Constants = mercApp.models.Constants;
using Image = UnityEngine.UI.Image;

namespace prefabs
{
	public class ResearchItem : MonoBehaviour
	{
		//layout elements
		public Text titleText;
		public Image typeIcon;
		public Image unitImage;
		public Transform upgradeImage;
		public Text upgradeText;
		public Text countdown;
		public GameObject costsContainer;
		public UpgradeResource food;
		public UpgradeResource fuel;
		public UpgradeResource ammo;
		public UpgradeResource time;
		public UpgradeButton btnUpgrade;
		public Text requirementText;
		public Material grayscaler;

		private Constants.Research _model;
		/// <summary>
		/// The research being finished with coins; each countdown tick reads it.
		/// </summary>
		private Town.NextEntry _nextResearch;
		private int _level;
		/// <summary>
		/// The countdown registration; it is removed on disable and at the start of each Refresh,
		/// so only one runs at a time.
		/// </summary>
		private TimerController.Timer _timer;

		private void OnEnable()
		{
			Town.Changed += OnTownChanged;
		}

		private void OnDisable()
		{
			Town.Changed -= OnTownChanged;
			if (_timer != null)
			{
				TimerController.DeregisterTimer(_timer);
				_timer = null;
			}
		}

		private void OnTownChanged(object sender, ChangedArgs<Town> e)
		{
			// Changes that arrive before Init are ignored; after Init, the level comes from the
			// new town state.
			if (_model != null)
			{
				_level = e.Now.research[_model.type];
				Refresh();
			}
		}

		public void Init(Constants.Research model, int level)
		{
			_model = model;
			_level = level;

			Refresh();
		}

		private void Refresh()
		{
			// Drop the previous countdown so that repeated redraws don't stack timers.
			if (_timer != null)
			{
				TimerController.DeregisterTimer(_timer);
				_timer = null;
			}

			var nextResearch = Models.town.GetNextResearch(_model.type);

			// For example, level 3 gives the unit name followed by " (3)".
			titleText.text = Models.i18n.Get( "units_"+_model.type+"_name" )  +" ("+ _level+")";
			Models.con.units[_model.type].GetSkinedImage(Models.con.skinItems[Models.user.currentSkin],
				sprite => unitImage.sprite = sprite);
			typeIcon.sprite = _model.GetUnitIcon();
			// A level at or past the length of the cost list has no next cost, so every cost shows
			// zero.
			if (_level < _model.costs.Count)
			{
				var requirements = _model.costs[_level];
				food.SetValues(requirements.food, Models.town.wares.food);
				ammo.SetValues(requirements.ammo, Models.town.wares.ammo);
				fuel.SetValues(requirements.fuel, Models.town.wares.fuel);
				time.SetTime((int)_model.GetDuration(_level));
			}
			else
			{
				//no cost - we reached max. level
				food.SetValues(0, Models.town.wares.food);
				ammo.SetValues(0, Models.town.wares.ammo);
				fuel.SetValues(0, Models.town.wares.fuel);
				time.SetTime(0);
			}

			//look if the building requirements are fulfilled

			string missingBuilding = string.Empty;
			string missingBuildingLevel = string.Empty;
			// Only the first unmet building requirement is reported.
			foreach (var requirement in _model.buildingRequirements)
			{
				if (Models.town.buildings[requirement.Key].level < requirement.Value)
				{
					missingBuilding = Models.i18n.Get(string.Format("building.{0}.name", requirement.Key));
					missingBuildingLevel = string.Format("{0} {1}", Models.i18n.Get("level"), requirement.Value);
					break;
				}
			}

			// By default the countdown widgets are hidden and the costs are shown; the coin-finish
			// branch below reverses this.
			upgradeImage.gameObject.SetActive(false);
			upgradeText.gameObject.SetActive(false);
			countdown.gameObject.SetActive(false);
			costsContainer.gameObject.SetActive(true);

			//DEN BUTTON FÜLLEN UND VERHALTEN BESTIMMEN
			if (Models.town.HasCurrentResearch() && nextResearch == null)
			{
				btnUpgrade.gameObject.SetActive(false);
				unitImage.material = grayscaler;
				requirementText.gameObject.SetActive(true);
				requirementText.text = Models.i18n.Get("research.upgradeWarning");
			}
			else if (!string.IsNullOrEmpty(missingBuilding))
			{
				btnUpgrade.gameObject.SetActive(false);
				unitImage.material = grayscaler;
				requirementText.gameObject.SetActive(true);
				requirementText.text = string.Format("{0} {1} {2}", missingBuilding, missingBuildingLevel, Models.i18n.Get("missing"));
			}
			else //alles bezahlt und keine anderen requirements?
			{
				requirementText.gameObject.SetActive(false);
				btnUpgrade.gameObject.SetActive(true);
				btnUpgrade.interactable = true;
				btnUpgrade.SetLabel(Models.i18n.Get("research"));

				typeIcon.material = null;
				unitImage.material = null;
				if (Models.town.MayResearch(_model))
				{
					//research can be increased
					int coinsNeeded = BuyAndStart.GetCoinsNeeded(Models.town.wares, _model.costs[_level]);

					// Zero coins needed means the wares cover this level's cost; otherwise the
					// button shows the coin price.
					if (coinsNeeded == 0)
					{
						//button green for research
						btnUpgrade.SetStyle(UpgradeButton.Style.DEFAULT);
					}
					else
					{
						//button red for buy
						btnUpgrade.SetLabel(Models.i18n.Get("game.buyAndStart", "price", coinsNeeded));
						btnUpgrade.SetStyle(UpgradeButton.Style.COINS);
					}
				}
				else if (nextResearch != null)
				{
					//we have max. units, but want to finish the next research with coins
					this._nextResearch = nextResearch;
					btnUpgrade.SetStyle(UpgradeButton.Style.COINS);

					double remaining = (nextResearch.dtEnd - App.ServerNow).TotalSeconds;
					// Draws the countdown once right away instead of waiting for the first timer
					// callback.
					OnSecondTick(remaining);
					_timer = TimerController.RegisterTimer(nextResearch.dtEnd, OnSecondTick);

					costsContainer.SetActive(false);
					upgradeImage.gameObject.SetActive(true);
					upgradeText.gameObject.SetActive(true);
					countdown.gameObject.SetActive(true);
				}
				else
				{
					//wir sind auf maximalem level
					int maxIndex = _model.costs.Count - 1;
					// With 5 cost entries maxIndex is 4, so the disabled button shows only below
					// level 4.
					btnUpgrade.gameObject.SetActive(_level < maxIndex);
					btnUpgrade.SetStyle(UpgradeButton.Style.DEFAULT);
					btnUpgrade.interactable = false;
				}
			}

		}

		private void OnSecondTick(double remaining)
		{
			// The coin price is read again on every tick.
			btnUpgrade.SetLabel(Models.i18n.Get("completeForCoins", "price", _nextResearch.GetCompletionCoins()) );
			double total = (_nextResearch.dtEnd - _nextResearch.dtStart).TotalSeconds;
			// This is the share of the span already elapsed: 600 s left of 2400 s gives 0.75,
			// shown with P0 as 75 percent.
			double percent = 1 - (remaining / total);
			string percentStr = percent.ToString("P0");
			if (percentStr != upgradeText.text)
			{
				upgradeText.text = percentStr;
			}

			string timeStr = Utilities.FormatTime(remaining);
			if (timeStr != countdown.text)
			{
				countdown.text = timeStr;
			}
		}

		public void OnUpgradeButtonClick()
		{
			if (!btnUpgrade.interactable || !btnUpgrade.gameObject.activeSelf) return;

			SoundController.PlaySound(Sound.BUTTON);

			// Data is read again at tap time rather than taken from the last Refresh.
			var nextResearch = Models.town.GetNextResearch(_model.type);
			if (nextResearch != null) //Research with coins
			{
				bool hasEnoughCoins = Models.user.coin >= nextResearch.GetCompletionCoins();
				if (!hasEnoughCoins)
				{
					UiController.overlay.ShowCoinShop();
				}else if (Models.town.next.ContainsKey(nextResearch.nextID))
				{
					Dialog.Show(
						Models.i18n.Get("buy.confirm.title"),
						Models.i18n.Get("buy.confirm.text", "price", nextResearch.GetCompletionCoins()),
						Models.i18n.Get("yes"),
						dialog =>
						{
							dialog.SlideOut();
							new FinishNext(nextResearch.nextID).Run();
						},
						Models.i18n.Get("no")
					);
				}
			}
			else if (Models.town.HasSufficientWaresToResearch(_model))
			{
				new StartResearch(_model.type).Run();
			}
			else //mit coins bezahlen
			{
				// This is computed the same way as the coin label in Refresh.
				var neededCoins = BuyAndStart.GetCoinsNeeded(Models.town.wares, _model.costs[_level]);
				bool hasEnoughCoins = Models.user.coin >= neededCoins;
				if (!hasEnoughCoins)
				{
					UiController.overlay.ShowCoinShop();
				}
				else
				{
					Dialog.Show(
						Models.i18n.Get("buy.confirm.title"),
						Models.i18n.Get("buy.confirm.text", "price", neededCoins),
						Models.i18n.Get("yes"),
						dialog =>
						{
							dialog.SlideOut();
							new BuyAndStartResearch(_model.type).Run();
						},
						Models.i18n.Get("no")
					);
				}
			}
		}
	}
}
