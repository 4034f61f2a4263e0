using mercApp.tutorial;
using scene;
using UnityEngine;

namespace mercApp.map
{
	public class MapController : MonoBehaviour
	{
		public MapCameraController cameraController;
		/// <summary>
		/// In sector order, the order of MapCameraController.VIEW_MAP_SECTORS.
		/// </summary>
		public BoxCollider[] sectors;

		private void OnEnable()
		{
			GameController.instance.feedback.AddTutorialStep(new MapRestarted()).Show();
		}

		/// <summary>
		/// A tap on a sector moves the camera to that sector's view.
		/// </summary>
		public void ProcessTouch(Vector2 screenPoint)
		{
			Ray ray = cameraController.camera.ScreenPointToRay(screenPoint);
			RaycastHit hit;
			for (int i = 0; i < sectors.Length; i++)
			{
				if (sectors[i].Raycast(ray, out hit, float.MaxValue))
				{
					cameraController.MoveTo(MapCameraController.VIEW_MAP_SECTORS[i]);
					return;
				}
			}
		}
	}
}
