/*
 * Defines store offers and the way they draw themselves into store cells: offers paid with in-game
 * currency (PurchasableCountEntry, built on SimplePurchasableData) and offers paid with real money
 * (RealCurrencyPurchaseEntry). To fill a cell, each offer builds a dictionary of keyed values and
 * passes it to Util.DoReplacements, either for a standalone cell or for numbered slot i of a
 * shared multi-slot cell. The prices shown and charged come from baseCost and premiumCost, which
 * use a NetSaleData sale price whenever one exists. Clicking an in-game offer runs
 * PurchaseClickCallback. On success it calls the subclass's PurchaseSuccess and refreshes the
 * visible screen; otherwise it offers to open the store's currency pages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PurchasableCountEntry : SimplePurchasableData {
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef descriptionEntry;

    [RequireType(typeof(MUITextureAsset))]
    public AssetManagerRef icon;

    [RequireType(typeof(Material))]
    public AssetManagerRef mysteryBoxIconMaterial;

    [RequireType(typeof(BoxContents))]
    public ManagedEntryRef mysteryBox;

    /// <summary>
    /// When true, the count label shows TournamentManager's ticket count instead of the inventory
    /// count of item.
    /// </summary>
    public bool tickets;

    /// <summary>
    /// Units granted per purchase. Any value above 1 also switches the header to pluralHeaderEntry,
    /// formatted with this number.
    /// </summary>
    public int amount = 1;

    /// <summary>
    /// Every offer type in this file instantiates the same StoreEntry prefab through AssetManager.
    /// </summary>
    protected override Transform CreateIfValid() {
        return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("StoreEntry"));
    }

    /// <summary>
    /// Fills numbered slot i of a multi-slot store cell, and every key carries the index: i = 2
    /// writes header_2, price_2, count_2 and so on. Apart from that suffix it matches
    /// Refresh(Transform), and it returns without changes when t is null.
    /// </summary>
    public void Refresh(Transform t, int i) {
        if (t == null) {
            return;
        }
        var mysteryBoxContents = default(BoxContents);
        // A zero reference means there is no mystery box, so contents stay null and the prize
        // button is hidden below.
        if (mysteryBox != 0) {
            mysteryBoxContents = JsonManager.GetItem<BoxContents>(mysteryBox);
        }

        var replacementData = new Dictionary<string, object>();
        // A maxCount of 1 selects the single-purchase layout; any other value, including 0,
        // selects the multiple layout.
        replacementData["multiple_" + i + "_toggle"] = maxCount != 1;
        replacementData["single_" + i + "_toggle"] = maxCount == 1;
        // Disables the buy button only for a single-purchase offer whose item is already in the
        // inventory.
        replacementData["button_" + i + "_set_disabled"] = maxCount == 1 && InventoryManager.instance.GetItemCount(item.id) > 0;
        replacementData["icon_" + i] = icon;
        // Amount is formatted with N0 and GameData.instance.nfi, so 1500 gets that format's digit
        // grouping and no decimals before it goes into the plural header. An amount of 1 or less
        // uses headerEntry unformatted.
        if (amount > 1) {
            replacementData["header_" + i] = Util.GetLocalizedString(pluralHeaderEntry, amount.ToString("N0", GameData.instance.nfi));
        } else {
            replacementData["header_" + i] = headerEntry;
        }
        replacementData["description_" + i] = descriptionEntry;
        replacementData["button_" + i] = new MUIButton.ButtonReplacementData(this.PurchaseClickCallback, null);
        // Only one price label is shown: the premium price when it is positive, otherwise the base
        // price, both after any sale override. The two currency toggles below are set
        // independently of this choice.
        if (premiumCost > 0) {
            replacementData["price_" + i] = premiumCost.ToString("N0", GameData.instance.nfi);
        } else {
            replacementData["price_" + i] = baseCost.ToString("N0", GameData.instance.nfi);
        }
        replacementData["premium_" + i + "_toggle"] = premiumCost > 0;
        replacementData["base_" + i + "_toggle"] = baseCost > 0;
        // D3 pads to at least three digits: a count of 7 shows as 007, and 1000 or more prints in
        // full.
        if (tickets) {
            replacementData["count_" + i] = TournamentManager.instance.ticketCount.ToString("D3");
        } else {
            replacementData["count_" + i] = InventoryManager.instance.GetItemCount(item.id).ToString("D3");
        }
        // The loaded box contents are attached to the prize button as custom data so
        // ViewPrizesButton can read them back.
        replacementData["prize_button_" + i + "_toggle"] = mysteryBoxContents != null;
        if (mysteryBoxContents != null) {
            replacementData["prize_button_" + i] = new MUIButton.ButtonReplacementData(this.ViewPrizesButton, mysteryBoxContents);
        }
        Util.DoReplacements(t, replacementData);
    }

    /// <summary>
    /// Same replacements as the indexed overload but with unsuffixed keys, for a cell that holds a
    /// single offer.
    /// </summary>
    public override void Refresh(Transform t) {
        if (t == null) {
            return;
        }
        var mysteryBoxContents = default(BoxContents);
        if (mysteryBox != 0) {
            mysteryBoxContents = JsonManager.GetItem<BoxContents>(mysteryBox);
        }

        var replacementData = new Dictionary<string, object>();
        replacementData["multiple_toggle"] = maxCount != 1;
        replacementData["single_toggle"] = maxCount == 1;
        replacementData["button_set_disabled"] = maxCount == 1 && InventoryManager.instance.GetItemCount(item.id) > 0;
        replacementData["icon"] = icon;
        if (amount > 1) {
            replacementData["header"] = Util.GetLocalizedString(pluralHeaderEntry, amount.ToString("N0", GameData.instance.nfi));
        } else {
            replacementData["header"] = headerEntry;
        }
        replacementData["description"] = descriptionEntry;
        replacementData["button"] = new MUIButton.ButtonReplacementData(this.PurchaseClickCallback, null);
        if (premiumCost > 0) {
            replacementData["price"] = premiumCost.ToString("N0", GameData.instance.nfi);
        } else {
            replacementData["price"] = baseCost.ToString("N0", GameData.instance.nfi);
        }
        replacementData["premium_toggle"] = premiumCost > 0;
        replacementData["base_toggle"] = baseCost > 0;
        if (tickets) {
            replacementData["count"] = TournamentManager.instance.ticketCount.ToString("D3");
        } else {
            replacementData["count"] = InventoryManager.instance.GetItemCount(item.id).ToString("D3");
        }
        replacementData["prize_button_toggle"] = mysteryBoxContents != null;
        if (mysteryBoxContents != null) {
            replacementData["prize_button"] = new MUIButton.ButtonReplacementData(this.ViewPrizesButton, mysteryBoxContents);
        }
        Util.DoReplacements(t, replacementData);
    }

    /// <summary>
    /// Called from PurchaseClickCallback after AttemptPurchase has succeeded. Logs the purchase,
    /// then adds amount - 1 more copies of item: amount 5 adds 4, and amount 1 adds none.
    /// </summary>
    public override void PurchaseSuccess() {
        Analytics.Event("ItemPurchase." + displayName);
        EVTALIALogin.LogPurchase(displayName, item.id, amount, true);
        if (amount - 1 > 0) {
            InventoryManager.instance.AddItems(item.id, amount - 1);
        }
        MUISounds.instance.PlayUISound(GUIStoreScreen.instance.purchaseSuccess);
    }

    /// <summary>
    /// Fills the hint manager's reward popup with this offer's name, icon and description. Unlike
    /// Refresh, the singular name is also formatted with amount here.
    /// </summary>
    public void RewardReplace() {
        var replacementData = new Dictionary<string, object>();
        if (amount > 1) {
            replacementData["name"] = Util.GetLocalizedString(pluralHeaderEntry, amount.ToString("N0", GameData.instance.nfi));
        } else {
            replacementData["name"] = Util.GetLocalizedString(headerEntry, amount.ToString("N0", GameData.instance.nfi));
        }
        replacementData["icon"] = icon;
        replacementData["text"] = descriptionEntry;
        Util.DoReplacements(GUIHintManager.instance.transform, replacementData);
    }

    /// <summary>
    /// Reads back the BoxContents that Refresh attached as custom data and opens the mystery
    /// contents screen with them.
    /// </summary>
    public void ViewPrizesButton(MUIElement element) {
        var boxContents = (BoxContents)element.customData;
        GUIMysteryContentsScreen.instance.Show(boxContents);
    }
}

/// <summary>
/// Common base for the in-game and real-money offer types, adding an integer list position to
/// ListEntryData.
/// </summary>
[Serializable]
public abstract class InGamePurchasableData : ListEntryData {
    public int indexInList;
}

/// <summary>
/// Base for offers paid in base or premium in-game currency; holds the list prices, the item
/// granted and the header texts.
/// </summary>
[Serializable]
public abstract class SimplePurchasableData : InGamePurchasableData {
    [RequireType(typeof(Item))]
    public ManagedEntryRef item;

    public int baseCurrencyCost;
    public int premiumCurrencyCost;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef headerEntry;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef pluralHeaderEntry;

    /// <summary>
    /// The subclass's Refresh treats 1 as a single-purchase offer.
    /// </summary>
    public int maxCount;

    /// <summary>
    /// Two localized string ids that PurchaseFailure looks up and joins as the two lines of its
    /// dialog text.
    /// </summary>
    [NonSerialized]
    private static readonly int[] dialog = { 2062368604, 921175990 };

    /// <summary>
    /// Effective base price. Each read asks NetSaleData for a sale price pair by this entry's id
    /// and returns the base half when a sale applies, otherwise baseCurrencyCost.
    /// </summary>
    internal int baseCost {
        get {
            var saleBaseCost = 0;
            var salePremiumCost = 0;
            if (NetSaleData.CheckForSalePrice(id, out saleBaseCost, out salePremiumCost)) {
                return saleBaseCost;
            }
            return baseCurrencyCost;
        }
    }

    /// <summary>
    /// Premium counterpart of baseCost: the same sale lookup runs again, and the premium half is
    /// returned.
    /// </summary>
    internal int premiumCost {
        get {
            var saleBaseCost = 0;
            var salePremiumCost = 0;
            if (NetSaleData.CheckForSalePrice(id, out saleBaseCost, out salePremiumCost)) {
                return salePremiumCost;
            }
            return premiumCurrencyCost;
        }
    }

    /// <summary>
    /// Fraction saved against the list price. It uses base currency when the effective base price
    /// is positive, otherwise premium. Example: list 200 and sale 150 give 1 - 150/200 = 0.25. With
    /// no sale the effective and list prices match, so the result is 0, as it is when both prices
    /// are 0.
    /// </summary>
    internal float discount {
        get {
            var num = 0f;
            if (baseCost > 0) {
                num = 1f - baseCost/(float)baseCurrencyCost;
            } else if (premiumCost > 0) {
                num = 1f - premiumCost/(float)premiumCurrencyCost;
            }
            return num;
        }
    }

    /// <summary>
    /// Runs only after AttemptPurchase has returned true.
    /// </summary>
    public abstract void PurchaseSuccess();

    /// <summary>
    /// Button handler attached by Refresh. It charges the effective prices through
    /// InventoryManager.AttemptPurchase; on failure it shows the not-enough-money dialog and stops.
    /// </summary>
    public void PurchaseClickCallback(MUIElement element) {
        if (!InventoryManager.instance.AttemptPurchase(baseCost, premiumCost, item.id)) {
            PurchaseFailure();
            return;
        }
        PurchaseSuccess();
        // After a success, the store's entries and screen are refreshed if the store is open. Only
        // when it is closed is the background refreshed instead, and only if the background is
        // active.
        if (GUIStoreScreen.instance.gameObject.activeSelf) {
            RefreshEntries(element);
            GUIStoreScreen.instance.Refresh();
            return;
        }
        if (GUIBackground.instance.gameObject.activeSelf) {
            GUIBackground.instance.Refresh();
        }
    }

    /// <summary>
    /// Joins the two dialog strings with a newline, shows a yes/no dialog with Store as its first
    /// callback, and logs the failure event under the offer's display name.
    /// </summary>
    public void PurchaseFailure() {
        string text = Util.GetLocalizedString(dialog[0]) + "\n" + Util.GetLocalizedString(dialog[1]);
        GunfighterDialog.instance.DoYesNoDialog(text, Store, null);
        Analytics.Event("ItemPurchase.NotEnoughMoney." + displayName);
    }

    /// <summary>
    /// Takes the player to the currency page this offer needs: coins when the effective base price
    /// is positive, otherwise stars. If the store is closed, it is opened through the loading
    /// screen and LoadStore picks the page.
    /// </summary>
    private void Store(MUIElement element) {
        if (!GUIStoreScreen.instance.gameObject.activeSelf) {
            GUILoadingScreen.instance.Show(LoadStore, null);
            return;
        }
        GUIStoreScreen.instance.SetOldPage(baseCost, premiumCost);
        if (baseCost > 0) {
            GUIStoreScreen.instance.list.SetPage(GUIStoreCategoryScreen.instance.indexOfCoins, true);
            return;
        }
        GUIStoreScreen.instance.list.SetPage(GUIStoreCategoryScreen.instance.indexOfStars, true);
    }

    /// <summary>
    /// Picks the page before activating the store object, using the same coins-or-stars rule as
    /// Store.
    /// </summary>
    private void LoadStore() {
        if (baseCost > 0) {
            GUIStoreScreen.instance.SetPage(GUIStoreCategoryScreen.instance.indexOfCoins);
        } else {
            GUIStoreScreen.instance.SetPage(GUIStoreCategoryScreen.instance.indexOfStars);
        }
        GUIStoreScreen.instance.gameObject.SetActive(true);
    }
}

[Serializable]
public class PurchasableCountEntryData {
    public PurchasableCountEntry[] entries;
}

/// <summary>
/// Offer bought with real money through PurchaseManager. It holds per-store product identifiers,
/// the currency amounts used in its texts and a list of items.
/// </summary>
[Serializable]
public class RealCurrencyPurchaseEntry : InGamePurchasableData {
    public string appleProductIdentifier;

    public string androidProductIdentifier;

    public string amazonProductIdentifier;

    public int baseCurrencyAmount;

    public int premiumCurrencyAmount;

    [RequireType(typeof(LocalizedStringEntry)), DefaultNameField]
    public ManagedEntryRef headingEntry;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef pluralHeadingEntry;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef descriptionEntry;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef priceEntry;

    [RequireType(typeof(MUITextureAsset))]
    public AssetManagerRef icon;

    [RequireType(typeof(Material))]
    public AssetManagerRef mysteryBoxIconMaterial;

    public ItemListing[] items;

    /// <summary>
    /// Product id for the current build: the Amazon one when MasterObject.build.amazonIAP is set,
    /// otherwise the Android one. This getter never returns appleProductIdentifier.
    /// </summary>
    internal string ProductIdentifier {
        get {
            if (MasterObject.build.amazonIAP) {
                return amazonProductIdentifier;
            }
            return androidProductIdentifier;
        }
    }

    protected override Transform CreateIfValid() {
        return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("StoreEntry"));
    }

    /// <summary>
    /// Fills slot i of a multi-slot cell with the single layout, the short description and a buy
    /// label from priceEntry. The cost, currency and deal elements are hidden.
    /// </summary>
    public void Refresh(Transform t, int i) {
        if (t == null) {
            return;
        }

        var replacementData = new Dictionary<string, object>();
        replacementData["single_" + i + "_toggle"] = true;
        replacementData["icon_" + i] = icon;
        replacementData["description_" + i + "_long_toggle"] = false;
        replacementData["description_" + i + "_toggle"] = true;
        // Header and description are formatted with the base amount when it is positive, otherwise
        // with the premium amount. For example, baseCurrencyAmount 0 and premiumCurrencyAmount 50
        // format both strings with 50.
        if (baseCurrencyAmount > 0) {
            replacementData["header_" + i] = Util.GetLocalizedString(headingEntry, baseCurrencyAmount.ToString("N0", GameData.instance.nfi));
            replacementData["description_" + i] = Util.GetLocalizedString(descriptionEntry, baseCurrencyAmount.ToString("N0", GameData.instance.nfi));
        } else {
            replacementData["header_" + i] = Util.GetLocalizedString(headingEntry, premiumCurrencyAmount.ToString("N0", GameData.instance.nfi));
            replacementData["description_" + i] = Util.GetLocalizedString(descriptionEntry, premiumCurrencyAmount.ToString("N0", GameData.instance.nfi));
        }
        // The entry itself is attached as custom data because PurchaseClickCallback is static and
        // recovers the offer from the clicked element.
        replacementData["button_" + i] = new MUIButton.ButtonReplacementData(PurchaseClickCallback, this);
        replacementData["cost_" + i + "_toggle"] = false;
        replacementData["buy_" + i + "_toggle"] = true;
        replacementData["buy_" + i] = priceEntry;
        replacementData["base_" + i + "_toggle"] = false;
        replacementData["premium_" + i + "_toggle"] = false;
        replacementData["deal_" + i + "_toggle"] = false;
        Util.DoReplacements(t, replacementData);
    }

    /// <summary>
    /// Unsuffixed-key version of Refresh(Transform, int), for a cell that holds a single offer.
    /// </summary>
    public override void Refresh(Transform t) {
        if (t == null) {
            return;
        }

        var replacementData = new Dictionary<string, object>();
        replacementData["single_toggle"] = true;
        replacementData["icon"] = icon;
        replacementData["description_long_toggle"] = false;
        replacementData["description_toggle"] = true;
        if (baseCurrencyAmount > 0) {
            replacementData["header"] = Util.GetLocalizedString(headingEntry, baseCurrencyAmount.ToString("N0", GameData.instance.nfi));
            replacementData["description"] = Util.GetLocalizedString(descriptionEntry, baseCurrencyAmount.ToString("N0", GameData.instance.nfi));
        } else {
            replacementData["header"] = Util.GetLocalizedString(headingEntry, premiumCurrencyAmount.ToString("N0", GameData.instance.nfi));
            replacementData["description"] = Util.GetLocalizedString(descriptionEntry, premiumCurrencyAmount.ToString("N0", GameData.instance.nfi));
        }
        replacementData["button"] = new MUIButton.ButtonReplacementData(PurchaseClickCallback, this);
        replacementData["cost_toggle"] = false;
        replacementData["buy_toggle"] = true;
        replacementData["buy"] = priceEntry;
        replacementData["base_toggle"] = false;
        replacementData["premium_toggle"] = false;
        replacementData["deal_toggle"] = false;
        Util.DoReplacements(t, replacementData);
    }

    /// <summary>
    /// Casts the element's custom data back to an offer (null if it is another type) and passes it
    /// to PurchaseManager.Purchase. It then refreshes the store screen if open, otherwise the
    /// background if that is open.
    /// </summary>
    public static void PurchaseClickCallback(MUIElement element) {
        var purchasableData = element.customData as RealCurrencyPurchaseEntry;
        PurchaseManager.Purchase(purchasableData);
        if (GUIStoreScreen.instance.gameObject.activeSelf) {
            GUIStoreScreen.instance.Refresh();
        } else if (GUIBackground.instance.gameObject.activeSelf) {
            GUIBackground.instance.Refresh();
        }
    }

    /// <summary>
    /// Fills the reward popup with the unformatted heading, the icon and the description.
    /// </summary>
    public void RewardReplace() {
        var replacementData = new Dictionary<string, object>();
        replacementData["name"] = headingEntry;
        replacementData["icon"] = icon;
        replacementData["text"] = descriptionEntry;
        Util.DoReplacements(GUIHintManager.instance.transform, replacementData);
    }
}

[Serializable]
public class RealCurrencyPurchaseData {
    public RealCurrencyPurchaseEntry[] entries;
}
