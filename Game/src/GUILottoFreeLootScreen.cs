/*
 * Wires the screen's "button" element so a click deactivates this screen and reactivates the lotto
 * main screen, undoing the main screen's free-loot button.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUILottoFreeLootScreen : GUIScreenBase
{
    public static GUILottoFreeLootScreen instance { get { return Singleton<GUILottoFreeLootScreen>.instance; } }

    public override void ScreenStart()
    {
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["button"] = new MUIButton.ButtonReplacementData(HideButtonClicked);
        Util.DoReplacements(transform, replacements);
    }

    private void HideButtonClicked(MUIElement element)
    {
        gameObject.SetActive(false);
        GUILottoMainScreen.instance.gameObject.SetActive(true);
    }
}
