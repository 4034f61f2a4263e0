// Stand-in for the Unity engine: the object model, components and services that the game's
// scripts call, plain. The host's part (what the Unity player does) is the class Host below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>A destroyed object counts as false, as in Unity.</summary>
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { Host.doomed.Add((GameObject)o); }

		/// <summary>Copies the hierarchy, its components and their public or serialized field
		/// values; references into the copy are pointed at the copy.</summary>
		public static GameObject Instantiate(GameObject original, Transform parent = null)
		{
			var map = new Dictionary<object, object>();
			var copy = Copy(original, parent, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			if (copy.activeInHierarchy && !Host.loading) Host.Activate(copy, true);
			return copy;
		}

		private static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
		{
			// The copy keeps the original's name, while Unity's Instantiate adds (Clone) to the
			// root's name.
			var c = new GameObject(o.name) { active = o.active };
			map[o] = c;
			map[o.transform] = c.transform;
			c.transform.SetParent(parent, false);
			foreach (var comp in o.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(comp.GetType(), true);
				n.gameObject = c;
				c.components.Add(n);
				map[comp] = n;
			}
			foreach (Transform child in o.transform) Copy(child.gameObject, c.transform, map);
			return c;
		}

		private static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					object v = f.GetValue(from), mapped;
					// Lists, arrays and other references outside the copied hierarchy are shared
					// with the original. Public fields that Unity would not serialize are copied
					// too.
					if (v != null && map.TryGetValue(v, out mapped)) v = mapped;
					else if (v is UnityEventBase) v = ((UnityEventBase)v).Copy(map);
					f.SetValue(to, v);
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			components.Add(new RectTransform { gameObject = this });
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Runs Awake/OnEnable or OnDisable down the hierarchy as activity changes.</summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !Host.loading) Host.Activate(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.type) == null) AddComponent(r.type);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !Host.loading) Host.Enable(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		}

		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		/// <summary>Calls the method of that name on each component that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			// When no component has the method, nothing is called and nothing is reported, whereas
			// Unity by default logs an error.
			foreach (var c in components.ToList())
			{
				var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>
		/// Checks inactive objects too, while Unity's GetComponentInParent skips components on
		/// inactive objects by default.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Looks only at direct children by exact name; Unity also accepts a path such as a/b.
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position
		{
			// There is no scale, so world position ignores it, unlike Unity, which applies the
			// parents' scale.
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			var pos = position;
			var rot = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			var v = new Vector3(x, y, z);
			position = position + (relativeTo == Space.World ? v : rotation * v);
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	/// <summary>Every object's transform here; sizeDelta is its rectangle on the screen.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchoredPosition;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(new Vector3(p.x / Screen.width, p.y / Screen.height, 0)); }

		/// <summary>Perspective: the vertical field of view spans the viewport's height.</summary>
		public Ray ViewportPointToRay(Vector3 v)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			var local = new Vector3((2 * v.x - 1) * tan * Screen.width / Screen.height, (2 * v.y - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public class BoxCollider : Component
	{
		public Vector3 center, size;
		/// <summary>
		/// The box always stays aligned with the world axes and its center is not rotated, while a
		/// Unity BoxCollider turns and scales with its transform.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }

		/// <summary>Whether the ray meets the box within maxDistance (slab test on its bounds).</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			Bounds b = bounds;
			// Because near starts at 0, a ray that starts inside the box hits at distance 0.
			// Unity's raycasts do not report a collider that contains the ray's origin.
			float near = 0, far = maxDistance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			hitInfo = new RaycastHit { distance = near };
			return near <= far;
		}
	}

	public static class Time { public static float deltaTime; }

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static float dpi = 320;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Return = 13 }
	public enum TouchScreenKeyboardType { Default }
	public enum TextAnchor { MiddleLeft, MiddleCenter }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode[] keys = new KeyCode[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and lost on exit, while Unity saves PlayerPrefs to disk.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
	}

	/// <summary>Loads the files under Resources/ beside the assemblies, by path without extension.</summary>
	public static class Resources
	{
		private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object
		{
			var dir = Path.Combine(Root, Path.GetDirectoryName(path));
			// A missing folder throws here, while Unity's Resources.Load gives null. The file's
			// type is not checked.
			return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Select(Read<T>).FirstOrDefault();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Directory.GetFiles(Path.Combine(Root, path)).Select(Read<T>).ToArray();
		}

		private static T Read<T>(string file) where T : Object
		{
			var o = (T)Activator.CreateInstance(typeof(T), true);
			o.name = Path.GetFileNameWithoutExtension(file);
			var asset = o as TextAsset;
			if (asset != null) asset.text = File.ReadAllText(file);
			return o;
		}
	}

	public class Sprite : Object { }
	public class Material : Object { }
	public class TextAsset : Object { public string text; }
	public class AudioClip : Object { }
	public class MeshFilter : Component { }
	public class CanvasGroup : Component { public float alpha = 1; }

	/// <summary>Playing prints the clip's name.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { Console.WriteLine("[sound] " + clip.name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class SerializeField : Attribute { }
}
