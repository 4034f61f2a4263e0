using scene.ui;
using UnityEngine;

public class Window : MonoBehaviour
{
	/// <summary>
	/// Shows the window object of that name under the UI's content in place of the one shown.
	/// </summary>
	public static void Show(string name)
	{
		var window = UiController.content.transform.Find(name).GetComponent<Window>();
		if (UiController.content.window != null) UiController.content.window.HideWindow(false);
		UiController.content.window = window;
		window.gameObject.SetActive(true);
	}

	public void HideWindow(bool animated)
	{
		gameObject.SetActive(false);
	}
}
