using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's dialog manager: message boxes with one or two buttons, and status boxes with no
/// button. Each kind is a prefab in additionalDialogPrefabs, found by name (OneButtonDialog,
/// TwoButtonDialog, StatusDialog) and filled by node name: message, title, ok_button and
/// ok_button_text, cancel_button and cancel_button_text. A button closes its dialog before its
/// callback runs.
/// </summary>
public class DialogManager : DialogManagerBase
{
	public const string ONE_BUTTON_DIALOG = "OneButtonDialog";
	public const string TWO_BUTTON_DIALOG = "TwoButtonDialog";
	public const string STATUS_DIALOG = "StatusDialog";

	public static DialogManager instance
	{
		get { return Singleton<DialogManager>.instance; }
	}

	/// <summary>
	/// Returns the dialog's id; okText empty or null shows the common "OK".
	/// </summary>
	public int DoOneButtonDialog(string message, string title, MUICallback okCallback = null, string okText = null)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["message"] = message;
		data["title"] = title;
		data["ok_button"] = new MUIButton.ButtonReplacementData(okCallback);
		data["ok_button_text"] = ButtonText(okText, CommonLocalizedStrings.instance.OK);
		return Show(ONE_BUTTON_DIALOG, data);
	}

	/// <summary>
	/// Returns the dialog's id; empty or null texts show the common "OK" and "Cancel".
	/// </summary>
	public int DoTwoButtonDialog(string message, string title, MUICallback okCallback, string okText = null, MUICallback cancelCallback = null, string cancelText = null)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["message"] = message;
		data["title"] = title;
		data["ok_button"] = new MUIButton.ButtonReplacementData(okCallback);
		data["ok_button_text"] = ButtonText(okText, CommonLocalizedStrings.instance.OK);
		data["cancel_button"] = new MUIButton.ButtonReplacementData(cancelCallback);
		data["cancel_button_text"] = ButtonText(cancelText, CommonLocalizedStrings.instance.Cancel);
		return Show(TWO_BUTTON_DIALOG, data);
	}

	/// <summary>
	/// A message with no button, shown until closed by its id (or by CloseDialog(true)).
	/// </summary>
	public int DoStatusDialog(string message)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["message"] = message;
		return Show(STATUS_DIALOG, data);
	}

	private int Show(string prefabName, Dictionary<string, object> data)
	{
		if (GetPrefabInstance(prefabName) == null)
		{
			GeneratedPlugin.DebugLogError("no dialog prefab " + prefabName + ": " + data["message"]);
			return 0;
		}
		return DoDialog(prefabName, data);
	}

	private static string ButtonText(string text, ManagedEntryRef defaultText)
	{
		return string.IsNullOrEmpty(text) ? Util.GetLocalizedString(defaultText) : text;
	}
}
