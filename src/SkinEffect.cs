/*
 * One skin bonus: a name localized from its key, a percentage value and an icon.
 */
using UnityEngine;
using mercApp.models;

public class SkinEffect
{
	public string name;
	public double effect;
	public Sprite icon;

	public SkinEffect(string name, double effect, Sprite icon)
	{
		this.name = Models.i18n.Get("shop_items_skins_effect_"+name);
		this.effect = effect;
		this.icon = icon;
	}
}
