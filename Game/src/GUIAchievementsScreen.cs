using System.Collections.Generic;
using UnityEngine;

// The Achievements screen.
// Displays the player's progress towards achievements in the game, such as kill a certain amount of people.
public class GUIAchievementsScreen : GUIScreenBase {
	[RequireType(typeof (LocalizedStringEntry))]
	public ManagedEntryRef consoleTextID = (ManagedEntryRef)741171234;

	// A reference to the screen's challenge list.
	public MUIList list;

	public static GUIAchievementsScreen instance
	{
		get
		{
			return Singleton<GUIAchievementsScreen>.instance;
		}
	}    

	public override void OnScreenEnabled(bool on) {
		if (!on) {
			// Leaving the screen re-enables the top-bar achievements button that CallOnceInUpdate
			// disabled.
			Util.DoReplacements(GUIBackground.instance.transform, "achievements_button_set_disabled", false);
		}
	}

	// Each time this screen is shown, set up the top bar and refresh the challenge elements.
	public override void CallOnceInUpdate() {
		Analytics.Screen("Achievements");
		HidePreviousScreens ();
		GUIBackground.instance.gameObject.SetActive (true);
		Dictionary<string, object> replace = new Dictionary<string, object> ();
		replace ["text"] = Util.GetLocalizedString (consoleTextID);
		replace ["back"] = new MUIButton.ButtonReplacementData (BackButtonClicked);
		// Disables the top-bar shortcut to this screen while the screen is open.
		replace ["achievements_button_set_disabled"] = true;
		Util.DoReplacements (GUIBackground.instance.transform, replace);

		// Set before Refresh so the list rebuilds every challenge entry. Refresh clears it again
		// after the list is rebuilt.
		NonStaticChallengeData.refreshAll = true;
		Refresh ();

		GUILoadingScreen.instance.Hide ();
	}

	public void Refresh() {
		GUIBackground.instance.Refresh();

		// Refresh the list
		ListEntryData.RefreshEntries(list);
		
		NonStaticChallengeData.refreshAll = false;
	}

	// When the 'back' button is clicked, hide this screen and show the screen that was last active.
	private void BackButtonClicked(MUIElement element) {
		GUILoadingScreen.instance.Show (Back);
	}
}
