/*
 * Opens the shop window and checks its rows: their order, which of the active, activate and price
 * markers show, their texts and icons, and what a click does against the test server state. The
 * Rows and State helpers are shared by every test, and State turns a row into the comma-joined
 * names of its visible markers so a whole row compares as one string. Each test calls Boot or
 * Start before Rows, because Rows shows the window itself.
 */
using System.Linq;
using mercApp;
using mercApp.core.actions;
using mercApp.models;
using scene.ui;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Shows the shop, calls Settle, then collects every ShopItemSkin under the content window in
	/// hierarchy order, which is the display order the tests index by.
	/// </summary>
	private static ShopItemSkin[] Rows()
	{
		Window.Show("shop");
		Settle();
		return UiController.content.window.GetComponentsInChildren<ShopItemSkin>();
	}

	private static string State(ShopItemSkin row)
	{
		// Only markers whose own GameObject is active (activeSelf, not activeInHierarchy) count,
		// always in the order active, activate, price; a row showing only its price gives "price".
		return string.Join(",", new[] { row.active, row.activate, row.price }.Where(m => m.gameObject.activeSelf).Select(m => m.name));
	}

	[Fact]
	public void TheShopListsEverySkinButLphHighestSortFirst()
	{
		// Shown before the login is answered, the shop fills once the UI is ready.
		Boot();
		var rows = Rows();
		Assert.Equal(new[] { "Red Berets", "Blue Wolves", "Regulars" }, rows.Select(r => r.title.text));
		// Regulars sorts last and is the active skin, so it shows no price.
		Assert.Equal(new[] { "price", "price", "active" }, rows.Select(State));
		Assert.Equal("Blue camouflage.", rows[1].description.text);
		Assert.Equal("500", rows[1].coins.text);
		var effects = rows[1].GetComponentsInChildren<ShopItemSkinEffect>();
		Assert.Equal(new[] { "Defense +5%", "Loot +10%" }, effects.Select(e => e.effectName.text + " " + e.effectValue.text));
		Assert.Equal("defense", effects[0].effectIcon.sprite.name);
		Assert.Equal("team_BLU", rows[1].icon.sprite.name);
	}

	[Fact]
	public void BuyingAsksFirstAndTooFewCoinsOpenTheCoinShop()
	{
		Start();
		var rows = Rows();
		Click(rows[0]);
		Assert.Equal("Buy this skin for 100 coins?", dialog.text.text);
		// Opening the confirmation sends nothing to the server; the purchase request waits for the
		// yes button.
		Assert.Equal(0, App.pendingRequests);
		Click(dialog.yes);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.Equal("activate", State(rows[0]));
		Assert.Equal(200, Models.user.coin);

		Click(rows[1]);
		Assert.True(UiController.overlay.coinShop.activeSelf);
		Assert.False(dialog.gameObject.activeSelf);
		// Coins are still 200, so a purchase the user cannot afford spends nothing and never
		// reaches the confirmation dialog.
		Assert.Equal(200, Models.user.coin);
	}

	[Fact]
	public void ActivatingMovesTheActiveMarkAndTheActiveSkinIgnoresClicks()
	{
		// The server state marks RED as owned but not active, so the first row offers activation
		// instead of a price.
		Start(s => s["user"]["skinItems"]["RED"] = false);
		var rows = Rows();
		Click(rows[0]);
		Assert.Equal(new[] { "active", "price", "activate" }, rows.Select(State));
		Assert.Equal("RED", Models.user.currentSkin);
		// Invoking onClick directly skips the test's Click helper; the active row must still send
		// no request.
		rows[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.Equal(0, App.pendingRequests);
	}

	[Fact]
	public void AnErrorAnswerShowsTheErrorDialogAndDoesNotCallBack()
	{
		Start();
		bool called = false;
		// The server answers with an error because DEF is already owned, so the callback must not
		// run.
		new BuySkinItem("DEF").Run(result => called = true);
		Settle();
		Assert.Equal("Error", dialog.title.text);
		Assert.Equal("You own this skin already", dialog.text.text);
		Assert.False(called);
	}
}
