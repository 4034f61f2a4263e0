/*
 * Shows one skin in the shop and acts on taps. Init copies the model's icon, texts and price into
 * the layout, adds one effect row per effect, and shows the marker for the current state. OnClick
 * ignores the active skin and activates a bought one. For a skin not yet bought, it opens the coin
 * shop if coins are short, otherwise it asks for confirmation before buying. UpdateState switches
 * the three markers and writes the state back into the same model, so later clicks see it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using mercApp.models;
using mercApp.core.actions;
using scene.audio;
using mercApp;
using UiController = scene.ui.UiController;
using Extensions = mercApp.core.Extensions;

public class ShopItemSkin : MonoBehaviour
{
	//layout elements
	public Image icon;
	public Text title;
	public Text description;
	public Text coins;
	public RectTransform effectsContainer;
	public RectTransform activate;
	public RectTransform active;
	public RectTransform price;

	public GameObject effectPrefab;

	private SkinItemModel _item;

	public void Init(SkinItemModel item)
	{
		_item = item;

		icon.sprite = item.icon;
		title.text = item.name;
		description.text = item.description;
		coins.text = item.price.ToString();

		PrepareEffects(item.effects);
		UpdateState(item.state);
	}

	public void PrepareEffects(List<SkinEffect> effects)
	{
		foreach (var effect in effects)
		{
			// Rows are only added, never removed, so calling this a second time adds every effect
			// again.
			var item = Extensions.AddInstance<ShopItemSkinEffect>(effectsContainer.gameObject, effectPrefab);
			item.effectName.text = effect.name;
			item.effectIcon.sprite = effect.icon;
			// An effect of 5 reads as "+5%"; the value is printed as given, not scaled.
			item.effectValue.text = string.Format("+{0}%", effect.effect.ToString());
		}
	}

	public void OnClick()
	{
		if (_item.active) return;

		scene.audio.SoundController.PlaySound(Sound.BUTTON);

		if (_item.bought)
		{
			new ActivateSkinItem(_item.type).Run();
		}
		else
		{
			if (Models.user.coin < _item.price)
			{
				UiController.overlay.ShowCoinShop();
				return;
			}
			Dialog.Show(
				Models.i18n.Get("shop.confirm.title"),
				Models.i18n.Get("shop.skin.confirm.text", "price", _item.price),
				Models.i18n.Get("yes"),
				dialog =>
				{
					dialog.SlideOut();
					new BuySkinItem(_item.type).Run();
				},
				Models.i18n.Get("no")
			);
		}

	}

	public void UpdateState(SkinItemState newState)
	{
		active.gameObject.SetActive(newState == SkinItemState.ACTIVE);
		activate.gameObject.SetActive(newState == SkinItemState.BOUGHT);
		price.gameObject.SetActive(newState == SkinItemState.NOT_BOUGHT);
		_item.SetState(newState);
	}
}
