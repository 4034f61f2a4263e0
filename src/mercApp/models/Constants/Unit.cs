using System;
using UnityEngine;

namespace mercApp.models.Constants
{
	public class Unit
	{
		public string type;

		public string GetTitle()
		{
			return Models.i18n.Get("units_" + type + "_name");
		}

		/// <summary>
		/// Hands over the unit's image in the skin's colours.
		/// </summary>
		public void GetSkinedImage(SkinItem skin, Action<Sprite> callback)
		{
			callback(Resources.Load<Sprite>("units/" + type + "_" + skin.type));
		}
	}
}
