// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// plain components with the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> calls = new List<Delegate>();
		public void RemoveAllListeners() { calls.Clear(); }

		/// <summary>A copy whose listeners on copied objects call the copies.</summary>
		internal UnityEventBase Copy(Dictionary<object, object> map)
		{
			var e = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (var d in calls)
			{
				object target;
				e.calls.Add(d.Target != null && map.TryGetValue(d.Target, out target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
			}
			return e;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction c in calls.ToList()) c(); }
	}

	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { calls.Add(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> c in calls.ToList()) c(arg0, arg1); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;

		private void OnEnable() { current = this; }

		/// <summary>Every active UI graphic whose rectangle (position and sizeDelta) holds the point.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			// Results are added in object order and the list is not emptied first, whereas Unity
			// clears raycastResults and sorts the hits.
			foreach (var o in Host.objects.Where(o => o.activeInHierarchy && o.GetComponent<UI.Graphic>() != null))
			{
				var rt = (RectTransform)o.transform;
				var p = rt.position;
				if (Math.Abs(eventData.position.x - p.x) * 2 < rt.sizeDelta.x && Math.Abs(eventData.position.y - p.y) * 2 < rt.sizeDelta.y)
				{
					raycastResults.Add(new RaycastResult { gameObject = o });
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public class Image : Graphic { public Sprite sprite; }

	public class Text : Graphic
	{
		public string text = "";
		public TextAnchor alignment;
	}

	public class Selectable : UIBehaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public class ButtonClickedEvent : UnityEvent { }
	}

	public class InputField : Selectable
	{
		public enum InputType { Standard, AutoCorrect }
		public string text = "";
		public bool isFocused;
		public TouchScreenKeyboardType keyboardType;
		public InputType inputType;
		public bool shouldHideMobileInput;
	}

	public class Slider : Selectable { public float value; }

	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public float verticalNormalizedPosition;
		public MovementType movementType;
	}

	public class LayoutGroup : UIBehaviour { }
}
