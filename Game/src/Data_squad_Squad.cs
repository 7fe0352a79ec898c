/*
 * Describes gunfighter squads for the squad select screen and keeps their runtime state outside
 * the serialized data. Each Squad reaches a NonStaticSquadData found by its id. That object caches
 * the squad's power entry, its position in GameData's squad list and how many of its gunfighters
 * are owned, with -1 meaning not yet computed. Static members of Squad forward to static fields of
 * NonStaticSquadData, so the current page index and full-squad count are shared by all squads.
 * RefreshAll raises the GunFighter and SquadPower refresh flags, and Refresh redraws the screen
 * and clears them. While the GunFighter flag is up, each Squad.Refresh drops its cached owned
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NonStaticSquadData : NonStaticData {
    internal SquadPower power;
    internal int indexInSquadData = -1;
    internal int count = -1;

    internal static int index = 0;
    internal static int[] current = new int[3];
    internal static int countOfFullSquads = -1;
}

[Serializable]
public class Squad : ListEntryData {
    [RequireType(typeof(GunFighter))]
    public ManagedEntryRef[] ids;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef nameEntry;

    [RequireType(typeof(SquadPower))]
    public ManagedEntryRef fullPower;

    [NonSerialized]
    private NonStaticSquadData _nonStaticData;

    /// <summary>
    /// Looked up by id once per Squad object and cached in the non-serialized field.
    /// </summary>
    private NonStaticSquadData nonStaticData {
        get {
            if (_nonStaticData == null) {
                _nonStaticData = NonStaticData.FindById<NonStaticSquadData>(id);
            }
            return _nonStaticData;
        }
    }

    internal SquadPower powerEntry {
        get {
            if (nonStaticData.power == null) {
                nonStaticData.power = JsonManager.GetItem<SquadPower>(fullPower);
            }
            return nonStaticData.power;
        }
    }

    internal static int index {
        get { return NonStaticSquadData.index; }
        set { NonStaticSquadData.index = value; }
    }

    internal static int[] current {
        get { return NonStaticSquadData.current; }
        set { NonStaticSquadData.current = value; }
    }

    /// <summary>
    /// Linear search of GameData's squad entries by id, cached on the first match. If nothing
    /// matches, the value stays -1 and the search repeats on the next read.
    /// </summary>
    internal int indexInSquadData {
        get {
            if (nonStaticData.indexInSquadData == -1) {
                for (var i = 0; i < GameData.instance.squadData.entries.Length; i++) {
                    if (GameData.instance.squadData.entries[i].id == id) {
                        nonStaticData.indexInSquadData = i;
                        break;
                    }
                }
            }
            return nonStaticData.indexInSquadData;
        }
    }

    /// <summary>
    /// Number of this squad's gunfighters whose owned flag is set; for example, 4 owned out of 6
    /// ids gives 4. Computed on first read and cached, and setting it to -1 forces a recount on the
    /// next read.
    /// </summary>
    internal int count {
        get {
            if (nonStaticData.count == -1) {
                nonStaticData.count = 0;
                ManagedEntryRef[] array = ids;
                for (var i = 0; i < array.Length; i++) {
                    var id = (int)array[i];
                    var baseGunfighter = JsonManager.GetItem<GunFighter>(id);
                    if (baseGunfighter.owned) {
                        nonStaticData.count++;
                    }
                }
            }
            return nonStaticData.count;
        }
        set { nonStaticData.count = value; }
    }

    /// <summary>
    /// Counts squads whose owned count equals their size, recounting on every read while
    /// GameData.instance exists. Otherwise it returns the last stored value, which is -1 before any
    /// count.
    /// </summary>
    internal static int countOfFullSquads {
        get {
            if (GameData.instance != null) {
                NonStaticSquadData.countOfFullSquads = 0;
                foreach (Squad item in GameData.instance.squadData.entries) {
                    if (item.count == item.ids.Length) {
                        NonStaticSquadData.countOfFullSquads++;
                    }
                }
            }
            return NonStaticSquadData.countOfFullSquads;
        }
        set { NonStaticSquadData.countOfFullSquads = value; }
    }

    protected override Transform CreateIfValid() {
        return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("Squad"));
    }

    /// <summary>
    /// Sets the squad's name, power icon and bonus button, then lets each gunfighter draw its
    /// collection view into the same transform.
    /// </summary>
    public void RefreshCollection(Transform t) {
        if (t == null) {
            return;
        }
        t.name = displayName;
        var dictionary = new Dictionary<string, object>();
        dictionary["name"] = nameEntry;
        dictionary["bonusIcon"] = powerEntry.icon;
        dictionary["bonus_button"] = new MUIButton.ButtonReplacementData(this.BonusClicked, null);
        Util.DoReplacements(t, dictionary);
        for (var i = 0; i < ids.Length; i++) {
            GunFighter baseGunfighter = JsonManager.GetItem<GunFighter>(ids[i]);
            baseGunfighter.RefreshCollection(t);
        }
    }

    public override void Refresh(Transform t) {
        if (t == null) {
            return;
        }
        // While the global GunFighter refresh flag is set, the cached owned count is cleared so
        // the reads below recount it.
        if (GunFighter.refreshAll) {
            count = -1;
        }
        t.name = displayName;
        var dictionary = new Dictionary<string, object>();
        dictionary["name"] = nameEntry;
        dictionary["bonusIcon"] = powerEntry.icon;
        dictionary["bonus_button"] = new MUIButton.ButtonReplacementData(this.BonusClicked, null);
        Util.DoReplacements(t, dictionary);
        for (var i = 0; i < ids.Length; i++) {
            GunFighter baseGunfighter = JsonManager.GetItem<GunFighter>(ids[i]);
            baseGunfighter.Refresh(t);
        }

        // Pushes the owned-gunfighter and full-squad totals to the challenge system on every squad
        // refresh.
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.GunFightersOwned, GunFighter.count, null);
        ChallengeManager.instance.SetCategoryScore(ChallengeCategory.SquadsCompleted, Squad.countOfFullSquads, null);

        // hints
        if (count > 5 && !powerEntry.owned) {
            // Reached once a squad has more than five owned gunfighters and its power is not owned
            // yet. Setting owned stores an item count of 1, so later refreshes skip this reward.
            powerEntry.owned = true;
            GUIHintManager.instance.ShowReward(Prefabs.instance.hints.powerUnlocked, PowerReplace);
        }
    }

    /// <summary>
    /// Fills the reward popup with the power's texts, then moves the select list to the power's
    /// page and records that page in index.
    /// </summary>
    private void PowerReplace() {
        var dictionary = new Dictionary<string, object>();
        dictionary["name"] = powerEntry.nameEntry;
        dictionary["description"] = powerEntry.descriptionEntry;
        dictionary["icon"] = powerEntry.icon;
        Util.DoReplacements(GUIHintManager.instance.transform, dictionary);
        index = powerEntry.index;
        GUISquadSelectScreen.instance.list.SetPage(powerEntry.index, true);
    }

    public void GoToSquad() {
        index = indexInSquadData;
        GUISquadSelectScreen.instance.list.SetPage(indexInSquadData, true);
    }

    /// <summary>
    /// Clears the stored full-squad count and raises both refresh flags before redrawing.
    /// </summary>
    public static void RefreshAll() {
        countOfFullSquads = -1;
        GunFighter.refreshAll = true;
        SquadPower.refreshAll = true;
        Refresh();
    }

    /// <summary>
    /// Does nothing while the squad select screen is inactive, so any raised flags stay set until a
    /// refresh runs with the screen open. Entries are refreshed before the flags are cleared, so
    /// each entry still sees them.
    /// </summary>
    public static void Refresh() {
        if (GUISquadSelectScreen.instance.gameObject.activeSelf) {
            RefreshEntries(GUISquadSelectScreen.instance.list);
            GUISquadSelectScreen.instance.Refresh();
            GUISquadSelectScreen.instance.list.SetPage(index);
            GunFighter.refreshAll = false;
            SquadPower.refreshAll = false;
        }
    }

    public void BonusClicked(MUIElement element) {
        powerEntry.InfoClicked(element);
    }

    /// <summary>
    /// Recursively assigns the layer to parent and every descendant.
    /// </summary>
    internal static void ChangeLayer(Transform parent, int layer) {
        parent.gameObject.layer = layer;
        foreach (Transform item in parent.transform) {
            ChangeLayer(item, layer);
        }
    }
}

[Serializable]
public class SquadData {
    public Squad[] entries;
}
