/*
 * Map camera that pans under a one-finger drag, zooms along its local z axis under a two-finger
 * pinch, and otherwise glides toward a focus point. After each manual pan or pinch, the position
 * is clamped and copied into _targetPosition, so the glide has nothing left to chase. FocusPoint
 * sets a new target, which Update then approaches frame by frame. The public moved flag is raised
 * on a pan or pinch and cleared when the first touch ends.
 */
using mercApp.core;

namespace mercApp.map
{
    using UnityEngine;

    public class CameraController : MonoBehaviour
	{
	    public float moveMaxSpeed;
		public float moveSpeedFactor;
		public float moveMinSpeed;
	    public GameObject marker;
	    public bool moved;

	    private Vector3 _targetPosition;
	    private Vector2 _touchStartPoint;
	    /// <summary>
	    /// Drags that stay within this many screen pixels of the touch start are ignored, so a tap
	    /// does not nudge the camera.
	    /// </summary>
	    private readonly float DEAD_TOUCH_DISTANCE = 15;

	    private float ZoomSpeed = 0.5f;


	    private void Awake()
		{
			moved = false;
		}


		private void Update()
		{
			if (Input.touchCount == 1)
		    {
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					_touchStartPoint = Input.GetTouch(0).position;
				}
		    }
			

			if (Input.touchCount == 1)
		    {
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if (Vector2.Distance(Input.GetTouch(0).position, _touchStartPoint) > DEAD_TOUCH_DISTANCE
						&& !Utilities.IsPointerOverUIObject())
					{
						Vector2 deltaPos = Input.GetTouch(0).deltaPosition;

						float speed = GetMovementSpeed();
						transform.Translate(-deltaPos.x * speed, -deltaPos.y * speed, 0);

						CheckBoundaries();
						// Syncing the target stops the glide branch below from pulling the camera
						// back after a drag.
						_targetPosition = transform.position;

						moved = true;
					}
				}
            }


            // Allow zoom gestures on handheld
            if (Input.touchCount == 2)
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

                // When the fingers spread, the difference is negative, so the camera moves forward
                // along its local z; pinching them together moves it back.
                transform.Translate(0, 0, -deltaMagnitudeDiff * ZoomSpeed);

                CheckBoundaries();
                _targetPosition = transform.position;

                marker.transform.Rotate(0, 0, deltaMagnitudeDiff * 0.2f);

                moved = true;
            }
            else if (Vector3.Distance(_targetPosition, transform.position) > 0.4f)
			{
				transform.position = Vector3.Lerp(transform.position, _targetPosition, Time.deltaTime * 5);
                CheckBoundaries();
                // The marker spins a fixed 0.8 degrees per frame while the glide runs.
                marker.transform.Rotate(0, 0, 0.8f);
			}
		}

		private void LateUpdate()
	    {
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// LateUpdate runs after every Update in the frame, so other scripts still see
					// moved on the frame the touch ends.
					moved = false;
				}
			}
		}


		private float GetMovementSpeed()
		{
			// Example: at y = 40 with a factor of 0.05 the speed is 2, kept only if it lies
			// between moveMinSpeed and moveMaxSpeed.
			return Mathf.Max(moveMinSpeed, Mathf.Min(moveMaxSpeed, transform.position.y * moveSpeedFactor));
		}


		private void CheckBoundaries()
		{
			// Limits apply to the local position, so they are relative to the parent.
			transform.localPosition = new Vector3(
				Mathf.Clamp(transform.localPosition.x, -13f, 8.0f),
				Mathf.Clamp(transform.localPosition.y, 0.5f, 181.16f),
				Mathf.Clamp(transform.localPosition.z, -8.0f, 8.0f));
		}


		public void FocusPoint(Vector3 target)
		{
			_targetPosition = target;
		}

	}
}
