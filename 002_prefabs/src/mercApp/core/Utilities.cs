using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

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
	}
}
