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
			Host.Make<GameController>("game");
			prefabs = new GameObject("prefabs").transform;
			prefabs.gameObject.SetActive(false);
			Shop();
			Research(ui);
			Town();
			Map();
		});
	}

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
		ui.contentRoot.window = page.GetComponent<Window>();
		ui.unlockResearchFeedback = Host.Make<UnlockResearchFeedback>("unlockResearch", ui.overlayRoot.transform);
		ui.unlockResearchFeedback.gameObject.SetActive(false);
	}

	private static void Town()
	{
		var camera = Host.Make<Camera>("townCamera", new GameObject("town").transform);
		camera.fieldOfView = 20;
		camera.transform.position = new Vector3(-30, 20, 40);
		camera.transform.rotation = Quaternion.Euler(60, 0, 0);
		camera.gameObject.AddComponent<mercApp.town.CameraController>();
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
		for (int i = 0; i < views.Length; i++)
		{
			map.sectors[i] = Host.Make<BoxCollider>("sector" + i, map.transform);
			map.sectors[i].center = new Vector3(views[i].position.x, 0, views[i].position.y);
			map.sectors[i].size = new Vector3(0.8f, 0.1f, 0.8f);
		}
		Host.Make<InterfaceRotator>("interface", map.transform);
	}
}
