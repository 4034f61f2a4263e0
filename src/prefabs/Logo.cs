using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	/// <summary>
	/// A logo drawn in layers: the image "a.b.c" puts the parts a, b and c of the kind's art on
	/// the layers in turn.
	/// </summary>
	public class Logo : MonoBehaviour
	{
		public Image[] _layer;

		public void SetData(string kind, string image)
		{
			var parts = image.Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				_layer[i].sprite = Resources.Load<Sprite>("logo/" + kind + "/" + parts[i]);
			}
		}
	}
}
