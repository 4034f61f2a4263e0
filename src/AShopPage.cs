/*
 * Base for shop pages: a prefab spawned into a layout container by Init.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AShopPage : MonoBehaviour
{
	public GameObject itemPrefab;
	public LayoutGroup itemContainer;

	public abstract void Init();
}
