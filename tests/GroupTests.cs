/*
 * Exercises the group windows against the test server state: creating a group, searching and
 * viewing other groups, applying to one, managing one's own group, listing wars, and the hints
 * shown by rank. Most tests shape the starting JSON with a lambda passed to Start, and NoGroup
 * turns the player into one with no group. Settle is called before checks that depend on a reply.
 * The checks then read the models, the server state, the shared dialog and the widgets of the
 * shown window.
 */
using System.Linq;
using mercApp;
using mercApp.models;
using mercApp.tutorial;
using Newtonsoft.Json.Linq;
using prefabs;
using scene.ui;
using UnityEngine;
using Xunit;

public class GroupTests : GameTest
{
	/// <summary>
	/// Both the user's flag and the group object are cleared, so the pages take their no-group
	/// path.
	/// </summary>
	private static void NoGroup(JObject s)
	{
		s["user"]["hasGroup"] = false;
		s["group"] = null;
	}

	private static string[] Names(GameObject column)
	{
		// Returns one string per member row, name then role, in child order, so a whole column can
		// be checked at once.
		return column.GetComponentsInChildren<GroupMember>().Select(m => m.userName.text + " " + m.role.text).ToArray();
	}

	[Fact]
	public void CreatingChecksRankAndLengthsBeforeTheGroupIsCreated()
	{
		Start(NoGroup);
		var page = Show("group.view").GetComponentInChildren<GroupCreatePage>();
		Assert.Equal("Name", page.nameCaption.text);
		// Trimmed, "  Sa " has two letters; counted with its spaces it would have five and pass.
		// The rejection therefore shows the length check uses the trimmed name.
		page.nameInput.text = "  Sa ";
		page.tagInput.text = "SR";
		page.OnSubmit();
		Assert.Equal("The name needs 3 to 24 letters", dialog.text.text);
		page.nameInput.text = "Sand Rats";
		page.tagInput.text = "SANDRA";
		page.OnSubmit();
		Assert.Equal("The tag needs 2 to 5 letters", dialog.text.text);
		// The tag is still six letters here, yet the rank message is shown, so rank is checked
		// ahead of the tag.
		Models.user.rank = 4;
		page.OnSubmit();
		Assert.Equal("Your rank is too low", dialog.text.text);
		// None of the three rejected submits sent a request.
		Assert.Equal(0, App.pendingRequests);

		Models.user.rank = 5;
		page.tagInput.text = "SR";
		// Another window is open when the request goes out, and the checks below show the group
		// view returns once the group exists.
		Window.Show("shop");
		page.OnSubmit();
		Settle();
		Assert.Equal("[SR] Sand Rats", "[" + Models.group.tag + "] " + Models.group.name);
		Assert.Equal("group.view", UiController.content.window.name);
		Assert.True(UiController.content.window.gameObject.activeSelf);
	}

	[Fact]
	public void SearchingListsTheMatchesOrTheNoDataHintAndARowShowsItsGroup()
	{
		Start(NoGroup);
		Window.Show("group.view");
		var page = UiController.content.window.GetComponentInChildren<GroupListPage>();
		Assert.True(page.loadingHint.activeSelf);
		Assert.False(page.groupListScroller.gameObject.activeSelf);
		Settle();
		Assert.False(page.loadingHint.activeSelf);
		Assert.Equal(3, page.groupListScroller.GetComponentsInChildren<GroupListEntry>().Length);

		page._searchTerm.text = "wo";
		// Return is held for one frame with the field marked focused, and the search empties the
		// field as it runs.
		page._searchTerm.isFocused = true;
		Host.SetKeys(KeyCode.Return);
		Host.Frame();
		Host.SetKeys();
		Assert.Equal("", page._searchTerm.text);
		Settle();
		var rows = page.groupListScroller.GetComponentsInChildren<GroupListEntry>();
		// Both names contain "wo" only with a capital W, so the match ignores case.
		Assert.Equal(new[] { "[NW] Night Wolves", "[WP] Wolf Pack" }, rows.Select(r => r.groupName.text));

		// The rows keep the order of the results, so rows[1] is Wolf Pack.
		Click(rows[1]);
		Assert.True(page.viewArea.gameObject.activeSelf);
		Assert.Equal("[WP] Wolf Pack", page.viewArea.groupName.text);
		Assert.Equal("All welcome.", page.viewArea.profileText.text);

		page._searchTerm.text = "zzz";
		// Search is called directly here. With no match, the empty hint replaces the list.
		page.Search();
		Settle();
		Assert.True(page.noDataHint.activeSelf);
		Assert.False(page.groupListScroller.gameObject.activeSelf);
	}

