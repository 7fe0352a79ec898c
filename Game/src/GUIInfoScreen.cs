using System.Collections.Generic;
using UnityEngine;

// The screen that shows instructions to a game mode, and contains a 'push start' button.
// The push start button is replaced to 'back to menu' when entering mode through menu.
public class GUIInfoScreen : GUIScreenBase {
	public static bool shown = false;

	[RequireType(typeof (LocalizedStringEntry))]
	public ManagedEntryRef consoleTextID = (ManagedEntryRef)741171234;

	public static GUIInfoScreen instance
	{
		get
		{
			return Singleton<GUIInfoScreen>.instance;
		}
	}    

	// CallOnceInUpdate
	public override void CallOnceInUpdate() {
		Analytics.Screen("Info");
		// Hides earlier screens, then fills the shared top bar with this screen's title and back
		// handler.
		HidePreviousScreens ();
		GUIBackground.instance.gameObject.SetActive (true);
		Dictionary<string, object> replace = new Dictionary<string, object> ();
		replace ["text"] = Util.GetLocalizedString (consoleTextID);
		replace ["back"] = new MUIButton.ButtonReplacementData (BackButtonClicked);
		Util.DoReplacements (GUIBackground.instance.transform, replace);

		GUIBackground.instance.Refresh ();
		// Hidden last, once the bar has been refreshed.
		GUILoadingScreen.instance.Hide ();
	}

	// When the 'back' button is clicked, hide this screen and show the screen that was last active.
	private void BackButtonClicked(MUIElement element) {
		// Back is handed to the loading screen rather than called directly.
		GUILoadingScreen.instance.Show(Back);
	}
}
