using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace mercApp.core
{
	public static class Extensions
	{
		/// <summary>
		/// Adds a copy of the prefab under parent and returns its T.
		/// </summary>
		public static T AddInstance<T>(this GameObject parent, GameObject prefab)
		{
			return Object.Instantiate(prefab, parent.transform).GetComponent<T>();
		}

		public static T AddInstance<T>(this Component parent, GameObject prefab)
		{
			return parent.gameObject.AddInstance<T>(prefab);
		}

		public static IEnumerable<GameObject> Children(this GameObject parent)
		{
			return parent.transform.Cast<Transform>().Select(t => t.gameObject);
		}

		public static void SetActive(this Component component, bool active)
		{
			component.gameObject.SetActive(active);
		}

		/// <summary>
		/// The point where the ray meets the plane; behind the origin when the ray points away.
		/// </summary>
		public static Vector3 GetIntersection(this Plane plane, Ray ray)
		{
			float distance;
			plane.Raycast(ray, out distance);
			return ray.GetPoint(distance);
		}
	}
}
