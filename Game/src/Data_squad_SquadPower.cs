/*
 * Describes squad powers, with each power's runtime state (timers, spawned effect objects and a
 * refresh flag) kept in a NonStaticSquadPowerData found by id. Ownership is stored as an item
 * count in InventoryManager. Selection is stored as the power's id in one of the Powers.current
 * slots, where 0 marks an empty slot. Click handlers on the squad select screen select or deselect
 * a power, mark it for refresh and redraw through Squad.Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NonStaticSquadPowerData : NonStaticData {
    internal float cooldownTimer;
    internal float useTimer;
    internal Transform spawnedPlayerEffect;
    internal Transform spawnedScreenEffect;
    internal bool locked = true;
    internal bool refresh = true;

    internal static bool refreshAll = true;
}

[Serializable]
public class SquadPower : ManagedEntry {
    [RequireType(typeof(MUITextureAsset))]
    public AssetManagerRef icon;

    [RequireType(typeof(Item))]
    public ManagedEntryRef item;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef nameEntry;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef descriptionEntry;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef unlockInfoEntry;

    public SquadPowerEffect effect;

    [RequireType(typeof(Transform))]
    public AssetManagerRef screenEffect;

    [RequireType(typeof(Transform))]
    public AssetManagerRef playerEffect;

    public float duration = 3f;

    public float cooldown = 30f;

    public float effectiveness = 1f;

    [NonSerialized]
    private NonStaticSquadPowerData _nonStaticData;

    private NonStaticSquadPowerData nonStaticData {
        get {
            if (_nonStaticData == null) {
                _nonStaticData = NonStaticData.FindById<NonStaticSquadPowerData>(id);
            }
            return _nonStaticData;
        }
    }

    /// <summary>
    /// True when this power's id occupies a slot in Powers.current.
    /// </summary>
    internal bool selected {
        get { return indexInPowers != -1; }
    }

    /// <summary>
    /// Reads true when either this power's own flag or the shared refreshAll flag is set; the
    /// setter changes only the power's own flag.
    /// </summary>
    internal bool refresh {
        get { return nonStaticData.refresh || NonStaticSquadPowerData.refreshAll; }
        set { nonStaticData.refresh = value; }
    }

    internal static bool refreshAll {
        set { NonStaticSquadPowerData.refreshAll = value; }
    }

    internal float cooldownTimer {
        get { return nonStaticData.cooldownTimer; }
        set { nonStaticData.cooldownTimer = value; }
    }

    internal float useTimer {
        get { return nonStaticData.useTimer; }
        set { nonStaticData.useTimer = value; }
    }

    internal Transform spawnedPlayerEffect {
        get { return nonStaticData.spawnedPlayerEffect; }
        set { nonStaticData.spawnedPlayerEffect = value; }
    }

    internal Transform spawnedScreenEffect {
        get { return nonStaticData.spawnedScreenEffect; }
        set { nonStaticData.spawnedScreenEffect = value; }
    }

    /// <summary>
    /// Owned when the inventory holds at least one of item, or when DebugSettings.OwnAllPowers is
    /// set. Assigning true stores a count of 1, and false stores 0.
    /// </summary>
    internal bool owned {
        get { return InventoryManager.instance.GetItemCount(item.id) > 0 || DebugSettings.OwnAllPowers; }
        set {
            if (value) {
                InventoryManager.instance.SetItemCount(item.id, 1);
            } else {
                InventoryManager.instance.SetItemCount(item.id, 0);
            }
        }
    }

    /// <summary>
    /// Returns the first Powers.current slot holding this power, skipping empty zero slots, or -1
    /// when there is none.
    /// </summary>
    internal int indexInPowers {
        get {
            for (var i = 0; i < Powers.current.Length; i++) {
                if (Powers.current[i] != 0) {
                    var squadPower = JsonManager.GetItem<SquadPower>(Powers.current[i]);
                    if (squadPower.id == id) {
                        return i;
                    }
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Page of this power's group in the squad select list, where the squad pages come first. With
    /// 4 squads and the power listed in powersData entry 1, the result is 5. Returns -1 when no
    /// group contains it or GameData is missing.
    /// </summary>
    internal int index {
        get {
            if (GameData.instance != null) {
                for (var i = 0; i < GameData.instance.powersData.entries.Length; i++) {
                    for (var j = 0; j < GameData.instance.powersData.entries[i].ids.Length; j++) {
                        if (GameData.instance.powersData.entries[i].ids[j].id == id) {
                            return GameData.instance.squadData.entries.Length + i;
                        }
                    }
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// When the list is on a squad page, jumps to the first power page.
    /// </summary>
    public static void NoneSelectedClicked(MUIElement element) {
        if (Squad.index < GameData.instance.squadData.entries.Length) {
            GUISquadSelectScreen.instance.list.SetPage(GameData.instance.squadData.entries.Length, true);
        }
    }

    public void SelectedClicked(MUIElement element) {
        if (Squad.index < GameData.instance.squadData.entries.Length) {
            GUISquadSelectScreen.instance.list.SetPage(GameData.instance.squadData.entries.Length, true);
        }
        // Deselects the power by setting its slot back to 0.
        if (selected) {
            Powers.current[indexInPowers] = 0;
        }
        refresh = true;
        Squad.Refresh();
    }

    public void InfoClicked(MUIElement element) {
        GUIHintManager.instance.Show(Prefabs.instance.hints.powerInfo, Replace);
        Analytics.Screen("Hint." + displayName);
    }

    private void Replace() {
        var dictionary = new Dictionary<string, object>();
        dictionary["description"] = descriptionEntry;
        dictionary["title"] = nameEntry;
        dictionary["unlock"] = unlockInfoEntry;
        Util.DoReplacements(GUIHintManager.instance.transform, dictionary);
    }

    /// <summary>
    /// Selects the power by writing its id into the first empty slot. With all slots full nothing
    /// is written, but the screen still refreshes.
    /// </summary>
    public void OwnedClicked(MUIElement element) {
        for (var i = 0; i < Powers.current.Length; i++) {
            if (Powers.current[i] == 0) {
                Powers.current[i] = id;
                break;
            }
        }
        refresh = true;
        Squad.Refresh();
    }

    public void NotOwnedClicked(MUIElement element) {
    }

    public void LockedClicked(MUIElement element) {
    }
}

[Serializable]
public class SquadPowerData {
    public SquadPower[] entries;
}
