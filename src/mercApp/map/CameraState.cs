using UnityEngine;

namespace mercApp.map
{
	/// <summary>
	/// A camera view and the seconds the camera takes to move there.
	/// </summary>
	public class CameraState
	{
		public readonly Vector3 position;
		public readonly Quaternion rotation;
		public readonly float fieldOfView;
		public readonly float duration;

		public CameraState(Vector3 position, Quaternion rotation, float fieldOfView, float duration)
		{
			this.position = position;
			this.rotation = rotation;
			this.fieldOfView = fieldOfView;
			this.duration = duration;
		}
	}
}
