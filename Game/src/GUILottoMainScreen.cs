/*
 * Lotto hub screen whose four buttons start one of two preset levels, swap to the free-loot
 * screen, or open the summary screen as a prizes popup. Starting a level writes the chosen level,
 * its zone and a one-fighter squad into the static current values, then clears all pools and asks
 * SimpleBundleManager to load the "Unloader" scene. The level start is handed to the loading
 * screen as a callback. The background's console toggle is switched off when the screen updates
 * and back on when the screen is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUILottoMainScreen : GUIScreenBase
{
    public static GUILottoMainScreen instance { get { return Singleton<GUILottoMainScreen>.instance; } }

    /// <summary>
    /// Item ids passed to JsonManager for the first and second level buttons; gunFighter and
    /// gunFighterTwo fill squad slot 0 for the matching button, and the other two slots stay 0.
    /// </summary>
    public int level;
    public int levelTwo;

    public int gunFighter;
    public int gunFighterTwo;

    public override void ScreenStart()
    {
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["1_button"] = new MUIButton.ButtonReplacementData(OneButtonClicked);
        replacements["2_button"] = new MUIButton.ButtonReplacementData(TwoButtonClicked);
        replacements["free_loot_button"] = new MUIButton.ButtonReplacementData(FreeLootButtonClicked);
        replacements["prizes_button"] = new MUIButton.ButtonReplacementData(PrizesButtonClicked);
        Util.DoReplacements(transform, replacements);
    }

    public override void CallOnceInUpdate()
    {
        GUIBackground.instance.gameObject.SetActive(true);
        Util.DoReplacements(GUIBackground.instance.transform, "console_toggle", false);
        GUILoadingScreen.instance.Hide();
    }

    public override void OnScreenEnabled(bool on)
    {
        if (!on)
        {
            Util.DoReplacements(GUIBackground.instance.transform, "console_toggle", true);
        }
    }

    private void OneButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(LoadOne);
    }

    private void TwoButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(LoadTwo);
    }

    private void FreeLootButtonClicked(MUIElement element)
    {
        gameObject.SetActive(false);
        GUILottoFreeLootScreen.instance.gameObject.SetActive(true);
    }

    private void PrizesButtonClicked(MUIElement element)
    {
        gameObject.SetActive(false);
        // The summary screen is given LottoReplace, which points its ok_button at CancelPopUp, so
        // dismissing the popup hides it and reactivates this screen.
        GUISummaryScreen.instance.Show(LottoReplace);
    }

    private void LottoReplace()
    {
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["ok_button"] = new MUIButton.ButtonReplacementData(CancelPopUp);
        Util.DoReplacements(GUISummaryScreen.instance.transform, replacements);
    }

    private void CancelPopUp(MUIElement element)
    {
        GUISummaryScreen.instance.Hide();
        gameObject.SetActive(true);
    }

    private void LoadOne()
    {
        Level.current = JsonManager.GetItem<Level>(level);
        // Depends on the line above: the zone id is read from the freshly loaded Level.current, so
        // these two assignments cannot be swapped.
        ZoneLevel.current = JsonManager.GetItem<ZoneLevel>((int)Level.current.zone);
        Squad.current = new int[] { gunFighter, 0, 0 };
        Pool.DestroyAllPools();
        SimpleBundleManager.instance.LoadLevelAsync("Unloader");
    }

    private void LoadTwo()
    {
        Level.current = JsonManager.GetItem<Level>(levelTwo);
        ZoneLevel.current = JsonManager.GetItem<ZoneLevel>((int)Level.current.zone);
        Squad.current = new int[] { gunFighterTwo, 0, 0 };
        Pool.DestroyAllPools();
        SimpleBundleManager.instance.LoadLevelAsync("Unloader");
    }
}
