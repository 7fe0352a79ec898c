/*
 * Shows a yes/no dialog and a review-request dialog through DialogManager, using the prefab
 * instances hooked up in Awake. Each method fills a dictionary keyed by element name, with message
 * text and button callbacks wrapped in ButtonReplacementData, and returns DialogManager.DoDialog's
 * int. Other code reaches this class through Singleton<GunfighterDialog>.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunfighterDialog : MonoBehaviour
{
    public Transform YesNoDialogPrefab;
    internal Transform YesNoDialogPrefabInstance;
    public Transform AskForReviewPrefab;
    internal Transform AskForReviewPrefabInstance;
    public static GunfighterDialog instance
    {
        get
        {
            return Singleton<GunfighterDialog>.instance;
        }
    }
    /// <summary>
    /// Awake must run before either dialog method, because both pass these instances to DoDialog.
    /// </summary>
    private void Awake()
    {
        YesNoDialogPrefabInstance = DialogManager.instance.HookUpPrefab(YesNoDialogPrefab);
        AskForReviewPrefabInstance = DialogManager.instance.HookUpPrefab(AskForReviewPrefab);
    }
    public int DoYesNoDialog(string message, MUICallback dialogOKCallback, MUICallback dialogCancelCallback = null)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["message"] = message;
        dict["ok_button"] = new MUIButton.ButtonReplacementData(dialogOKCallback);
        // An omitted cancel callback is still wrapped, so the dictionary always has a
        // "cancel_button" entry, holding null.
        dict["cancel_button"] = new MUIButton.ButtonReplacementData(dialogCancelCallback);
        return DialogManager.instance.DoDialog(YesNoDialogPrefabInstance, dict);
    }
    public int AskForReviewDialog(MUICallback dialogOKCallback, MUICallback dialogCancelCallback, MUICallback dialogLaterCallback)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["ok_button"] = new MUIButton.ButtonReplacementData(dialogOKCallback);
        dict["cancel_button"] = new MUIButton.ButtonReplacementData(dialogCancelCallback);
        dict["later_button"] = new MUIButton.ButtonReplacementData(dialogLaterCallback);
        return DialogManager.instance.DoDialog(AskForReviewPrefabInstance, dict);
    }
}
