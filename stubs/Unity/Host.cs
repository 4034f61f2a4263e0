// Stand-in for the Unity player (the host): it loads a scene built in code, runs the life cycle
// and frames in Unity's order, sets touches and keys, and prints the active texts as its screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool loading;
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Destroys every object and drops touches, keys and PlayerPrefs: a new start of the player.</summary>
		public static void Reset()
		{
			foreach (var o in objects.Where(o => o.transform.parent == null).ToList()) Kill(o);
			objects.Clear();
			doomed.Clear();
			PlayerPrefs.values.Clear();
			SetTouches();
			SetKeys();
		}

		private delegate void SendMessageCallback(string objectName, string methodName, string message);
		private delegate void LogCallback(string message);
		private static readonly SendMessageCallback sendMessage = (o, m, text) => GameObject.Find(o).SendMessage(m, text);
		private static readonly LogCallback log = Debug.Log;

		/// <summary>The native plug-ins (lib__Internal) call back into the scene as UnitySendMessage does.</summary>
		[DllImport("__Internal")]
		private static extern void UnityRegisterCallbacks(SendMessageCallback send, LogCallback logMessage);

		/// <summary>Builds a scene with no life-cycle calls, then activates it as Unity loads a scene.</summary>
		public static void Load(Action build)
		{
			try { UnityRegisterCallbacks(sendMessage, log); }
			catch (DllNotFoundException) { }
			loading = true;
			build();
			loading = false;
			foreach (var o in objects.Where(o => o.transform.parent == null && o.active).ToList()) Activate(o, true);
		}

		/// <summary>One frame: Start where due, Update, LateUpdate, then the destroyed objects go.</summary>
		public static void Frame(float deltaTime = 0.1f)
		{
			Time.deltaTime = deltaTime;
			var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in live.Where(b => b.gameObject.activeInHierarchy)) Call(b, "Update");
			foreach (var b in live.Where(b => b.gameObject.activeInHierarchy)) Call(b, "LateUpdate");
			foreach (var o in doomed.Distinct().ToList()) Kill(o);
			doomed.Clear();
		}

		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		public static void SetKeys(params KeyCode[] keys) { Input.keys = keys; }

		private static void Kill(GameObject o)
		{
			if (o.activeInHierarchy) Activate(o, false);
			o.transform.SetParent(null, false);
			foreach (var c in o.GetComponentsInChildren<Transform>(true))
			{
				foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(b, "OnDestroy");
				c.gameObject.destroyed = c.destroyed = true;
				objects.Remove(c.gameObject);
			}
		}

		internal static void Activate(GameObject o, bool on)
		{
			foreach (var c in o.components.ToList())
			{
				if (on) Enable(c);
				else Call(c, "OnDisable");
			}
			foreach (var child in o.transform.children.ToList())
			{
				if (child.gameObject.active) Activate(child.gameObject, on);
			}
		}

		internal static void Enable(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			Call(b, "OnEnable");
		}

		private static void Call(Component c, string name)
		{
			MethodInfo m;
			var key = c.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out m))
			{
				for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				{
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = m;
			}
			if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		/// <summary>
		/// Builds an object as a prefab holds it: T on a new object, and a child named after each
		/// unset public field whose type is an engine component or a GameObject (fields named as a
		/// prefab aside), built the same way. Fields of the game's own types are the scene's to set.
		/// </summary>
		public static T Make<T>(string name, Transform parent = null) where T : Component
		{
			return (T)Make(typeof(T), name, parent);
		}

		private static object Make(Type type, string name, Transform parent)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent, false);
			if (type == typeof(GameObject)) return go;
			if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
			var c = go.AddComponent(type);
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				var t = f.FieldType;
				bool engine = t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Host).Assembly);
				if (engine && f.GetValue(c) == null && !f.Name.ToLower().Contains("prefab")) f.SetValue(c, Make(t, f.Name, go.transform));
			}
			return c;
		}

		/// <summary>The screen: each active object that holds a text, indented under its parents.</summary>
		public static string Print()
		{
			var sb = new StringBuilder();
			foreach (var o in objects.Where(o => o.transform.parent == null && o.active)) Print(o.transform, 0, sb);
			return sb.ToString();
		}

		private static void Print(Transform t, int depth, StringBuilder sb)
		{
			if (t.GetComponentsInChildren<Text>().All(x => string.IsNullOrEmpty(x.text))) return;
			var text = t.GetComponent<Text>();
			sb.Append(' ', depth * 2).Append(t.name).AppendLine(text == null || text.text == "" ? "" : ": " + text.text);
			foreach (Transform c in t)
			{
				if (c.gameObject.active) Print(c, depth + 1, sb);
			}
		}
	}
}
