/*
 * Lays out one page of the store: a StoreEntry lists offer ids and fills one numbered slot of the
 * StoreEntry prefab for each. Each id is resolved as a real-money offer, count offer, currency
 * exchange or multiple-items offer, and the first of these types that resolves draws itself into
 * slot i.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NonStaticStoreEntryData : NonStaticData {
    internal static int length = -1;
}

[Serializable]
public class StoreEntry : ListEntryData {
    [RequireType(typeof(InGamePurchasableData))]
    public ManagedEntryRef[] ids;

    public int index;

    /// <summary>
    /// Shared by all StoreEntry objects through a static field. The first refresh sets it from that
    /// entry's ids length, and every later refresh loops over that many slots.
    /// </summary>
    private static int length {
        get { return NonStaticStoreEntryData.length; }
        set { NonStaticStoreEntryData.length = value; }
    }

    protected override Transform CreateIfValid() {
        return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("StoreEntry"));
    }

    public override void Refresh(Transform t) {
        if (t == null) {
            return;
        }

        if (length == -1) {
            length = ids.Length;
        }
        for (var i = 0; i < length; i++) {
            var realCurrencyPurchaseEntry = default(RealCurrencyPurchaseEntry);
            var purchasableCountEntry = default(PurchasableCountEntry);
            var currencyExchange = default(CurrencyExchange);
            var multipleItems = default(MultipleItems);
            // Slots past this entry's own ids stay unresolved, so they are shown blank.
            if (i < ids.Length) {
                realCurrencyPurchaseEntry = JsonManager.GetItemNoWarn<RealCurrencyPurchaseEntry>(ids[i]);
                purchasableCountEntry = JsonManager.GetItemNoWarn<PurchasableCountEntry>(ids[i]);
                currencyExchange = JsonManager.GetItemNoWarn<CurrencyExchange>(ids[i]);
                multipleItems = JsonManager.GetItemNoWarn<MultipleItems>(ids[i]);
            }
            var replacementData = new Dictionary<string, object>();
            if (realCurrencyPurchaseEntry != null) {
                realCurrencyPurchaseEntry.Refresh(t, i);
            } else if (purchasableCountEntry != null) {
                purchasableCountEntry.Refresh(t, i);
            } else if (currencyExchange != null) {
                currencyExchange.Refresh(t, i);
            } else if (multipleItems != null) {
                multipleItems.Refresh(t, i);
            }
            // For each slot exactly one of the store and blank toggles is on, depending on whether
            // any offer type resolved.
            replacementData["store_" + i + "_toggle"] = realCurrencyPurchaseEntry != null || purchasableCountEntry != null || currencyExchange != null || multipleItems != null;
            replacementData["blank_" + i + "_toggle"] = realCurrencyPurchaseEntry == null && purchasableCountEntry == null && currencyExchange == null && multipleItems == null;
            Util.DoReplacements(t, replacementData);
        }
    }
}

[Serializable]
public class StoreEntryData {
    public StoreEntry[] entries;
}
