/*
 * Shows the player's tournament result once TournamentManager holds both a reward result and
 * reward items, and hands out those items when the back button is pressed. The text uses the
 * ranking number when there is one and otherwise a percentile string built with the prize screen's
 * percentEntry.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUITournamentResultsScreen : GUIScreenBase
{
    public static GUITournamentResultsScreen instance { get { return Singleton<GUITournamentResultsScreen>.instance; } }

    public Transform position;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef text;

    private Transform prizeElement;

    public void Awake()
    {
        // Every existing child of position is hidden before a pooled prize element is placed at
        // its origin.
        foreach (Transform t in position)
        {
            t.gameObject.SetActive(false);
        }

        prizeElement = Pool.Instantiate(Prefabs.instance.tournamentPrizeElement);
        prizeElement.parent = position;
        prizeElement.localPosition = Vector3.zero;
    }

    public override void ScreenStart()
    {
        Util.DoReplacements(transform, "back_button", new MUIButton.ButtonReplacementData(ButtonClicked));
    }

    public override void OnScreenEnabled(bool on)
    {
        if (on)
        {
            Refresh();
        }
    }

    public override void CallOnceInUpdate()
    {
        GUILoadingScreen.instance.Hide();
    }

    private void Refresh()
    {
        // Without a result or reward items the text is left unchanged.
        if (TournamentManager.instance.rewardResult == null || TournamentManager.instance.rewardItems == null)
        {
            return;
        }

        Dictionary<string, object> replacements = new Dictionary<string, object>();
        
        // A ranking of -1 or below falls through to the percentile: for example, percentile 12 is
        // first formatted by percentEntry, and that string is then placed into text.
        if (TournamentManager.instance.rewardResult.playerRanking > -1)
        {
            replacements["results_text"] = Util.GetLocalizedString(text, new object[] { TournamentManager.instance.rewardResult.playerRanking.ToString() });
        }
        else
        {
            replacements["results_text"] = Util.GetLocalizedString(text, new object[] { Util.GetLocalizedString(GUITournamentPrizeScreen.instance.percentEntry, new object[] { TournamentManager.instance.rewardResult.playerPercentile.ToString()}) });
        }

        Util.DoReplacements(transform, replacements);
    }

    private void ButtonClicked(MUIElement element)
    {
        gameObject.SetActive(false);
        GUIRewardsManager.GiveReward(TournamentManager.instance.rewardItems.id, Prefabs.instance.hints.reward);
    }
}
