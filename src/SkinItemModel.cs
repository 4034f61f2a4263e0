/*
 * Joins a configured skin with the user's ownership of it. The constructor reads the bought and
 * active flags from the user's skin map and builds the effect list. It also subscribes to the
 * resource load event to fetch the icon, which stays null until that event fires. SetState changes
 * only this object's flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using mercApp.models;
using mercApp.models.Constants;
using scene;

public class SkinItemModel
{
	private readonly SkinItem _itemData;

	private bool _active;
	private bool _bought;

	private List<SkinEffect> _effects;
	private Sprite _icon;

	public SkinItemModel(SkinItem conItem)
	{
		_itemData = conItem;

		// Bought means the user's map has the type; active also needs the value stored there to be
		// true.
		_bought = Models.user.skinItems.ContainsKey(_itemData.type);
		_active = _bought && Models.user.skinItems[_itemData.type];

		_effects = new List<SkinEffect>(_itemData.effects.Count);
		foreach (var effect in _itemData.effects)
		{
			_effects.Add(new SkinEffect(effect.Key, effect.Value, Models.con.effectIcons[effect.Key]));
		}

		// The sprite key is "team_" followed by the skin type.
		ResourceHolder.LoadResourceEvent += resources => { _icon = resources.skinsTeamsNamed[string.Format("team_{0}", _itemData.type)]; };
	}

	public string type {
		get { return _itemData.type; }
	}

	public Sprite icon
	{
		get
		{
			return _icon;
		}
	}

	public string name
	{
		get { return _itemData.name; }
	}

	public string description
	{
		get { return Models.i18n.Get("shop_items_skins_description_" + _itemData.type); }
	}

	public int price
	{
		get { return _itemData.coin; }
	}

	public List<SkinEffect> effects
	{
		get { return _effects; }
	}

	public bool bought
	{
		get { return _bought; }
	}

	public bool active
	{
		get { return _active; }
	}

	public SkinItemState state
	{
		get
		{
			// Active wins over bought, so both flags true gives ACTIVE.
			if (_active) return SkinItemState.ACTIVE;
			if (_bought) return SkinItemState.BOUGHT;
			return SkinItemState.NOT_BOUGHT;
		}
	}

	public void SetState(SkinItemState newState)
	{
		if (newState == SkinItemState.ACTIVE)
		{
			_active = true;
			_bought = true;
		}else if (newState == SkinItemState.BOUGHT)
		{
			_active = false;
			_bought = true;
		}
		else
		{
			_active = false;
			_bought = false;
		}
	}
}
