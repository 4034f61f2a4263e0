using System;
using mercApp.models;
using scene.ui;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
	public Text title;
	public Text text;
	public Button yes;
	public Text yesLabel;
	public Button no;
	public Text noLabel;

	/// <summary>
	/// Shows the overlay's dialog. The yes button reads "close" unless labelled; the no button
	/// shows only when labelled; a button without a handler slides the dialog out.
	/// </summary>
	public static void Show(string title, string text, string yes = null, Action<Dialog> onYes = null, string no = null, Action<Dialog> onNo = null)
	{
		var dialog = UiController.overlay.dialog;
		dialog.title.text = title;
		dialog.text.text = text;
		dialog.SetButton(dialog.yes, dialog.yesLabel, yes ?? Models.i18n.Get("close"), onYes);
		dialog.SetButton(dialog.no, dialog.noLabel, no, onNo);
		dialog.gameObject.SetActive(true);
	}

	private void SetButton(Button button, Text label, string caption, Action<Dialog> onClick)
	{
		button.gameObject.SetActive(caption != null);
		label.text = caption;
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(() => (onClick ?? (d => d.SlideOut()))(this));
	}

	public void SlideOut()
	{
		gameObject.SetActive(false);
	}
}
