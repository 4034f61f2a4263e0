/*
 * Tilts this object about its local x axis to follow the map camera's field of view, listening
 * only while enabled.
 */
using UnityEngine;

namespace mercApp.map {
	public class InterfaceRotator : MonoBehaviour {
		private void OnEnable() {
			MapCameraController.OnFovChange += OnCameraFovChange;
		}
		private void OnDisable() {
			MapCameraController.OnFovChange -= OnCameraFovChange;
		}
		
		private void OnCameraFovChange(Camera camera) {
			float normalizedFov = (camera.fieldOfView-MapCameraController.MIN_FIELD_OF_VIEW)/(MapCameraController.MAX_FIELD_OF_VIEW-MapCameraController.MIN_FIELD_OF_VIEW);
			// Field of view 4 gives an x angle of 2°, 13 gives -88° and 22 gives -178°.
			transform.localRotation = Quaternion.Euler(1+(1-180*normalizedFov), 180, 0);
		}
	}
}
