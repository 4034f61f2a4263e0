/*
 * Builds in code the objects and links of the game's scene: the UI root with overlay, dialog,
 * content and feedback, the game services, list row templates, the windows, the town camera, and
 * the map with its camera rig and sector boxes. Build hands one callback to Host.Load. That
 * callback first makes the roots and sets the static content and prefabs holders, then calls the
 * builders below in a fixed order. The builders put windows under content and row templates under
 * prefabs, so they must run after those lines. Every window starts hidden except the research
 * page.
 */
using System.Linq;
using mercApp.map;
using prefabs;
using scene;
using scene.audio;
using scene.ui;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scene objects that a Unity scene of the game holds, built in code.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The map, inactive until the host shows it.
	/// </summary>
	public static GameObject map;

	/// <summary>
	/// Holds the prefabs, inactive.
	/// </summary>
	private static Transform prefabs;

	/// <summary>
	/// Parent of every window that Window&lt;T&gt; makes. It stays null until Build assigns the
	/// content root's transform, so no window may be made before that line.
	/// </summary>
	private static Transform content;

	public static void Build()
	{
		Host.Load(() =>
		{
			var ui = Host.Make<UiController>("ui");
			ui.overlayRoot = Host.Make<Overlay>("overlay", ui.transform);
			ui.overlayRoot.coinShop.SetActive(false);
			var dialog = ui.overlayRoot.dialog = Host.Make<Dialog>("dialog", ui.overlayRoot.transform);
			dialog.yesLabel.transform.SetParent(dialog.yes.transform);
			dialog.noLabel.transform.SetParent(dialog.no.transform);
			dialog.gameObject.SetActive(false);
			ui.contentRoot = Host.Make<Content>("content", ui.transform);
			content = ui.contentRoot.transform;
			new GameObject("eventSystem").AddComponent<EventSystem>();
			Host.Make<ResourceHolder>("resources");
			Host.Make<SoundController>("sound");
			var feedback = Host.Make<Feedback>("feedback", ui.overlayRoot.transform);
			feedback.gameObject.SetActive(false);
			Host.Make<GameController>("game").feedback = feedback;
			// Holder of the row and effect templates, made inactive so that none of them is active
			// in the hierarchy.
			prefabs = new GameObject("prefabs").transform;
			prefabs.gameObject.SetActive(false);
			Shop();
			Research(ui);
			Groups();
			Profile(ui);
			// Passing Window itself as T makes a bare window, and the check in Window<T> then adds
			// no second Window component.
			Window<Window>("rewardedAds");
			Host.Make<SealGameCenter>("SealGameCenter");
			Town();
			Map();
		});
	}

	/// <summary>
	/// Makes a T under content and hides it. It also makes sure the object carries a Window
	/// component; T itself counts when it derives from Window, so callers such as Research can rely
	/// on GetComponent&lt;Window&gt; finding one.
	/// </summary>
	private static T Window<T>(string name) where T : Component
	{
		var window = Host.Make<T>(name, content);
		if (!(window is Window)) window.gameObject.AddComponent<Window>();
		window.gameObject.SetActive(false);
		return window;
	}

	private static void Label(Component marker, string text)
	{
		marker.gameObject.AddComponent<Text>().text = text;
	}

	private static void OnClick(Component target, UnityAction onClick)
	{
		// Each call adds another Button to the target's object and binds the handler to that new
		// button's onClick.
		target.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
	}

	private static void Shop()
	{
		var row = Host.Make<ShopItemSkin>("skin", prefabs);
		row.effectPrefab = Host.Make<ShopItemSkinEffect>("effect", prefabs).gameObject;
		row.coins.transform.SetParent(row.price);
		Label(row.active, "active");
		Label(row.activate, "activate");
		OnClick(row, row.OnClick);
		Window<ShopPageSkins>("shop").itemPrefab = row.gameObject;
	}

	private static void Research(UiController ui)
	{
		var row = Host.Make<ResearchItem>("research", prefabs);
		row.food = Host.Make<UpgradeResource>("food", row.costsContainer.transform);
		row.fuel = Host.Make<UpgradeResource>("fuel", row.costsContainer.transform);
		row.ammo = Host.Make<UpgradeResource>("ammo", row.costsContainer.transform);
		row.time = Host.Make<UpgradeResource>("time", row.costsContainer.transform);
		var button = row.btnUpgrade = Host.Make<UpgradeButton>("upgrade", row.transform);
		button._button.gameObject.AddComponent<Image>();
		Host.Make<Text>("label", button._button.transform);
		button._defaultColor = Color.white;
		button._coinColor = Color.red;
		button.onClick.AddListener(row.OnUpgradeButtonClick);
		var page = Window<BuildPageResearch>("research");
		page.itemPrefab = row.gameObject;
		// The window shown at the start.
		page.gameObject.SetActive(true);
		// The content root's current window is the research page's Window component, which
		// Window<T> guarantees is present. It has to match the page left active just above.
		ui.contentRoot.window = page.GetComponent<Window>();
		// The unlock feedback sits under the overlay, hidden, until UiController.OnUnlockResearch
		// fills it and shows it.
		ui.unlockResearchFeedback = Host.Make<UnlockResearchFeedback>("unlockResearch", ui.overlayRoot.transform);
		ui.unlockResearchFeedback.gameObject.SetActive(false);
	}

	private static void Groups()
	{
		var member = Host.Make<GroupMember>("member", prefabs).gameObject;
		var achievement = Host.Make<ProfileAchievement>("achievement", prefabs);
		achievement.gameObject.AddComponent<Image>();
		OnClick(achievement, achievement.OnClick);
		var found = Host.Make<GroupListEntry>("group", prefabs);
		OnClick(found, found.OnClick);

		// The group.view window holds the four pages made below: create, search, own and wars.
		var pages = Window<GroupPages>("group.view").transform;
		Host.Make<GroupCreatePage>("create", pages);

		var search = Host.Make<GroupListPage>("search", pages);
		search.groupListScroller = Scroller<GroupListScroller>(search.transform, found.gameObject);
		// The found group's view lies inside the search page. It has its own logo and shares the
		// member and achievement templates with the own page.
		var view = search.viewArea = Host.Make<GroupView>("view", search.transform);
		view.groupIcon = Logo("groupIcon", view.transform);
		view.memberPrefab = member;
		view.acvPrefab = achievement.gameObject;
		view.applicationStart.onClick.AddListener(view.StartApplication);
		view.applicationStop.onClick.AddListener(view.StopApplication);
		view.applicationSubmit.onClick.AddListener(view.SubmitApplication);
		view.applicationCancel.onClick.AddListener(view.CancelApplication);

		var own = Host.Make<GroupViewPage>("own", pages);
		own.groupIcon = Logo("groupIcon", own.transform);
		own.logoEditor = Host.Make<LogoBuilderPage>("logoEditor", own.transform);
		own.logoEditor._preview = Logo("preview", own.logoEditor.transform);
		own.logoEditor.gameObject.SetActive(false);
		own.profileEdit.gameObject.SetActive(false);
		own.memberPrefab = member;
		own.acvPrefab = achievement.gameObject;
		own.editLogo.onClick.AddListener(own.ShowLogoEditor);
		own.editProfileText.onClick.AddListener(own.ShowProfileEdit);
		own.deleteGroup.onClick.AddListener(own.ShowDeleteOption);
		own.searchingButton.onClick.AddListener(own.ShowSearchingOption);

		var wars = Host.Make<GroupWarListPage>("wars", pages);
		wars.listScroller = Scroller<GroupWarListScroller>(wars.transform, Host.Make<Text>("war", prefabs).gameObject);
	}

	private static void Profile(UiController ui)
	{
		// UiController.OnBattleEnd fills this window and shows it by passing its name to
		// Window.Show.
		ui.battleResult = Window<BattleResultController>("battleResult");
		var profile = Window<ProfilePages>("profile");
		var medals = Host.Make<MedalsPage>("medals", profile.transform);
		medals._parent = profile;
		var medal = Host.Make<Medal>("medal", prefabs);
		medal._icon.gameObject.AddComponent<CanvasGroup>();
		medals._medalPrefab = medal.gameObject;
		var achievement = Host.Make<AchievementEntity>("achievement", prefabs);
		achievement.gameObject.AddComponent<CanvasGroup>();
		Scroller<AchievementScroller>(profile.transform, achievement.gameObject);
	}

	/// <summary>
	/// A list on a scroll view; the list starts hidden.
	/// </summary>
	private static T Scroller<T>(Transform page, GameObject row) where T : Component
	{
		// Builds page, then a child with a ScrollRect, then a child holding the T. The T's object
		// must carry an InfiniteScroll; otherwise GetComponent gives null and setting itemPrefab
		// throws.
		var list = Host.Make<T>("list", Host.Make<ScrollRect>("scroll", page).transform);
		list.GetComponent<InfiniteScroll>().itemPrefab = row;
		list.gameObject.SetActive(false);
		return list;
	}

	private static Logo Logo(string name, Transform parent)
	{
		var logo = Host.Make<Logo>(name, parent);
		// Three Images made with the names layer0 to layer2, kept in that order in _layer.
		logo._layer = new[] { 0, 1, 2 }.Select(i => Host.Make<Image>("layer" + i, logo.transform)).ToArray();
		return logo;
	}

	private static void Town()
	{
		// The town root holds the camera and the video ad controller. The camera stands at (-30,
		// 20, 40), pitched 60 degrees down, with a field of view of 20.
		var camera = Host.Make<Camera>("townCamera", new GameObject("town").transform);
		camera.fieldOfView = 20;
		camera.transform.position = new Vector3(-30, 20, 40);
		camera.transform.rotation = Quaternion.Euler(60, 0, 0);
		camera.gameObject.AddComponent<mercApp.town.CameraController>();
		var videoAd = Host.Make<mercApp.town.VideoAdController>("videoAd", camera.transform.parent);
		var icon = Host.Make<mercApp.town.VideoAdIcon>("icon", videoAd.transform);
		OnClick(icon, icon.OnClick);
	}

	/// <summary>
	/// The map lies on the ground (y = 0); its camera rig hangs above it, turned to look down, so
	/// that the views of MapCameraController are positions over the map. One sector box lies
	/// under each sector view.
	/// </summary>
	private static void Map()
	{
		var map = Host.Make<MapController>("map");
		Scene.map = map.gameObject;
		Scene.map.SetActive(false);
		var rig = new GameObject("mapRig").transform;
		rig.SetParent(map.transform);
		// The rig sits 30 above the ground and is turned 90 degrees about x so that its forward
		// looks straight down. A local point (a, b, c) on the rig lands at world (a, 30 - c, b),
		// so (2, 3, 10) becomes (2, 20, 3).
		rig.position = new Vector3(0, 30, 0);
		rig.rotation = Quaternion.Euler(90, 0, 0);
		var camera = Host.Make<MapCameraController>("mapCamera", rig);
		camera.transform.localPosition = MapCameraController.STATE_DEFAULT.position;
		camera.camera.fieldOfView = MapCameraController.STATE_DEFAULT.fieldOfView;
		camera.map = map;
		camera.boundingBox.transform.SetParent(map.transform);
		camera.boundingBox.transform.position = Vector3.zero;
		camera.boundingBox.size = new Vector3(16, 0, 14);
		map.cameraController = camera;
		var views = MapCameraController.VIEW_MAP_SECTORS;
		map.sectors = new BoxCollider[views.Length];
		// sectors[i] is built from VIEW_MAP_SECTORS[i], so both arrays keep the same length and
		// order.
		for (int i = 0; i < views.Length; i++)
		{
			map.sectors[i] = Host.Make<BoxCollider>("sector" + i, map.transform);
			// A view's 2D position maps to the ground as (x, 0, y), matching the rig's frame. A
			// view at (3, -2) gives a box centred at (3, 0, -2) on its object, 0.8 wide and deep
			// and 0.1 high.
			map.sectors[i].center = new Vector3(views[i].position.x, 0, views[i].position.y);
			map.sectors[i].size = new Vector3(0.8f, 0.1f, 0.8f);
		}
		Host.Make<InterfaceRotator>("interface", map.transform);
	}
}
