/*
 * Icon that spins its mesh at 81 degrees per second around z and opens the rewardedAds window when
 * clicked.
 */
namespace mercApp.town
{
	using prefabs;
	using UnityEngine;
	
	public class VideoAdIcon : MonoBehaviour
	{
		public MeshFilter rotatingMesh;

		private void Update()
		{
			rotatingMesh.transform.Rotate(0, 0, Time.deltaTime*81);
		}

		public void OnClick()
		{
            Window.Show("rewardedAds");
		}
	}
}
