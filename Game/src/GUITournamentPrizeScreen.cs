/*
 * Shows the prize table for today's tournament: one row per rank reward, one per percentile
 * reward, then a final row for the default reward. Rows are kept in entries and only ever grow.
 * Each Refresh re-reads the tournament, labels every row, shows up to maxPrizeCount icons from its
 * reward bundle, and enables the collect button on the row matching the player's ranking or
 * percentile. Collecting clears TournamentManager's showRewards flag, hands out the reward and
 * saves, after which every collect button is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUITournamentPrizeScreen : GUIScreenBase
{
    private TournamentEntry tournament;

    public static GUITournamentPrizeScreen instance { get { return Singleton<GUITournamentPrizeScreen>.instance; } }

    private MUIList list;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef consoleTextID = 741171234;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef percentEntry = 1101461341;

    public int maxPrizeCount = 8;

    /// <summary>
    /// Spawn adds rows until there are rank + percentile + 1 of them and none are ever removed, so
    /// a day with fewer prizes leaves surplus rows that Refresh fills with the default reward.
    /// </summary>
    private List<Transform> entries = new List<Transform>();

    public void Awake()
    {
        list = transform.GetComponentInChildren<MUIList>();
        Spawn();
    }

    private void Spawn()
    {
        tournament = TournamentManager.instance.GetTournamentForDay(ClientBigDBManager.Today);
        // Example: 3 rank entries and 2 percentile entries need 6 rows; if entries already holds 6
        // or more, nothing is instantiated.
        while (entries.Count < tournament.rankEntries.Length + tournament.percentileEntries.Length + 1)
        {
            entries.Add((Transform)GameObject.Instantiate(Prefabs.instance.tournamentPrizeElement));
            list.AddListElement(entries[entries.Count - 1].gameObject);
        }
    }

    private void Refresh()
    {
        GUIBackground.instance.Refresh();

        Spawn();

        // -2 stands for no result; it never equals the -1 that marks an unused rank or percent
        // column, so a missing result matches no row.
        int playerRank = -2;
        int playerPercent = -2;
        if (TournamentManager.instance.rewardResult != null)
        {
            playerRank = TournamentManager.instance.rewardResult.playerRanking;
            playerPercent = TournamentManager.instance.rewardResult.playerPercentile;
        }

        // Starts negative so it reaches 0 exactly at the first row past the rank rows. Example: 3
        // rank entries give -3, -2, -1 on rows 0 to 2, then 0 and 1 on rows 3 and 4 for two
        // percentile entries, and row 5 takes the default reward.
        int percentileIndex = -tournament.rankEntries.Length;
        for (int i = 0; i < entries.Count; ++i)
        {
            if (i < tournament.rankEntries.Length)
            {
                RefreshTournamentPrizeElement(tournament.rankEntries[i].rank, -1, playerRank, -2, tournament.rankEntries[i].rewardItem, entries[i]);
            }
            else if (percentileIndex < tournament.percentileEntries.Length)
            {
                RefreshTournamentPrizeElement(-1, tournament.percentileEntries[percentileIndex].rank, -2, playerPercent, tournament.percentileEntries[percentileIndex].rewardItem, entries[i]);
            }
            else
            {
                // The default row passes -1 for both columns along with the player's real values,
                // so it becomes collectable when the player's ranking or percentile is itself -1.
                RefreshTournamentPrizeElement(-1, -1, playerRank, playerPercent, tournament.defaultReward, entries[i]);
            }
            ++percentileIndex;
        }
    }

    public void RefreshTournamentPrizeElement(int rank, int percent, int playerRank, int playerPercent, ManagedEntryRef mer, Transform t)
    {
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        MultipleItems multipleItems= null;

        if (rank > -1)
        {
            replacements["rank"] = rank;
        }
        else if (percent > -1)
        {
            replacements["rank"] = Util.GetLocalizedString(percentEntry, new object[] {percent.ToString()});
        }
        else
        {
            replacements["rank"] = Util.GetLocalizedString(percentEntry, new object[] { "100" });
        }

        // Rank rows pass percent -1 with playerPercent -2, and percentile rows do the reverse, so
        // each row can match only through its own column.
        replacements["collect_toggle"] = TournamentManager.instance.rewardResult != null && (playerRank == rank || playerPercent == percent )  && TournamentManager.instance.showRewards;
        // The toggle's reverse: the button is disabled unless the row is the player's and the
        // rewards are still uncollected.
        replacements["collect_set_disabled"] = TournamentManager.instance.rewardResult == null || (playerRank != rank && playerPercent != percent) || !TournamentManager.instance.showRewards;
        replacements["collect"] = new MUIButton.ButtonReplacementData(CollectButtonClicked);

        multipleItems = JsonManager.GetItem<MultipleItems>(mer);

        if (multipleItems != null)
        {
            for (int i = 0; i < maxPrizeCount; ++i)
            {
                replacements["icon" + i + "_toggle"] = i < multipleItems.items.Length;
                // Each reward id is tried as a currency purchase, then a purchasable item, then a
                // gun fighter. The && chain stops at the first lookup that sets the icon, and the
                // warning fires only when all three fail; items past maxPrizeCount get no slot.
                if (i < multipleItems.items.Length && !RefreshCurrency(multipleItems.items[i].item.id, i, t) && !RefreshItem(multipleItems.items[i].item.id, i, t) && !RefreshGunFighter(multipleItems.items[i].item.id, i, t))
                    Debug.LogWarning("item not found: " + multipleItems.items[i] + " in tournament reward for "+tournament.displayName+" "+rank);
            }
            replacements["description"] = multipleItems.descriptionEntry;
        }

        Util.DoReplacements(t, replacements);
    }

    /// <summary>
    /// Returns false without touching the row when the id is not a currency entry, letting the
    /// caller try the next type.
    /// </summary>
    private bool RefreshCurrency(int id, int i, Transform t)
    {
        RealCurrencyPurchaseEntry rcpe = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(id);
        if (rcpe == null)
        {
            return false;
        }
        else
        {
            Dictionary<string, object> replacements = new Dictionary<string, object>();
            replacements["icon" + i] = rcpe.icon;

            Util.DoReplacements(t, replacements);
            return true;
        }
    }

    private bool RefreshItem(int id, int i, Transform t)
    {
        PurchasableCountEntry pce = JsonManager.GetItemNoWarn<PurchasableCountEntry>(id);
        if (pce == null)
        {
            return false;
        }
        else
        {
            Dictionary<string, object> replacements = new Dictionary<string, object>();
            replacements["icon" + i] = pce.icon;

            Util.DoReplacements(t, replacements);
            return true;
        }
    }

    private bool RefreshGunFighter(int id, int i, Transform t)
    {
        GunFighter gf = JsonManager.GetItemNoWarn<GunFighter>(id);

        if (gf == null)
        {
            return false;
        }
        else
        {
            Dictionary<string, object> replacements = new Dictionary<string, object>();
            replacements["icon" + i] = gf.portrait;

            Util.DoReplacements(t, replacements);
            return true;
        }
    }

    public override void CallOnceInUpdate()
    {
        // analytics
        Analytics.Screen("Tournament.Prize");
        // Sets up the background text and back button, fills the rows, and hides the loading
        // screen only after the table is ready.
        HidePreviousScreens();

        GUIBackground.instance.gameObject.SetActive(true);

        Dictionary<string, object> replacements = new Dictionary<string, object>();

        replacements["text"] = Util.GetLocalizedString(consoleTextID);
        replacements["back"] = new MUIButton.ButtonReplacementData(BackButtonClicked);

        Util.DoReplacements(GUIBackground.instance.transform, replacements);

        Refresh();

        GUILoadingScreen.instance.Hide();
    }

    private void CollectButtonClicked(MUIElement element)
    {
        // Clearing showRewards before giving the reward means a repeated click only refreshes, and
        // the Refresh that follows disables every collect button.
        if (TournamentManager.instance.showRewards)
        {
            TournamentManager.instance.showRewards = false;
            GUIRewardsManager.GiveReward(TournamentManager.instance.rewardItems.id, Prefabs.instance.hints.reward);
            SaveDataInterface.Save();
        }
        Refresh();
    }

    private void BackButtonClicked(MUIElement element)
    {
        GUILoadingScreen.instance.Show(Back);
    }
}
