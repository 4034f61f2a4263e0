/*
 * Checks the battle result window, the achievements list, a profile achievement's dialog and the
 * medals page against the test server's data. BattleEnd queues a BattleEnd event in the server
 * state, then runs an action and settles so the client takes the event in. This lets one test play
 * a win and then a loss on the same result window. The other tests open a window and read the
 * text, sprites and visibility of its rows.
 */
using System.Linq;
using mercApp.core.actions;
using mercApp.models;
using Newtonsoft.Json.Linq;
using prefabs;
using scene.audio;
using scene.ui;
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
	private void BattleEnd(bool isWinner, JObject loot, int medEvac)
	{
		// loot may be null, which is how a battle with no loot is sent.
		var battleEnd = new JObject { { "isWinner", isWinner }, { "loot", loot }, { "medEvac", medEvac } };
		((JArray)server.state["events"]).Add(new JObject { { "name", "BattleEnd" }, { "battleEnd", battleEnd } });
		// The action is run and settled right after queuing, so the checks that follow see the
		// event applied.
		new MarkApplicationsRead().Run();
		Settle();
	}

	[Fact]
	public void ABattleEndShowsTheResultWithVoiceLootAndRescuedUnits()
	{
		Start();
		BattleEnd(true, new JObject { { "food", 1200 }, { "buildingMat", 0 }, { "fuel", 30 }, { "ammo", 0 } }, 2);
		var result = UiController.content.window.GetComponent<BattleResultController>();
		Assert.True(result.gameObject.activeSelf);
		Assert.Equal("VOICE_VICTORY", Find<SoundController>("sound").source.clip.name);
		// 1200 food is shown in thousands with one decimal, as 1.2k.
		Assert.Equal("1.2k", result.foodText.text);
		// Wares at 0 are hidden and wares above 0 are shown.
		Assert.False(result.buildingMat.activeSelf);
		Assert.True(result.fuel.activeSelf);
		Assert.False(result.noLootVersion.activeSelf);
		Assert.Equal("2 units rescued", result.rescued.text);
		// With loot, the rescued line sits directly under the result; with no loot, it moves under
		// noLootVersion.
		Assert.Equal(result.transform, result.rescued.transform.parent);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial.map"));

		// This is a loss with null loot on the same window: the wares hide and the no-loot version
		// takes the rescued line.
		BattleEnd(false, null, 1);
		Assert.Equal("VOICE_DEFEAT", Find<SoundController>("sound").source.clip.name);
		Assert.False(result.wares.activeSelf);
		Assert.True(result.noLootVersion.activeSelf);
		Assert.Equal(result.noLootVersion.transform, result.rescued.transform.parent);
		Assert.True(result.rescued.gameObject.activeSelf);
	}

	[Fact]
	public void TheAchievementsListShowsProgressDateAndRewardPerRow()
	{
		Start();
		var list = Show("profile").GetComponentInChildren<AchievementScroller>();
		var rows = list.GetComponentsInChildren<AchievementEntity>(true);
		// Five rows exist but only three are shown, one per achievement in the list.
		Assert.Equal(new[] { true, true, true, false, false }, rows.Select(r => r.gameObject.activeSelf));

		Assert.Equal("Conqueror", rows[0]._textTitle.text);
		Assert.NotEqual("", rows[0]._textDate.text);
		Assert.Equal("Win 50 battles", rows[0]._textDescription.text);
		// A finished achievement shows a full bar and a date.
		Assert.Equal(100, rows[0]._progress.value);
		Assert.Equal("10", rows[0]._textProgress.text);
		Assert.Equal("5", rows[0]._textRewardVal.text);
		Assert.Equal("1", rows[0]._imgAchievement.sprite.name);

		Assert.Equal("", rows[1]._textDate.text);
		Assert.Equal("12 / 20", rows[1]._textProgress.text);
		// The bar value is compared to three decimals because the division is not exact.
		Assert.Equal(700f / 15, rows[1]._progress.value, 3);
		Assert.Equal("15 points", rows[1]._textRewardScore.text);
		Assert.True(rows[1]._rewardContainer.activeSelf);

		Assert.Equal("0 / 1000", rows[2]._textProgress.text);
		// An achievement with no reward has its reward container hidden.
		Assert.False(rows[2]._rewardContainer.activeSelf);

		// A refresh keeps the rows past the list's end hidden.
		list.Refresh();
		Assert.False(rows[4].gameObject.activeSelf);
	}

	[Fact]
	public void AProfileAchievementShowsItsStageOnClick()
	{
		Start();
		Show("group.view");
		var achievement = UiController.content.window.GetComponentInChildren<ProfileAchievement>();
		Assert.Equal("1", achievement.GetComponent<UnityEngine.UI.Image>().sprite.name);
		// Clicking opens the shared dialog with the stage's title, its goal and a single Close
		// button.
		Click(achievement);
		Assert.Equal("Conqueror", dialog.title.text);
		Assert.Equal("Win 10 battles", dialog.text.text);
		Assert.Equal("Close", dialog.yesLabel.text);
	}

	[Fact]
	public void TheMedalsPageUnlocksRegionsBelowTheIteration()
	{
		Start();
		var profile = Show("profile").GetComponent<ProfilePages>();
		var page = profile.GetComponentInChildren<MedalsPage>();
		var medals = page.GetComponentsInChildren<Medal>();
		// There is one medal per region, numbered 1 to 25 in order.
		Assert.Equal(Enumerable.Range(1, 25).Select(r => "Region " + r), medals.Select(m => m._region.text));
		// Regions 1 and 2 are at full alpha and the rest are dimmed to 0.2.
		Assert.Equal(new[] { 1f, 1f, 0.2f }, medals.Take(3).Select(m => m._icon.GetComponent<CanvasGroup>().alpha));
		Assert.Equal(0.2f, medals[24]._icon.GetComponent<CanvasGroup>().alpha);
		Assert.Equal("25", medals[24]._icon.sprite.name);
		// The first tab label carries the player's name.
		Assert.Equal("Medals of Alex", profile.tabs.GetComponentInChildren<UnityEngine.UI.Text>().text);
	}
}
