using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One effect row of a skin in the shop.
/// </summary>
public class ShopItemSkinEffect : MonoBehaviour
{
	public Text effectName;
	public Image effectIcon;
	public Text effectValue;
}
