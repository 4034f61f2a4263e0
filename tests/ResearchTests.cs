/*
 * Covers the research window: each row's next-level costs and requirements, starting and finishing
 * research or buying it with coins, the unlock feedback for research that has ended, and the
 * requirement widget. Start opens the research window, so Rows reads its rows in order, tank then
 * sniper. Costs and Label read one row's cost texts and button label. Tweaks to the state before
 * Start set the research levels, buildings, wares and running research each case needs.
 */
using System.Linq;
using mercApp;
using mercApp.models;
using prefabs;
using scene.audio;
using scene.ui;
using UnityEngine;
using Xunit;

public class ResearchTests : GameTest
{
	/// <summary>
	/// The research window, shown at the start: tank, then sniper.
	/// </summary>
	private static ResearchItem[] Rows()
	{
		return UiController.content.window.GetComponentsInChildren<ResearchItem>();
	}

	private static string Costs(ResearchItem row)
	{
		// Food, fuel, ammo and time are joined with spaces in that order, for example "200 0 200
		// 00:15:00".
		return string.Join(" ", new[] { row.food, row.fuel, row.ammo, row.time }.Select(c => c.value.text));
	}

	[Fact]
	public void TheListShowsEachResearchWithTheCostsOfItsNextLevel()
	{
		Start(s => s["town"]["research"]["tank"] = 2);
		var rows = Rows();
		Assert.Equal(new[] { "Tank (2)", "Sniper (1)" }, rows.Select(r => r.titleText.text));
		// Tank at level 2 shows all-zero costs and no button.
		Assert.Equal("0 0 0 00:00:00", Costs(rows[0]));
		Assert.False(rows[0].btnUpgrade.gameObject.activeSelf);
		Assert.Equal("200 0 200 00:15:00", Costs(rows[1]));
		// Sniper needs barracks level 2, which this state lacks, so its button is hidden.
		Assert.Equal("Barracks Level 2 missing", rows[1].requirementText.text);
		Assert.False(rows[1].btnUpgrade.gameObject.activeSelf);
	}

	[Fact]
	public void TheButtonStartsBuysAndStartsOrFinishesResearchForCoins()
	{
		Start(s =>
		{
			s["town"]["buildings"]["barracks"]["level"] = 2;
			// Barracks level 2 meets the requirement, while 190 ammo is short of the sniper's 200.
			s["town"]["wares"]["ammo"] = 190;
		});
		var rows = Rows();
		var tank = rows[0];
		var sniper = rows[1];
		Assert.Equal("Research", Label(tank));
		Click(tank.btnUpgrade._button);
		Assert.False(dialog.gameObject.activeSelf);
		// The countdown reads ten minutes, or 9:5x if a second passed before the check.
		Assert.Matches("^00:(10:00|09:5)", tank.countdown.text);
		Assert.True(tank.upgradeText.gameObject.activeSelf);
		Assert.False(tank.costsContainer.activeSelf);
		Assert.Equal("Complete for 10 coins", Label(tank));
		// Only one research runs at a time, so the sniper row is blocked while tank runs.
		Assert.Equal("Another research is running", sniper.requirementText.text);

		Click(tank.btnUpgrade._button);
		Assert.Equal("Pay 10 coins?", dialog.text.text);
		Click(dialog.yes);
		// Coins drop from 300 to 290.
		Assert.Equal(290, Models.user.coin);
		Assert.Equal("Tank (1)", tank.titleText.text);

		// The ammo cost shows in red because 190 is short of 200.
		Assert.Equal(Color.red, sniper.ammo.value.color);
		// With too little ammo, starting is offered for coins instead.
		Assert.Equal("Start for 3 coins", Label(sniper));
		Click(sniper.btnUpgrade._button);
		Assert.Equal("Pay 3 coins?", dialog.text.text);
		// Nothing runs for sniper until the dialog is confirmed.
		Assert.Null(Models.town.GetNextResearch("sniper"));
		Click(dialog.yes);
		Assert.Equal(287, Models.user.coin);
		Assert.NotNull(Models.town.GetNextResearch("sniper"));

		Models.user.coin = 0;
		Click(sniper.btnUpgrade._button);
		// With no coins, the click opens the coin shop instead of the dialog.
		Assert.True(UiController.overlay.coinShop.activeSelf);
	}

	private static string Label(ResearchItem row)
	{
		return row.btnUpgrade._button.GetComponentInChildren<UnityEngine.UI.Text>().text;
	}

	[Fact]
	public void ResearchThatHasEndedUnlocksTheUnitWithItsVoice()
	{
		// This sniper research's end time has already passed when the game starts.
		Start(s => s["town"]["next"]["n1"] = new Newtonsoft.Json.Linq.JObject { { "nextID", "n1" }, { "type", "sniper" }, { "dtStart", "2026-01-01T00:00:00Z" }, { "dtEnd", "2026-01-01T00:10:00Z" } });
		var feedback = Find<UnlockResearchFeedback>("unlockResearch");
		Assert.Equal("SNIPER", feedback.titleText.text);
		Assert.Equal("sniper", feedback.iconImage.sprite.name);
		Assert.Equal("sniper_DEF", feedback.mirroredImage.sprite.name);
		Assert.Equal("sniper_DEF", feedback.unitImage.sprite.name);
		Assert.Equal("VOICE_GOT_IT", Find<SoundController>("sound").source.clip.name);
		// The finished research raises sniper to level 2.
		Assert.Equal(2, Models.town.research["sniper"]);
	}

	[Fact]
	public void TheRequirementWidgetShowsTheResearchAndLevel()
	{
		Start();
		var requirement = Host.Make<ResearchRequirement>("requirement");
		requirement.SetData("tank", 2);
		// The icon sprite name joins the research id and the level.
		Assert.Equal("tank_2", requirement._icon.sprite.name);
		Assert.Equal("Tank", requirement._textRequirement.text);
		Assert.Equal("Level 2", requirement._textLevel.text);
	}
}
