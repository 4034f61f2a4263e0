/*
 * Base for build pages: a prefab spawned into a layout container by Init.
 */
using UnityEngine;
using UnityEngine.UI;


namespace prefabs
{
	public abstract class ABuildPage : MonoBehaviour
	{
		public GameObject itemPrefab;
		public LayoutGroup itemContainer;

		public abstract void Init();

	}
}
