// Replacement of the outside InfiniteScroll component (not part of Unity), written from its
// callers: it makes its rows from a prefab and hands each row the index of the item it shows.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public interface IInfiniteScrollSetup
{
	void OnPostSetupItems();
}

public class InfiniteScroll : UIBehaviour
{
	public class OnItemChangedEvent : UnityEvent<int, GameObject> { }

	public GameObject itemPrefab;
	public int instantiateItemCount = 5;
	public float ItemScale = 100;
	public OnItemChangedEvent onUpdateItem = new OnItemChangedEvent();

	private void Start()
	{
		for (int i = 0; i < instantiateItemCount; i++) Instantiate(itemPrefab, transform);
		foreach (var setup in GetComponents<IInfiniteScrollSetup>()) setup.OnPostSetupItems();
		ScrollTo(0);
	}

	/// <summary>Hands the rows on to the items from index first on; each row is named by its index.</summary>
	public void ScrollTo(int first)
	{
		foreach (Transform row in transform)
		{
			row.name = first.ToString();
			onUpdateItem.Invoke(first++, row.gameObject);
		}
	}
}
