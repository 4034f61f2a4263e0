using mercApp.tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace scene.ui
{
	/// <summary>
	/// Shows a tutorial step's text when the step's Init() allows it.
	/// </summary>
	public class Feedback : MonoBehaviour
	{
		public Text text;

		private ATutorialStep _step;

		public Feedback AddTutorialStep(ATutorialStep step)
		{
			_step = step;
			return this;
		}

		public void Show()
		{
			if (!_step.Init()) return;

			text.text = _step._text;
			gameObject.SetActive(true);
		}
	}
}
