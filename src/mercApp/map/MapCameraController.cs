/*
 * Drives the map camera from touch: one finger pans, two fingers pinch the field of view, and a
 * tap with no pan or zoom goes to the map. Update first reports any field-of-view change through
 * the static OnFovChange event, then does nothing while the base class reports the camera locked
 * or animating. The _moved and _zoomed flags carry across frames so a pan, a pinch and a tap never
 * mix within one gesture. Every position change goes through SetPositionClamped.
 */
using System.Linq;
using UnityEngine;
using mercApp.core;
using scene;

namespace mercApp.map {
	public class MapCameraController : ACameraController {
		public delegate void OnFovChangeDelegate(Camera camera);
		/// <summary>
		/// Static, so subscribers hear from every instance; Update raises it with the camera whose
		/// field of view changed.
		/// </summary>
		public static event OnFovChangeDelegate OnFovChange;

		public const float MAX_FIELD_OF_VIEW = 22;
		public const float MIN_FIELD_OF_VIEW = 4;
		
		public static readonly CameraState STATE_DEFAULT = new CameraState(new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(0f, 0f, 0f), 14.0f, 1f);
		public static readonly CameraState STATE_GROUPWAR = new CameraState(new Vector3(8.42781f, -1.596096f, 2.85404E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f);
		public static readonly CameraState[] VIEW_MAP_SECTORS = new CameraState[] {
			new CameraState(new Vector3(6.263719f, 2.437331f, -4.358289E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(4.419663f, 3.539623f, -6.32934E-07f), Quaternion.Euler(0, 0, 0), 6f, 1f),
			new CameraState(new Vector3(2.906816f, 3.669134f, -6.560924E-07f), Quaternion.Euler(0, 0, 0), 5f, 1f),
			new CameraState(new Vector3(1.860399f, 4.233732f, -7.570504E-07f), Quaternion.Euler(0, 0, 0), 5f, 1f),
			new CameraState(new Vector3(-0.2454517f, 3.634507f, -6.499005E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(-1.090408f, 1.846308f, -3.301456E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(-4.1687f, 2.341373f, -4.1867E-07f), Quaternion.Euler(0, 0, 0), 4.5f, 1f),
			new CameraState(new Vector3(-2.781264f, 3.897071f, -6.968506E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(-2.966398f, 5.871912f, -1.04998E-06f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(3.907991f, 6.030953f, -1.078419E-06f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(3.881808f, 7.322613f, -1.309385E-06f), Quaternion.Euler(0, 0, 0), 4.5f, 1f),
			new CameraState(new Vector3(1.621828f, 7.112649f, -1.271841E-06f), Quaternion.Euler(0, 0, 0), 4.5f, 1f),
			new CameraState(new Vector3(-0.8414895f, 6.683725f, -1.195143E-06f), Quaternion.Euler(0, 0, 0), 5.5f, 1f),
			new CameraState(new Vector3(4.203537f, -1.048397f, 1.87468E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(1.771622f, 1.244001f, -2.224448E-07f), Quaternion.Euler(0, 0, 0), 6.5f, 1f),
			new CameraState(new Vector3(-1.553726f, -0.3866403f, 6.913671E-08f), Quaternion.Euler(0, 0, 0), 5.5f, 1f),
			new CameraState(new Vector3(-4.696838f, 0.02743948f, -4.906489E-09f), Quaternion.Euler(0, 0, 0), 5.5f, 1f),
			new CameraState(new Vector3(-1.717988f, -3.13991f, 5.614597E-07f), Quaternion.Euler(0, 0, 0), 5f, 1f),
			new CameraState(new Vector3(-0.3271798f, -2.751332f, 4.919765E-07f), Quaternion.Euler(0, 0, 0), 4.5f, 1f),
			new CameraState(new Vector3(1.908828f, -2.912402f, 5.20778E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(4.240508f, -3.65533f, 6.536239E-07f), Quaternion.Euler(0, 0, 0), 4f, 1f),
			new CameraState(new Vector3(1.921629f, -5.703127f, 1.019799E-06f), Quaternion.Euler(0, 0, 0), 4.5f, 1f)
		};
		
		public MapController map;
		public Transform satellite;
		public BoxCollider boundingBox;
		
		private readonly Plane _moveGroundPlane = new Plane(Vector3.up, Vector3.zero);
		
		private float _zoomStartFieldOfView;
		private float _zoomStartSqrDistance;
		private bool _moved;
		private bool _zoomed;
		
		private Vector2 _startTouchPoint0, _startTouchPoint1;
		
		private Vector3 _moveStartPosition;
		private Vector2 _zoomCenter;
		
		/// <summary>
		/// Field of view the cached clamp corners belong to; it starts at 0, so the first clamp
		/// call computes them.
		/// </summary>
		private float _clampFieldOfView;
		private Vector3 _clampMinPos, _clampMaxPos;

		/// <summary>
		/// Last field of view seen by Update; starting at 0 makes the first frame raise
		/// OnFovChange.
		/// </summary>
		private float _fov;
		
		private void Update() {

			if (_fov != camera.fieldOfView) {
				if (OnFovChange != null) {
					OnFovChange(camera);
				}
				_fov = camera.fieldOfView;
			}

			if (IsLocked() || IsAnimating()) {
				return ;
			}

			if (Input.touchCount >= 1) {
				Touch touch = Input.GetTouch(0);
				
				// Records where the first finger landed on screen and on the ground plane; the pan
				// below measures from both.
				if (touch.phase == TouchPhase.Began) {
					this._startTouchPoint0 = Input.GetTouch(0).position;
					this._moveStartPosition = _moveGroundPlane.GetIntersection(camera.ScreenPointToRay(this._startTouchPoint0));
				}
			}
			
			
			if (Input.touchCount == 2) {
				Touch touch = Input.GetTouch(1);
				
				// A second finger landing sets the pinch baseline: starting field of view, squared
				// finger spacing and the screen midpoint used as zoom anchor.
				if (touch.phase == TouchPhase.Began) {
					this._startTouchPoint0 = Input.GetTouch(0).position;
					this._startTouchPoint1 = Input.GetTouch(1).position;
					this._zoomStartFieldOfView = camera.fieldOfView;
					this._zoomStartSqrDistance = (this._startTouchPoint0 - this._startTouchPoint1).sqrMagnitude;
					this._zoomCenter = this._startTouchPoint0 + (this._startTouchPoint1 - this._startTouchPoint0)/2;
				}
			}
			
			if (Input.touchCount == 1) {
				Touch touch = Input.GetTouch(0);
				
				// A pan starts only once the finger is over 10 pixels from its start and away from
				// UI, never after a pinch in this gesture; once started, the threshold is skipped.
				if (touch.phase == TouchPhase.Moved && !this._zoomed && (this._moved || (Vector2.Distance(Input.GetTouch(0).position, this._startTouchPoint0) > 10 && !Utilities.IsPointerOverUIObject()))) {
					this._moved = true;
					
					Vector3 moveNewPosition = this._moveGroundPlane.GetIntersection(camera.ScreenPointToRay(Input.GetTouch(0).position));
					
					// Shifting by start minus current ground point moves the camera so the point
					// first touched returns under the finger.
					this.SetPositionClamped(transform.position + (this._moveStartPosition - moveNewPosition));
					
				}
			}
			
			
			if(Input.touchCount == 2) {
				Touch touch0 = Input.GetTouch(0);
				
				if (touch0.phase == TouchPhase.Moved) {
					Touch touch1 = Input.GetTouch(1);
					
					if (touch1.phase == TouchPhase.Moved) {
						this._zoomed = true;
						
						Vector3 zoomOldPosition = this._moveGroundPlane.GetIntersection(camera.ScreenPointToRay(this._zoomCenter));
						
						Vector2 touchZero = Input.GetTouch(0).position;
						Vector2 touchOne = Input.GetTouch(1).position;
						float sqrDistance = (touchZero-touchOne).sqrMagnitude;
						
						// Flooring the squared spacing avoids dividing by zero when both fingers
						// share a point.
						float flooredSqrDistance = Mathf.Max(sqrDistance, 0.001f);
						// Example: fingers start 200 px apart and are now 100 px apart, so
						// 40000/10000 = 4, the ratio is 2, and a start FOV of 10 becomes 20.
						float ratio = Mathf.Sqrt(this._zoomStartSqrDistance/flooredSqrDistance);
						
						camera.fieldOfView = Mathf.Clamp(this._zoomStartFieldOfView*ratio, MIN_FIELD_OF_VIEW, MAX_FIELD_OF_VIEW);

						
						// Comparing the ground point under the pinch midpoint before and after the
						// FOV change, then shifting by the difference, keeps that point fixed on
						// screen.
						Vector3 zoomNewPosition = this._moveGroundPlane.GetIntersection(camera.ScreenPointToRay(this._zoomCenter));
						
						this.SetPositionClamped(transform.position + (zoomOldPosition - zoomNewPosition));
					}
				}
			}
			
			// A tap is one finger lifting with no pan or zoom in the gesture, passed on only when
			// Utilities.IsNonUIClick returns true.
			if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended && !this._moved && !this._zoomed && Utilities.IsNonUIClick()) {
				this.map.ProcessTouch(Input.GetTouch(0).position);
			}
			// The flags reset when a single remaining finger lifts, or once no finger is down.
			// Lifting one finger of a pinch therefore still blocks panning and tapping until release.
			if((this._moved || this._zoomed) && (Input.touchCount == 0 || Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)) {
				this._moved = this._zoomed = false;
			}
		}
		
		private void SetPositionClamped(Vector3 pos) {
			// The clamp corners are cached and recomputed only when the field of view differs from
			// the cached one.
			if (this._clampFieldOfView != camera.fieldOfView) {
				this._clampFieldOfView = camera.fieldOfView;
				
				float r;
				
				// The plane through the camera's current position with an upward normal puts both
				// corners at the present camera height, so the y clamp pins the height.
				Plane p = new Plane(Vector3.up, transform.position);
				// Casting back from the box minimum along the reversed bottom-left viewport ray
				// gives where the camera would sit for that view corner to land on it; a miss
				// keeps the old value.
				Ray rMin = camera.ViewportPointToRay(Vector2.zero);
				rMin.origin = boundingBox.bounds.min;
				rMin.direction = -rMin.direction;
				if (p.Raycast(rMin, out r)) {
					this._clampMinPos = rMin.GetPoint(r);
				}
				// Likewise for the top-right viewport corner and the box maximum.
				Ray rMax = camera.ViewportPointToRay(Vector2.one);
				rMax.origin = boundingBox.bounds.max;
				rMax.direction = -rMax.direction;
				if (p.Raycast(rMax, out r)) {
					this._clampMaxPos = rMax.GetPoint(r);
				}
			}
			
			transform.position = new Vector3(
								Mathf.Clamp(pos.x, this._clampMinPos.x, this._clampMaxPos.x),
								Mathf.Clamp(pos.y, this._clampMinPos.y, this._clampMaxPos.y),
								Mathf.Clamp(pos.z, this._clampMinPos.z, this._clampMaxPos.z));
		}
	}
}
