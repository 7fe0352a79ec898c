/*
 * Exercises the dialog manager once the game has started. It waits for MasterObject to finish
 * initializing, shows a status dialog for three seconds, then opens one- and two-button dialogs
 * whose callbacks only log.
 */
using System.Collections;

using UnityEngine;

public class DialogTester : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(TestDialogs());
	}
	
	IEnumerator TestDialogs()
	{
		// This polls every frame because MasterObject sets the flag only after DialogManager.Init
		// and the rest of its setup have run.
		while (!MasterObject.initialized)
		{
			yield return 0;
		}

		var statusDialogId = DialogManager.instance.DoStatusDialog("Status test");
		yield return new WaitForSeconds(3.0f);
		// Closing by id works whether the status dialog is still on top or has already been pushed
		// behind another dialog.
		DialogManager.instance.CloseDialog(statusDialogId);


		for (var n = 0; n < 2; n++)
		{
			DialogManager.instance.DoOneButtonDialog("Solo one button", "One", OneButtonOk);
			
			DialogManager.instance.DoOneButtonDialog("Custom one button", "One", OneButtonOk, "OKAAY");
			
			DialogManager.instance.DoTwoButtonDialog("two button", "two", TwoButtonOk);  
			DialogManager.instance.DoTwoButtonDialog("two button", "two", TwoButtonOk, "OKK", TwoButtonCancel, "NOOO");  
		}
	}
	
	void OneButtonOk(MUIElement element)
	{
		GeneratedPlugin.DebugLog("OneButtonOk");
	}

	void TwoButtonOk(MUIElement element)
	{
		GeneratedPlugin.DebugLog("TwoButtonOk");
	}

	void TwoButtonCancel(MUIElement element)
	{
		GeneratedPlugin.DebugLog("TwoButtonCancel");
	}
}
