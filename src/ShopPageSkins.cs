using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using mercApp.core;
using mercApp.models;
using Extensions = mercApp.core.Extensions;

public class ShopPageSkins : AShopPage
{

	private bool _initialized;
	private Dictionary<string, ShopItemSkin> _items = new Dictionary<string, ShopItemSkin>();

	private void OnEnable()
	{
		if (!_initialized)
		{
			// Until the first Init, each enable adds the handler and each disable removes it.
			scene.ui.UiController.InitializedEvent += Init;
		}
		User.Changed += OnUserChanged;
	}

	private void OnDisable()
	{
		User.Changed -= OnUserChanged;
		scene.ui.UiController.InitializedEvent -= Init;
	}


	public override void Init()
	{
		ClearItems();
		_items = new Dictionary<string, ShopItemSkin>();

		// The "LPH" skin is never listed; higher sort values come first.
		var list = Models.con.skinItems.Values.Where(e => e.type != "LPH").OrderByDescending(e => e.sort);
		foreach (var skin in list)
		{
			var item = new SkinItemModel(skin);
			var itemPrefab = Extensions.AddInstance<ShopItemSkin>(itemContainer, this.itemPrefab);
			itemPrefab.Init(item);
			// Keys are skin types, so OnUserChanged can look rows up directly.
			_items.Add(skin.type, itemPrefab);
		}

		Utilities.UpdateScrollableWidth(itemContainer, _items );

		_initialized = true;
	}

	private void ClearItems()
	{
		foreach (var item in _items.Values)
		{
			Destroy(item.gameObject);
		}
		_items.Clear();
	}


	public void OnUserChanged(object sender, ChangedArgs<User> args)
	{
		foreach (var kvp in args.Now.skinItems)
		{
			// "LPH" has no row, and before Init there are none; Init reads the states itself.
			if (kvp.Key == "LPH" || !_items.ContainsKey(kvp.Key))
			{
				continue;
			}
			// An owned skin is active when its flag is true, otherwise only bought.
			_items[kvp.Key].UpdateState(kvp.Value ? SkinItemState.ACTIVE : SkinItemState.BOUGHT);
		}
	}
}
