using mercApp.core;

namespace mercApp.town
{
	using UnityEngine;

	public class CameraController : MonoBehaviour
	{
		private Camera _camera;

		private float speed = 0.1f;
		private float _perspectiveZoomSpeed = 0.02f;

		private void Awake()
		{
			_camera = GetComponent<Camera>();
			UpdateMovementSpeed();
		}


		private void Update()
		{
			if (Input.touchCount == 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved
					&& !Utilities.IsPointerOverUIObject())
				{
					Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
					// Moves in world space on the x/z plane, so camera tilt never changes height.
					transform.Translate(deltaPos.x * speed, 0, deltaPos.y * speed, Space.World);
					CheckBoundaries();
				}
			}
			else if (Input.touchCount == 2)
			{
				// Store both touches.
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);
				
				// Find the position in the previous frame of each touch.
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
				
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
				
				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
				
				// ... change the field of view based on the change in distance between the touches.
				_camera.fieldOfView += deltaMagnitudeDiff * _perspectiveZoomSpeed;
				
				// Keep the field of view within its limits.
				_camera.fieldOfView = Mathf.Clamp(_camera.fieldOfView, 15f, 25f);

				// Speed must be recomputed after the field of view changes, or panning keeps the
				// old zoom's rate.
				UpdateMovementSpeed();

				CheckBoundaries();
			}
		}

		
		private void UpdateMovementSpeed()
		{
			// Pan speed follows field of view over screen DPI, so a drag covers similar world
			// distance at every zoom and density; e.g. FOV 20 at 320 dpi gives 0.0625.
			speed = _camera.fieldOfView / Screen.dpi;
		}

		
		private void CheckBoundaries()
		{
			transform.position = new Vector3(
				Mathf.Clamp(transform.position.x, -40.0f, -17.0f),
				transform.position.y,
				Mathf.Clamp(transform.position.z, 27.0f, 49.0f));

		}
	}
}
