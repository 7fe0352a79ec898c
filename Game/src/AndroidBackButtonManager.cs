using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Collections.Generic;

//This is used to send key events to the GUI - it keeps track of all the gui objects that need callbacks on key presses
//and sends events to the one with highest priority (puts down closing most dialogs, then making sure no new dialogs were opened, finally quits the game)
public class AndroidBackButtonManager : MonoBehaviour 
{
		static public AndroidBackButtonManager instance
		{
		get {	return Singleton<AndroidBackButtonManager>.instance;	}
		}
		static internal bool dialogActive
		{
		// True only while the quit dialog instance exists and is shown.
		get {   return instance != null && instance.dialogInstance != null && instance.dialogInstance.gameObject.activeSelf; }
		}
		
		private List<AndroidBackButton> buttonList = new List<AndroidBackButton>();
	
	public void AddButton(AndroidBackButton button)
	{
		// Buttons are kept in the order they were enabled, and OnBackPressed picks the first one
		// that qualifies in that order.
		buttonList.Add(button);
	}
	
	public void RemoveButton(AndroidBackButton button)
	{
		buttonList.Remove(button);
	}
	
	void Start()
	{
		if(instance == null)
			GeneratedPlugin.DebugLogError("This shouldn't happen");
		// One dialog copy is made per manager. It is parented here and stays hidden until
		// QuitGameDialog shows it.
		dialogInstance = (Transform) Instantiate(dialog);
		dialogInstance.parent = transform;
		dialogInstance.gameObject.SetActive(false);
	}

	void DoTwoButtonDialog(string message, string title, MUICallback dialogOKCallback, MUICallback dialogCanceledCallback)
	{
			Dictionary<string, System.Object> replacementData = new Dictionary<string, System.Object>();
			replacementData["message"] = message;
			replacementData["title"] = title;
			replacementData["ok_button"] = new MUIButton.ButtonReplacementData(dialogOKCallback, null);
			replacementData["cancel_button"] = new MUIButton.ButtonReplacementData(dialogCanceledCallback, null);
			
			Util.DoReplacements(dialogInstance, replacementData);
			dialogInstance.gameObject.SetActive(true);
	}
	
	public void Update()
	{
		// On Android the back key reaches Unity as KeyCode.Escape.
		if(Input.GetKeyDown(KeyCode.Escape))
			OnBackPressed("");
	}
	
	public void OnBackPressed(string arg)
	{
		Debug.Log("Back button called from AndroidBackButtonManager");
		//iterate over all 'enabled' buttons and take the first one
		for(int i = 0; i < buttonList.Count; i++)
		{
			if(buttonList[i] == null)
			{	//remove any null objects from the list - if the objects are destroyed they don't send any notification
				buttonList.RemoveAt(i);
				// The next element has shifted into slot i, so the same index is checked again.
				i--;
			}
			else if(buttonList[i].isEnabled)
			{
				// Only one button acts per press.
				buttonList[i].DoEvent();
				return;
			}
		}
		Debug.Log("No button enabled");
	}
	
	
	public Transform dialog;
	private Transform dialogInstance;
	
	private bool oldPause;
	
	void DialogOKCallback(MUIElement element)
	{
		// Kill ends the process without Unity's quit callbacks, so the session is reported by hand
		// first.
		AnalyticsManager.instance.OnApplicationQuit();
		Process.GetCurrentProcess().Kill();
		Debug.Log("Closing App");
	}
	
	void DialogCanceledCallback(MUIElement element)
	{
		dialogInstance.gameObject.SetActive(false);
		// This restores the state saved in QuitGameDialog, so cancelling does not unpause a game
		// that was already paused.
		GameData.instance.paused = oldPause;
	}
	
	public void QuitGameDialog()
	{
		Debug.Log("Quit the game?");

		// Saved before the pause is forced on, so a cancel can put it back.
		oldPause = GameData.instance.paused;
		GameData.instance.paused = true;
		
		DoTwoButtonDialog(Util.GetLocalizedString(CommonLocalizedStrings.instance.MessageExitGame), Util.GetLocalizedString(CommonLocalizedStrings.instance.TitleExitGame), new MUICallback(DialogOKCallback), new MUICallback(DialogCanceledCallback));
	}
}
