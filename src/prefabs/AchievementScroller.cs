/*
 * Drives an InfiniteScroll that reuses rows for a list of achievements. SetData stores the list
 * and its count. OnPostSetupItems hooks the row-update listener and sizes the content to row
 * height times count. OnUpdateItem fills a row, or hides it when its index falls outside the list.
 */
using System.Collections.Generic;
using mercApp.models.Constants;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	[RequireComponent(typeof(InfiniteScroll))]
	public class AchievementScroller : MonoBehaviour, IInfiniteScrollSetup
	{
		[Range(1, 99)][SerializeField] private int _max = 50;

		private List<Achievement> _data;

		public void SetData(List<Achievement> data)
		{
			// The count replaces the serialized maximum, so SetData must run before
			// OnPostSetupItems for the content height to match the list.
			_max = data.Count;
			_data = data;
		}

		public void Refresh()
		{
			// Jumps to the top, then refills every child from the index stored in its name, as
			// OnUpdateItem does.
			transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
			foreach (Transform trans in transform)
			{
				var go = trans.gameObject;
				int index;
				int.TryParse(go.name, out index);
				OnUpdateItem(index, go);
			}
		}

		public void OnPostSetupItems()
		{
			var scroller = GetComponent<InfiniteScroll>();
			scroller.onUpdateItem.AddListener(OnUpdateItem);
			transform.parent.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
			var rt = GetComponent<RectTransform>();
            var size = rt.sizeDelta;
            // For example, 12 rows with an item scale of 100 give a content height of 1200.
            size.y = (scroller.ItemScale * _max);
			rt.sizeDelta = size;
		}

		public void OnUpdateItem(int index, GameObject obj)
		{
			if (index < 0 || index >= _max)
			{
				obj.SetActive(false);
			}
			else
			{
				obj.SetActive(true);
				obj.GetComponent<AchievementEntity>().SetData(_data[index]);
			}
		}
	}
}
