using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace mercApp.core
{
	public static class Utilities
	{
		/// <summary>
		/// True when the first touch lies over an active UI element.
		/// </summary>
		public static bool IsPointerOverUIObject()
		{
			var eventData = new PointerEventData(EventSystem.current) { position = Input.GetTouch(0).position };
			var results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(eventData, results);
			return results.Count > 0;
		}

		public static bool IsNonUIClick()
		{
			return Input.touchCount > 0 && !IsPointerOverUIObject();
		}

		/// <summary>
		/// Widens a horizontal list to hold its items at the width of its first row.
		/// </summary>
		public static void UpdateScrollableWidth(LayoutGroup container, ICollection items)
		{
			var rt = (RectTransform)container.transform;
			float itemWidth = rt.childCount > 0 ? ((RectTransform)rt.GetChild(0)).sizeDelta.x : 0;
			rt.sizeDelta = new Vector2(itemWidth * items.Count, rt.sizeDelta.y);
		}

		/// <summary>
		/// 950 stays "950", 1234 gives "1.2k" and 2500000 "2.5M".
		/// </summary>
		public static string ShortNum(int number)
		{
			if (number >= 1000000) return (number / 1000000.0).ToString("0.#") + "M";
			if (number >= 1000) return (number / 1000.0).ToString("0.#") + "k";
			return number.ToString();
		}

		/// <summary>
		/// Seconds as hh:mm:ss, e.g. 3725 gives "01:02:05".
		/// </summary>
		public static string FormatTime(double seconds)
		{
			return TimeSpan.FromSeconds(Math.Max(0, Math.Round(seconds))).ToString(@"hh\:mm\:ss");
		}
	}
}
