/*
 * Wraps a Button with a text label and two color styles. SetLabel and SetStyle write to the child
 * Text and the button's Image only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace prefabs
{
	public class UpgradeButton : MonoBehaviour
	{
		public enum Style : byte
		{
			DEFAULT,
			COINS
		}

		public Button _button;
        public Color _defaultColor;
        public Color _coinColor;

		public bool interactable
		{
			get { return _button.interactable; }
			set {  _button.interactable = value; }
		}

		public Button.ButtonClickedEvent onClick {
			get
			{ return _button.onClick; }
		}

		public void SetLabel(string label)
		{
			// Takes the first Text found under the button.
			var text = _button.GetComponentInChildren<Text>();
			if (label == text.text) return;
			text.text = label;
		}

		public void SetStyle(Style style)
		{
			var image = _button.GetComponent<Image>();
			Color color = (style == Style.DEFAULT) ? _defaultColor : _coinColor;
			if (color == image.color) return;
			image.color = color;
		}
	}
}
