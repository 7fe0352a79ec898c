using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The Collection screen.
// Displays all the squad characters, currently hides the unobtained ones and greys out the unavailable ones.
public class GUICollectionScreen : GUIScreenBase {
	[RequireType(typeof (LocalizedStringEntry))]
	public ManagedEntryRef consoleTextID = (ManagedEntryRef)741171234;
	
	private MUIList list;
	
	public static GUICollectionScreen instance
	{
		get
		{
			return Singleton<GUICollectionScreen>.instance;
		}
	}
	
	private List<Transform> elements = new List<Transform> ();

    // Instantiate the collection elements.
    public void Awake()
    {
        list = GetComponentInChildren<MUIList>();

        Dictionary <string, object> replace = new Dictionary<string, object>();

        replace["back_button"] = new MUIButton.ButtonReplacementData(BackButtonClicked);

        Util.DoReplacements(transform, replace);

        // Creates one pooled element per squad entry. The while loop adds only the elements that
        // are missing.
        while (elements.Count < GameData.instance.squadData.entries.Length)
        {
            elements.Add(Pool.Instantiate(Prefabs.instance.collectionElement));
            list.AddListElement (elements[elements.Count - 1].gameObject);
        }
    }

	// The first time this screen is shown after the menu is started, initialize the screen.
	public override void CallOnceInUpdate() {
		Analytics.Screen("Collection");
		// Hides the screens before this one, then reuses the shared background bar with this
		// screen's title and back handler.
		HidePreviousScreens ();
		GUIBackground.instance.gameObject.SetActive (true);
		Dictionary<string, object> replace = new Dictionary<string, object> ();
		replace ["text"] = Util.GetLocalizedString (consoleTextID);
		replace ["back"] = new MUIButton.ButtonReplacementData (BackButtonClicked);
		Util.DoReplacements (GUIBackground.instance.transform, replace);

		// Updates the bar's currency and markers, which may have changed while another screen was
		// open.
		GUIBackground.instance.Refresh();

		GUILoadingScreen.instance.Hide ();
	}
	
	public override void OnScreenEnabled(bool on) {
		if (on) {
            for (int squad = 0; squad < elements.Count; squad++)
            {
                // Guards the index in case elements outnumber squad entries. Each element shows
                // the squad entry at its own index.
                if (squad < GameData.instance.squadData.entries.Length)
                {
                    GameData.instance.squadData.entries[squad].RefreshCollection(elements[squad]);
                }
            }
		}
	}

	// When the 'back' button is clicked, hide this screen and show the screen that was last active.
	private void BackButtonClicked(MUIElement element) {
		GUILoadingScreen.instance.Show(Back);
	}
}
