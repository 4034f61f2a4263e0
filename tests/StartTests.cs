/*
 * Checks start-up: the order in which the User, Town, Group and Localization Changed events fire,
 * the data the models hold afterwards, and that UiController.InitializedEvent fires once. Also
 * checks that Town.MaybeFireChanged only fires for data that differs, and that Localization.Get
 * fills placeholders.
 */
using System.Collections.Generic;
using mercApp.models;
using Newtonsoft.Json.Linq;
using scene.ui;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheStartFillsTheModelsRaisesTheirChangesAndInitialisesTheUi()
	{
		var changed = new List<object>();
		var initialised = 0;
		Boot();
		// Handlers are attached after Boot but before Settle, so they catch the change events that
		// start-up raises.
		User.Changed += (s, e) => changed.Add(e.Now);
		Town.Changed += (s, e) => changed.Add(e.Now);
		Group.Changed += (s, e) => changed.Add(e.Now);
		Localization.Changed += (s, e) => changed.Add(e.Now);
		UiController.InitializedEvent += () => initialised++;
		Settle();

		Assert.Equal(new object[] { Models.i18n, Models.user, Models.town, Models.group }, changed);
		Assert.Equal("Alex", Models.user.name);
		Assert.Equal(500, Models.town.wares.food);
		Assert.Equal("Desert Foxes", Models.group.name);
		Assert.Equal("Red Berets", Models.con.skinItems["RED"].name);
		Assert.Equal(1, initialised);
		// The handler subscribes after initialisation, so it runs at once and the count reaches 2
		// without another Settle.
		UiController.InitializedEvent += () => initialised++;
		Assert.Equal(2, initialised);
	}

	[Fact]
	public void ChangesAreRaisedOnlyForDifferentDataAndAtOnceWithTheKeptModelAndTextsFillTheirNames()
	{
		Start();
		var raised = new List<Town>();
		System.EventHandler<ChangedArgs<Town>> count = (s, e) => raised.Add(e.Now);
		Town.Changed += count;
		// Subscribing raises the event at once with the model that is already kept.
		Assert.Equal(new[] { Models.town }, raised);
		// A JSON round trip yields an equal but separate Town, so no event fires.
		var town = JObject.FromObject(Models.town).ToObject<Town>();
		Town.MaybeFireChanged(Models.town, town);
		Assert.Single(raised);
		town = JObject.FromObject(Models.town).ToObject<Town>();
		town.wares.food++;
		Town.MaybeFireChanged(Models.town, town);
		Assert.Equal(new[] { Models.town, town }, raised);
		Town.Changed -= count;

		var i18n = new Localization { texts = { { "t", "{a} of {b}, {a}" } } };
		// Every occurrence of a placeholder is replaced: with a=1 and b="x", "{a} of {b}, {a}"
		// becomes "1 of x, 1". An unknown key comes back unchanged.
		Assert.Equal("1 of x, 1", i18n.Get("t", "a", 1, "b", "x"));
		Assert.Equal("missing.key", i18n.Get("missing.key", "a", 1));
	}
}
