/*
 * Checks town features: the video ad button shows while the user has a token, opens the rewarded
 * ads window and spins its mesh each frame. Also checks when the map-restarted tutorial hint
 * shows, and how SealGameCenter hands identity signatures to a delegate and reports achievements
 * to the console.
 */
using System;
using System.IO;
using mercApp.core.actions;
using mercApp.models;
using mercApp.town;
using mercApp.tutorial;
using scene.ui;
using UnityEngine;
using Xunit;

public class TownTests : GameTest
{
	[Fact]
	public void TheVideoAdButtonFollowsTheTokenOpensTheAdsAndSpins()
	{
		Start();
		var icon = Find<VideoAdIcon>("icon");
		Assert.True(icon.transform.parent.gameObject.activeSelf);
		Click(icon);
		Assert.Equal("rewardedAds", UiController.content.window.name);
		Assert.True(UiController.content.window.gameObject.activeSelf);
		// After 0.5 seconds the mesh should have turned 40.5 degrees about z, which is 81 degrees
		// per second. Only z and w are compared, to 4 places.
		var turned = icon.rotatingMesh.transform.localRotation * Quaternion.Euler(0, 0, 40.5f);
		Host.Frame(0.5f);
		Assert.Equal(turned.z, icon.rotatingMesh.transform.localRotation.z, 4);
		Assert.Equal(turned.w, icon.rotatingMesh.transform.localRotation.w, 4);

		// Any request that refreshes the user from the server state, here MarkApplicationsRead,
		// must hide the button once the token is gone.
		server.state["user"]["nextVideoToken"] = null;
		new MarkApplicationsRead().Run();
		Settle();
		Assert.False(icon.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void TheMapRestartedHintShowsInTheFirstTwoIterationsOfEachRound()
	{
		Start(s => s["user"]["iteration"] = 51);
		Scene.map.SetActive(true);
		var feedback = GameObject.Find("feedback").GetComponent<Feedback>();
		// At iteration 51 the hint shows at once with count 2 and sets its PlayerPrefs flag to 1.
		Assert.Equal("The map has started again (2).", feedback.text.text);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial.mapRestarted"));

		Models.user.iteration = 50;
		// Init is true for 50 and false for 52 and 25. For iteration 25, the text shows count 1.
		Assert.True(new MapRestarted().Init());
		Models.user.iteration = 52;
		Assert.False(new MapRestarted().Init());
		Models.user.iteration = 25;
		Assert.False(new MapRestarted().Init());
		Assert.Equal("The map has started again (1).", new MapRestarted()._text);
	}

	[Fact]
	public void GameCenterHandsTheSignatureToTheDelegate()
	{
		Start();
		string[] fields = null;
		SealGameCenter.GetIdentityVerificationSignature((key, signature, salt, timestamp) => fields = new[] { key, signature, salt, timestamp });
		Assert.Equal(4, fields.Length);
		Assert.All(fields, f => Assert.NotEmpty(f));
		var center = Find<SealGameCenter>("SealGameCenter");
		// A three-part string throws IndexOutOfRangeException. After the delegate is cleared to
		// null, a two-part string raises nothing.
		Assert.Throws<IndexOutOfRangeException>(() => center.ReceiveVerificationSignature("a,b,c"));
		SealGameCenter.GetIdentityVerificationSignature(null);
		center.ReceiveVerificationSignature("a,b");
	}

	[Fact]
	public void GameCenterReportsAnAchievement()
	{
		Start();
		var output = new StringWriter();
		var console = Console.Out;
		// Console output is captured in a StringWriter and restored before the assert, so later
		// tests still write to the real console.
		Console.SetOut(output);
		SealGameCenter.ReportAchievement("conqueror", 50, true);
		Console.SetOut(console);
		Assert.Contains("[GameKit] achievement conqueror at 50.0%, banner on", output.ToString());
	}
}
