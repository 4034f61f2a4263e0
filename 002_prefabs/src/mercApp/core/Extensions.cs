using UnityEngine;

namespace mercApp.core
{
	public static class Extensions
	{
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
