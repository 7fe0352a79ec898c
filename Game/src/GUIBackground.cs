/*
 * Holds the menu backdrop and top bar. ScreenStart wires the achievements, store and mystery box
 * buttons, each of which opens its screen behind the loading screen. ScreenUpdate compares cached
 * currency counts with GameData and calls Refresh only when they differ. Refresh recomputes the
 * achievements alert, caches both counts, and writes padded currency text and marker toggles.
 * Other screens also call Refresh directly after changes that the currency check would not catch.
 */
using System.Collections.Generic;
using UnityEngine;

// The background displayed on all the menu screens, as well as the top bar.
// Displays player currency, upon clicking currency buttons sends the player to the appropriate store screen.
// Displays the achievements and mystery box buttons, and sends the player to the appropriate screen upon click.
public class GUIBackground : GUIScreenBase {
	public static GUIBackground instance
	{
		get
		{
			return Singleton<GUIBackground>.instance;
		}
	}
	
    /// <summary>
    /// Values last written by Refresh; comparing against them keeps the bar from being rewritten
    /// every frame.
    /// </summary>
    private int coins, stars;

    internal AndroidBackButton backButton;

	public override void ScreenStart() {
        Dictionary <string, object> replace = new Dictionary<string, object>();

        replace["achievements_button"] = new MUIButton.ButtonReplacementData(AchievementsButtonClicked);
        replace["store"] = new MUIButton.ButtonReplacementData(StoreButtonClicked);
        replace["mystery_box_button"] = new MUIButton.ButtonReplacementData(MysteryBoxButtonClicked);
        
        Util.DoReplacements(transform, replace);
        
        // Taken from the children once at start, so it is null if no such child exists.
        backButton = GetComponentInChildren<AndroidBackButton>();
	}
	
	public override void OnScreenEnabled(bool on) {
		if (on) {
			AnalyticsManager.instance.ShowFuseAd();
		}
	}

	public override void ScreenUpdate() {
        if (GameData.instance.baseCurrency != coins || GameData.instance.premiumCurrency != stars) {
            Refresh();
		}
	}
	
	public void Refresh() {
        bool showAchievementseAlert = false;

        // The alert turns on at the first achievement-type challenge that is complete but not yet
        // rewarded, and the loop stops there.
        for (int challengeEntry = 0; challengeEntry < GameData.instance.challengeData.entries.Length; challengeEntry++) {
            if (ChallengeManager.instance.ChallengeIsComplete(GameData.instance.challengeData.entries[challengeEntry].id)) {
                ChallengeEntry entry = GameData.instance.challengeData.entries[challengeEntry];
                if (!entry.rewarded && entry.type == ChallengeType.Achievement) {
                    showAchievementseAlert = true;
                    break;
                }
            }
        }

        coins = GameData.instance.baseCurrency;
        stars = GameData.instance.premiumCurrency;

        Dictionary<string, object> replace = new Dictionary<string, object>();
        // "D6" pads to six digits, so 42 shows as 000042; larger values print in full.
        string currency = GameData.instance.baseCurrency.ToString("D6");
        string premiumCurrency = GameData.instance.premiumCurrency.ToString("D6");

        replace["coin"] = currency;
        replace["premium"] = premiumCurrency;
        replace["mystery_box_marker_toggle"] = GUIMysteryBoxScreen.instance.boxCount > 0;
        replace["achievements_marker_toggle"] = showAchievementseAlert;
        
        Util.DoReplacements(transform, replace);
	}

	private void AchievementsButtonClicked(MUIElement element) {
        GUILoadingScreen.instance.Show(LoadAchievements);
    }

    private void LoadAchievements() {
        GUIAchievementsScreen.instance.gameObject.SetActive(true);
    }

    private void StoreButtonClicked(MUIElement element) {
        GUILoadingScreen.instance.Show(LoadStore);
    }

    private void LoadStore()
    {
        GUIStoreCategoryScreen.instance.gameObject.SetActive(true);
    }

    private void MysteryBoxButtonClicked(MUIElement element) {
        // With boxes owned, this opens the mystery box screen. With none, it goes to the store's
        // boxes page, flipping the page directly if the store is already open rather than going
        // through the loading screen.
        if (GUIMysteryBoxScreen.instance.boxCount > 0) {
            GUILoadingScreen.instance.Show(LoadMysteryBox);
        } else {
            if(!GUIStoreScreen.instance.gameObject.activeSelf){
                GUILoadingScreen.instance.Show(LoadStoreToMysteryBox);
            } else {
                GUIStoreScreen.instance.list.SetPage(GUIStoreCategoryScreen.instance.indexOfBoxes, true);
            }
        }
    }
    
    private void LoadMysteryBox() {
        GUIMysteryBoxScreen.instance.gameObject.SetActive(true);
    }
    
    private void LoadStoreToMysteryBox()
    {
        // The page is set before activation so the store opens on boxes.
        GUIStoreScreen.instance.SetPage(GUIStoreCategoryScreen.instance.indexOfBoxes);
        GUIStoreScreen.instance.gameObject.SetActive(true);
    }
}
