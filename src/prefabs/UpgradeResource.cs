using mercApp.core;
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	/// <summary>
	/// One cost of an upgrade; an amount shows red while less is available.
	/// </summary>
	public class UpgradeResource : MonoBehaviour
	{
		public Text value;

		public void SetValues(int required, int available)
		{
			value.text = Utilities.ShortNum(required);
			value.color = available < required ? Color.red : Color.white;
		}

		public void SetTime(int seconds)
		{
			value.text = Utilities.FormatTime(seconds);
		}
	}
}
