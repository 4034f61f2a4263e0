using UnityEngine;

namespace mercApp.map
{
	/// <summary>
	/// Base of the camera controllers: it moves the camera to a CameraState over that state's
	/// duration, and the controller ignores input while locked or animating.
	/// </summary>
	public abstract class ACameraController : MonoBehaviour
	{
		public Camera camera;
		public bool locked;

		private CameraState _from, _to;
		private float _elapsed;

		public bool IsLocked()
		{
			return locked;
		}

		public bool IsAnimating()
		{
			return _to != null;
		}

		public void MoveTo(CameraState state)
		{
			_from = new CameraState(transform.localPosition, transform.localRotation, camera.fieldOfView, 0);
			_to = state;
			_elapsed = 0;
		}

		private void LateUpdate()
		{
			if (_to == null) return;

			_elapsed += Time.deltaTime;
			float t = _to.duration > 0 ? Mathf.Min(1, _elapsed / _to.duration) : 1;
			transform.localPosition = Vector3.Lerp(_from.position, _to.position, t);
			camera.fieldOfView = _from.fieldOfView + (_to.fieldOfView - _from.fieldOfView) * t;
			if (t < 1) return;

			transform.localRotation = _to.rotation;
			_to = null;
		}
	}
}