	[Fact]
	public void ARecruitingGroupTakesAndCancelsAnApplication()
	{
		Start(s =>
		{
			NoGroup(s);
			// Only the second group has a pending application.
			s["groups"][1]["applying"] = true;
		});
		var page = Show("group.view").GetComponentInChildren<GroupListPage>();
		var view = page.viewArea;
		var rows = page.groupListScroller.GetComponentsInChildren<GroupListEntry>();
		Click(rows[1]);
		Assert.True(view.noApplication.gameObject.activeSelf);
		// An application sent before the group stopped recruiting can still be withdrawn.
		Assert.True(view.applicationCancel.gameObject.activeSelf);
		// The first group has no pending application and shows its start button. Ann Leader is the
		// only member in its left column.
		Click(rows[0]);
		Assert.True(view.applicationStart.gameObject.activeSelf);
		Assert.Equal(new[] { "Ann Leader" }, Names(view.membersLeftCol));
		Click(view.applicationStart);
		Assert.True(view.applicationText.gameObject.activeSelf);
		Assert.True(view.applicationSubmit.gameObject.activeSelf);
		// Spaces around the text are allowed. The test only checks that the application was sent
		// and recorded on the server.
		view.applicationText.text = " Let me in ";
		Click(view.applicationSubmit);
		Assert.True(view.applicationCancel.gameObject.activeSelf);
		Assert.False(view.applicationText.gameObject.activeSelf);
		// The server's own state records the application against groups[0].
		Assert.True((bool)server.state["groups"][0]["applying"]);
		Click(view.applicationCancel);
		Assert.True(view.applicationStart.gameObject.activeSelf);
		Assert.False(view.applicationCancel.gameObject.activeSelf);
	}

	[Fact]
	public void TheOwnGroupPageShowsMembersAndLetsTheLeaderEditAndDelete()
	{
		// An empty profile text sets up the unchanged-save case below.
		Start(s => s["group"]["profileText"] = "");
		var page = Show("group.view").GetComponentInChildren<GroupViewPage>();
		Assert.Equal(0, Models.group.numUnreadApplications);
		Assert.Equal("1200 points", page.points.text);
		// The four members are split two to a column, in this order.
		Assert.Equal(new[] { "Alex Leader", "Sam Member" }, Names(page.membersLeftCol));
		Assert.Equal(new[] { "Kim Member", "Lee Applicant" }, Names(page.membersRightCol));
		Assert.True(page.editLogo.gameObject.activeSelf);
		Assert.Equal("b1", page.groupIcon._layer[0].sprite.name);

		// An empty profile saved unchanged sends nothing.
		Click(page.editProfileText);
		page.SaveProfileText();
		Settle();
		Assert.Equal("", Models.group.profileText);
		Click(page.editProfileText);
		page.profileEdit.text = "Sand and sun ";
		page.SaveProfileText();
		Settle();
		// The trailing space survives, so unlike the group name, the profile text is not trimmed.
		Assert.Equal("Sand and sun ", Models.group.profileText);

		Click(page.searchingButton);
		Click(dialog.yes);
		Assert.Equal(0, App.pendingRequests);
		Click(page.searchingButton);
		Click(dialog.no);
		Assert.False(Models.group.searching);

		// Changing the user id and firing the change event makes the page treat the player as a
		// plain member, which hides the leader's controls.
		Models.user.userID = "u2";
		Group.MaybeFireChanged(null, Models.group);
		Assert.False(page.editLogo.gameObject.activeSelf);
		Assert.False(page.searchingButton.gameObject.activeSelf);

		page.ShowDeleteOption();
		Click(dialog.yes);
		Assert.Null(Models.group);
		Assert.False(UiController.content.window.gameObject.activeSelf);
	}

	[Fact]
	public void GroupWarsListTheWarsOrTheNoDataHint()
	{
		Start();
		var page = Show("group.view").GetComponentInChildren<GroupWarListPage>();
		Assert.Equal("[NW] Night Wolves: Region 4", page.listScroller.GetComponentInChildren<UnityEngine.UI.Text>().text);
		Assert.False(page.noDataHint.activeSelf);
		server.state["groupWars"] = new JArray();
		Window.Show("shop");
		// The same page object is checked after reopening, so the window is kept and refilled from
		// the now empty war list.
		Show("group.view");
		Assert.True(page.noDataHint.activeSelf);
		Assert.False(page.listScroller.gameObject.activeSelf);
	}

	[Fact]
	public void GroupPagesShowTheirTabsTheGroupHintAndSetHintFlagsByRank()
	{
		Start(s =>
		{
			NoGroup(s);
			s["user"]["rank"] = 3;
		});
		var pages = Show("group.view").GetComponent<GroupPages>();
		// Hidden tab labels are included. At rank 3 with no group, only the second tab is shown.
		Assert.Equal(new[] { false, true, false, false }, pages.tabs.GetComponentsInChildren<UnityEngine.UI.Text>(true).Select(t => t.gameObject.activeSelf));
		var feedback = GameObject.Find("feedback").GetComponent<scene.ui.Feedback>();
		Assert.Equal("Join a group from Sergeant, found one from Captain.", feedback.text.text);
		// At this rank only the join hint's flag is set, and the create hint's flag stays 0.
		Assert.Equal(1, PlayerPrefs.GetInt("bubble.group.hint.join"));
		Assert.Equal(0, PlayerPrefs.GetInt("bubble.group.hint.create"));
	}

	[Fact]
	public void TheGroupHintCompletesQuietlyForAMemberOfAGroup()
	{
		Start();
		// For a player already in a group, the step's Init returns false and still marks
		// tutorial.group as done.
		Assert.False(Tutorial.GroupStep().Init());
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial.group"));
		Show("group.view");
		// No hint bubble appears, yet the create flag is set to 1 anyway.
		Assert.Null(GameObject.Find("feedback"));
		Assert.Equal(1, PlayerPrefs.GetInt("bubble.group.hint.create"));
	}
}
