using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	/// <summary>
	/// A list on the InfiniteScroll, built like AchievementScroller: each row shows the item of its
	/// index, and rows past the data are hidden.
	/// </summary>
	[RequireComponent(typeof(InfiniteScroll))]
	public abstract class ListScroller<T> : MonoBehaviour, IInfiniteScrollSetup
	{
		private List<T> _data = new List<T>();

		public void SetData(List<T> data)
		{
			_data = data;
		}

		public void ToFirst()
		{
			transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
			GetComponent<InfiniteScroll>().ScrollTo(0);
		}

		public void OnPostSetupItems()
		{
			GetComponent<InfiniteScroll>().onUpdateItem.AddListener(OnUpdateItem);
			transform.parent.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
		}

		private void OnUpdateItem(int index, GameObject row)
		{
			row.SetActive(index < _data.Count);
			if (index < _data.Count) Fill(row, _data[index]);
		}

		protected abstract void Fill(GameObject row, T item);
	}
}
