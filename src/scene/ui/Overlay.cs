using UnityEngine;

namespace scene.ui
{
	/// <summary>
	/// What shows above the windows: the coin shop and the dialog.
	/// </summary>
	public class Overlay : MonoBehaviour
	{
		public GameObject coinShop;
		public Dialog dialog;

		public void ShowCoinShop()
		{
			coinShop.SetActive(true);
		}
	}
}
