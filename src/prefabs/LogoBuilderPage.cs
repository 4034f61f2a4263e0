using UnityEngine;

namespace prefabs
{
	/// <summary>
	/// Where a logo is put together; the preview shows it.
	/// </summary>
	public class LogoBuilderPage : MonoBehaviour
	{
		public Logo _preview;

		public void SetLogo(string kind, string image)
		{
			_preview.SetData(kind, image);
		}
	}
}
