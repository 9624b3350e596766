using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A dialog of the scene. The Message dialog's OK button and the Settings dialog's close button
/// call Close; the Settings dialog's other buttons call Hud.RestorePurchaseClicked and
/// Hud.ClearTransactions.
/// </summary>
public class Dialog : MonoBehaviour
{
	public enum DialogType { Message, Settings }

	// The open dialogs.
	public static Dictionary<DialogType, Dialog> instances = new Dictionary<DialogType, Dialog>();
	static Dictionary<DialogType, Dialog> sceneDialogs = new Dictionary<DialogType, Dialog>();

	public DialogType type;
	public UILabel label;

	void Awake()
	{
		sceneDialogs[type] = this;
		gameObject.SetActive(false);
	}

	public static void Show(DialogType type, string message)
	{
		Dialog dialog = sceneDialogs[type];
		dialog.gameObject.SetActive(true);
		if(message != null)
			dialog.label.text = message;
		instances[type] = dialog;
	}

	public void Close()
	{
		gameObject.SetActive(false);
		instances.Remove(type);
	}
}
