/*
 * Runs one real-money purchase at a time through either the Google or the Amazon billing plugin;
 * MasterObject.build.amazonIAP chooses which. Start subscribes to that plugin's callbacks and asks
 * it whether billing works. The answers set the static checked/succeeded flags that PurchaseItem
 * and Update read. A purchase stores the entry in item, sets state and shows a status dialog that
 * Update animates. An optional receipt check (a JSON POST coroutine) then leads to
 * PurchaseSuccessful or PurchaseFailed. Success grants currency and items from item and saves. The
 * result dialogs' callbacks return state to Idle and raise the static events.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    /// <summary>
    /// Seconds between steps of the status dialog's dot animation; PurchaseItem also uses it as the
    /// first countdown when a purchase starts.
    /// </summary>
    private const float statusUpdateTime = 0.8f;

    protected static bool debug = true;
    /// <summary>
    /// purchaseDone fires from BackToIdleCallback whenever a result dialog sends the manager back
    /// to Idle. purchaseFailed and purchaseCanceled fire after it from their own callbacks.
    /// purchaseSuceeded is raised by PurchaseSuccessful right after its dialog opens, before the
    /// player dismisses it.
    /// </summary>
    public static event System.Action purchaseDone;
    public static event System.Action purchaseSuceeded;
    public static event System.Action purchaseFailed;
    public static event System.Action purchaseCanceled;
    /// <summary>
    /// Handle of the dialog this manager currently owns, or -1 for none; CloseDialog relies on -1
    /// to skip closing.
    /// </summary>
    private int activeDialogId = -1;

    /// <summary>
    /// Fraction added on top of both currency amounts at grant time: with 0.25, a 100-coin entry
    /// grants 125.
    /// </summary>
    internal float currencyBonus;
    internal PurchaseState state;
    /// <summary>
    /// Entry being bought. PurchaseSuccessful, RestorePurchase and the retry callback all read it
    /// rather than the product ID the plugin reports, so it must be set before any success callback
    /// arrives.
    /// </summary>
    internal RealCurrencyPurchaseEntry item;
    /// <summary>
    /// Cycles 0..3 and sets how many ". " pieces follow the status text.
    /// </summary>
    private int statusUpdateStep;
    private float timer;
    internal bool restoreMode;
    /// <summary>
    /// When true, PurchaseItem skips the editor shortcut and billing and shows the hackDetect
    /// dialog instead.
    /// </summary>
    internal bool fakeHackCheck = false;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef hackDetectTitleText = null;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef hackDetectText = null;

    internal static PurchaseManager instance { get { return Singleton<PurchaseManager>.instance; } }

    protected virtual IEnumerator Start()
    {
        state = PurchaseState.Idle;

        // Wait until the master object is initialized before registering the billing callbacks.
        while (!MasterObject.initialized)
            yield return 0;

        // Google path: hook the purchase, consume and billing-support callbacks, then init with
        // the build's public key. Support is confirmed later in two steps,
        // PlayBillingSupportedEvent and then the inventory query result.
        if (!MasterObject.build.amazonIAP)
        {
            GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessfulAndroid;
            GoogleIABManager.purchaseFailedEvent += PurchaseFailedAndroid;
            GoogleIABManager.billingSupportedEvent += PlayBillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += PlayBillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += PlayQueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += PlayQueryInventoryFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEventAndroid;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEventAndroid;

            GoogleIAB.init(MasterObject.build.AndroidPublicKey);
        }
        else
        {
            // Amazon path: an item-data request for the configured products doubles as the
            // billing-support check, and its finished/failed handlers set the flags. Amazon
            // purchase failures go straight to PurchaseFailed.
            AmazonIAPManager.itemDataRequestFailedEvent += AmazonItemDataRequestFailedEvent;
            AmazonIAPManager.itemDataRequestFinishedEvent += AmazonItemDataRequestFinishedEvent;
            AmazonIAPManager.purchaseFailedEvent += PurchaseFailed;
            AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulAmazon;

            // Get Item Info
            List<string> productIds = new List<string>();
            foreach (ManagedEntry e in JsonManager.ManagedEntriesDictionary[typeof(RealCurrencyPurchaseEntry)].Values)
            {
                RealCurrencyPurchaseEntry rcpe = (RealCurrencyPurchaseEntry) e;
                // Entries without a product identifier are never sent to the store.
                if (!string.IsNullOrEmpty(rcpe.ProductIdentifier))
                    productIds.Add(rcpe.ProductIdentifier);
            }
            AmazonIAP.initiateItemDataRequest(productIds.ToArray());
        }
    }

    /// <summary>
    /// checkedBillingSupport means a support check has answered, and succeededBillingSupport
    /// whether billing is usable. reportedBillingFailure makes Update show the enable-billing
    /// dialog at most once per run, since these are static.
    /// </summary>
    public static bool succeededBillingSupport = false;
    public static bool checkedBillingSupport = false;
    public static bool reportedBillingFailure = false;

    /// <summary>
    /// Used only so Update logs each state change once.
    /// </summary>
    private PurchaseState lastState = PurchaseState.Idle;

    public void Update()
    {
        if (lastState != state)
        {
            GeneratedPlugin.DebugLog("Purchase Transition: " + lastState + " => " + state);
            lastState = state;
        }

        // While a request is pending, every 0.8 s the status message gains dots: steps go 1, 2, 3,
        // 0, 1…, giving ". ", ". . ", ". . . ", then no dots.
        if (state == PurchaseState.GettingProductInfo || state == PurchaseState.PurchasingItem)
        {
            timer -= Time.deltaTime;
            if (timer <= 0.0f)
            {
                statusUpdateStep++;
                if (statusUpdateStep > 3)
                    statusUpdateStep = 0;

                string stat = string.Empty;
                for (int i = 0; i < statusUpdateStep; i++)
                    stat += ". ";

                if (state == PurchaseState.PurchasingItem)
                    DialogManager.instance.UpdateDialogData(activeDialogId, "message", (Util.GetLocalizedString(CommonLocalizedStrings.instance.StatusPurchasingItemText) + stat));
                else
                    DialogManager.instance.UpdateDialogData(activeDialogId, "message", (Util.GetLocalizedString(CommonLocalizedStrings.instance.StatusGettingInfoText) + stat));

                timer = statusUpdateTime;
            }
        }

        // Runs on the first frame after a support check reports billing unavailable.
        if (checkedBillingSupport && !succeededBillingSupport && !reportedBillingFailure)
        {
            DialogManager.instance.DoOneButtonDialog(
                Util.GetLocalizedString(CommonLocalizedStrings.instance.MessagePleaseEnableBilling),
                Util.GetLocalizedString(CommonLocalizedStrings.instance.TitlePleaseEnableBilling),
                null
            );
            reportedBillingFailure = true;
        }
    }

    private void CloseDialog()
    {
        if (activeDialogId != -1)
        {
            DialogManager.instance.CloseDialog(activeDialogId);
            activeDialogId = -1;
        }
    }

    /// <summary>
    /// Picks the receipt verifier URL: the prod URL for final builds, the dev URL otherwise. It
    /// returns null when that entry is null or empty, and both success handlers then skip
    /// verification.
    /// </summary>
    private string verifyReceiptServer {
        get {
            if (GeneratedBuildData.instance.type == BuildMode.final) {
                if (string.IsNullOrEmpty(MasterObject.build.receiptVerifierProd))
                    return null;
                return MasterObject.build.receiptVerifierProd;
            } else {
                if (string.IsNullOrEmpty(MasterObject.build.receiptVerifierDev))
                    return null;
                return MasterObject.build.receiptVerifierDev;
            }
        }
    }

    /// <summary>
    /// Static entry points; they do nothing while no instance exists.
    /// </summary>
    public static void Purchase(int id)
    {
        if (instance != null) {
            instance.PurchaseItem(id);
        }
    }

    public static void Purchase(RealCurrencyPurchaseEntry entry)
    {
        if (instance != null) {
            instance.PurchaseItem(entry);
        }
    }

    /// <summary>
    /// Linear search of RealCurrencyPurchaseData for the first entry with a matching id; an unknown
    /// id only logs a warning.
    /// </summary>
    private void PurchaseItem(int id)
    {
        RealCurrencyPurchaseData data = (RealCurrencyPurchaseData)JsonManager.GetJsonData(typeof(RealCurrencyPurchaseData));
        if (data == null)
        {
            GeneratedPlugin.DebugLogError("unable to get RealCurrencyPurchaseData");
            return;
        }

        for (int i = 0; i < data.entries.Length; ++i)
        {
            if (data.entries[i].id == id)
            {
                PurchaseItem(data.entries[i]);
                return;
            }
        }

        GeneratedPlugin.DebugLogWarning("Failed to find item to purchase with id " + id);
    }

    protected virtual void PurchaseItem(RealCurrencyPurchaseEntry entry)
    {
        if (entry == null)
        {
            GeneratedPlugin.DebugLogError("PurchaseManager: Attempt to purchase item with null entry.");
            return;
        }

        item = entry;

        // In the editor, unless fakeHackCheck is set, billing is skipped and the item is granted
        // at once. This happens before the busy check below.
        if (Application.isEditor && ! fakeHackCheck)
        {
            state = PurchaseState.PurchasingItem;
            PurchaseSuccessful(item.ProductIdentifier);
            return;
        }

        if (debug) GeneratedPlugin.DebugLog("PurchaseItem(): " + item.ProductIdentifier);
        // Only Idle or Failure may start a purchase. Allowing Failure is what lets
        // RetryPurchaseCallback re-enter here while a failure dialog is up.
        if (state != PurchaseState.Idle && state != PurchaseState.Failure)
        {
            GeneratedPlugin.DebugLogWarning("Unable to purchase item with Product Identifier: " + item.ProductIdentifier + " since we are already trying to purchase an item!");
            return;
        }

        bool fakeHack = fakeHackCheck;

        // Three outcomes: billing confirmed starts the store request; fakeHackCheck shows the
        // hackDetect dialog; anything else (not yet checked or unsupported) shows the
        // enable-billing dialog. The last two leave state unchanged.
        if (succeededBillingSupport && !fakeHack)
        {
            timer = statusUpdateTime;
            statusUpdateStep = 0;
            string statusText = string.Empty;
            state = PurchaseState.PurchasingItem;
            if (MasterObject.build.amazonIAP)
                AmazonIAP.initiatePurchaseRequest(item.ProductIdentifier);
            else
            {
                GoogleIAB.purchaseProduct(item.ProductIdentifier, DeveloperPayload(item.ProductIdentifier));
            }
            statusText = Util.GetLocalizedString(CommonLocalizedStrings.instance.StatusPurchasingItemText);
            // The status dialog's id is kept so Update can refresh its message and CloseDialog can
            // close it on the result.
            activeDialogId = DialogManager.instance.DoStatusDialog(statusText);
        }
        else if(fakeHack)
        {
            activeDialogId = DialogManager.instance.DoOneButtonDialog(
                Util.GetLocalizedString(hackDetectText),
                Util.GetLocalizedString(hackDetectTitleText),
                null);
			}
			else
			{
				activeDialogId = DialogManager.instance.DoOneButtonDialog(
					Util.GetLocalizedString(CommonLocalizedStrings.instance.MessagePleaseEnableBilling),
					Util.GetLocalizedString(CommonLocalizedStrings.instance.TitlePleaseEnableBilling),
					null);
		}
	}

    public static bool CanPurchase()
    {
        return true;
    }

    /// <summary>
    /// For product "coins_small" this returns "devPaycoins_small".
    /// </summary>
    public string DeveloperPayload( string productId )
    {
        return "devPay" + productId;
    }

    /// <summary>
    /// With a verifier URL the sku and token are checked on the server first; otherwise the item is
    /// granted at once. This path has no consume step.
    /// </summary>
    protected virtual void purchaseSuccessfulAmazon(AmazonReceipt receipt)
    {
        GeneratedPlugin.DebugLog("purchaseSuccessfulEvent: " + receipt);
        if (verifyReceiptServer != null)
            StartCoroutine(VerifyPurchaseAmazon(verifyReceiptServer, receipt.sku, receipt.token));
        else
            PurchaseSuccessful(receipt.sku);
    }

    IEnumerator VerifyPurchaseAmazon(string url, string sku, string purchaseToken) {

        // prepare json post
        Hashtable json = new Hashtable();
        json["purchaseToken"] = purchaseToken;
        json["sku"] = sku;
        ASCIIEncoding encoding = new ASCIIEncoding();
        byte[] postData = encoding.GetBytes(MiniJSON.jsonEncode(json));
        Hashtable headers = new Hashtable();
        headers.Add("Content-Type", "application/json");

        WWW request = new WWW(url, postData, headers);
        yield return request;

        // status stays 200 unless request.error is set and a STATUS response header contains "403"
        // or "500". Any other error, or a missing STATUS header, therefore counts as 200.
        int status = 200;
        if (request.error != null && request.responseHeaders.ContainsKey("STATUS")) {
            if (request.responseHeaders["STATUS"].Contains("403"))
                status = 403;
            else if (request.responseHeaders["STATUS"].Contains("500"))
                status = 500;
        }

        // Only 403 refuses the purchase; 200, 500 and any other value all grant it.
        switch(status)
        {
            case 200:// 200 OK, complete
                PurchaseSuccessful(sku);
                if (debug) GeneratedPlugin.DebugLog("Server 200 purchased product: " + sku);
                break;
            case 403:// 403 Rejected
                PurchaseFailed("Server Rejected Receipt");
                if(debug) GeneratedPlugin.DebugLog("Server 403 failed: " + sku);
                break;
            case 500:// 500 Error, our server is down
                PurchaseSuccessful(sku);
                if(debug) GeneratedPlugin.DebugLog("Server 500 Server Down: " + sku);
                break;
            default:
                PurchaseSuccessful(sku);
                if(debug) GeneratedPlugin.DebugLog("Default purchased product: " + sku);
                break;
        }
    }

    /// <summary>
    /// Google success is two-staged: the server check (if configured), then consumeProduct. The
    /// item is granted only in consumePurchaseSucceededEventAndroid.
    /// </summary>
    protected virtual void PurchaseSuccessfulAndroid(GooglePurchase purchase)
    {
        //1. Call service validator on the receipt server
        if(verifyReceiptServer != null)
            StartCoroutine(VerifyPurchaseAndroid(verifyReceiptServer, purchase.productId, purchase.orderId));
        else
            GoogleIAB.consumeProduct(purchase.productId);
    }

    private void consumePurchaseSucceededEventAndroid(GooglePurchase purchase)
    {
        if (debug) GeneratedPlugin.DebugLog("Google Consumption Succeeded " + purchase.productId);
        // On the Google path, granting happens here, after consumption succeeds.
        PurchaseSuccessful(purchase.productId);
    }

    /// <summary>
    /// Consume Purchase Failed, this implies the purchase is still in a pending state but not owned any longer.
    /// Treated as a failed purchase.
    /// </summary>
    /// <param name="error">Error.</param>
    private void consumePurchaseFailedEventAndroid(string error)
    {
        if (debug) GeneratedPlugin.DebugLog("Google Consumption FAILED " + error);
        PurchaseFailed(error);
    }

    /// <summary>
    /// Same request and status rules as VerifyPurchaseAmazon, but it posts orderId and productId
    /// and moves on to consumption instead of granting directly.
    /// </summary>
    IEnumerator VerifyPurchaseAndroid(string url, string productId, string orderId)
    {
        // prepare json post
        Hashtable json = new Hashtable();
        json["orderId"] = orderId;
        json["productId"] = productId;
        ASCIIEncoding encoding = new ASCIIEncoding();
        byte[] postData = encoding.GetBytes(MiniJSON.jsonEncode(json));
        Hashtable headers = new Hashtable();
        headers.Add("Content-Type", "application/json");

        WWW request = new WWW(url, postData, headers);
        yield return request;

        int status = 200;
        if (request.error != null && request.responseHeaders.ContainsKey("STATUS"))
        {
            if (request.responseHeaders["STATUS"].Contains("403"))
                status = 403;
            else if (request.responseHeaders["STATUS"].Contains("500"))
                status = 500;
        }

        switch (status)
        {
            case 200://200 OK, complete
                //2. Call consume for the product
                GoogleIAB.consumeProduct(productId);
                if (debug) GeneratedPlugin.DebugLog("Server 200 purchased product: " + productId);
                break;
            case 403://403 Rejected
                //Not Verified stop. There is trouble with the purchase
                PurchaseFailed("Server Rejected Receipt");
                if (debug) GeneratedPlugin.DebugLog("Server 403 failed: " + productId);
                break;
            case 500://500 Error, our server is down
                GoogleIAB.consumeProduct(productId);
                if (debug) GeneratedPlugin.DebugLog("Server 500 Server Down: " + productId);
                break;
            default:
                GoogleIAB.consumeProduct(productId);
                if (debug) GeneratedPlugin.DebugLog("Default purchased product: " + productId);
                break;
        }
    }

    /// <summary>
    /// The reward comes from item; productIdentifier is only logged.
    /// </summary>
    protected void PurchaseSuccessful(string productIdentifier)
    {
        if (debug) GeneratedPlugin.DebugLog("purchased product: " + productIdentifier);

        // Closes the status dialog before the success dialog opens, so activeDialogId is -1
        // afterwards and the success dialog is not tracked.
        CloseDialog();

        AnalyticsManager.IncrementKey("IAP");

        state = PurchaseState.Success;

        // Mathf.RoundToInt rounds the bonus part: base 100 with currencyBonus 0.15 gives 100 + 15
        // = 115; with no bonus the amount is unchanged.
        int baseBonus = item.baseCurrencyAmount + Mathf.RoundToInt(item.baseCurrencyAmount * currencyBonus);
        int premiumBonus = item.premiumCurrencyAmount + Mathf.RoundToInt(item.premiumCurrencyAmount * currencyBonus);
 
        // Items and currency are added only when both singletons exist; analytics, save and the
        // dialog below run either way.
        if (InventoryManager.instance != null && GameData.instance != null)
        {
            if(item.items != null)
                InventoryManager.instance.AttemptPurchase(0, 0, item.items);
            GameData.instance.baseCurrency += baseBonus;
            GameData.instance.premiumCurrency += premiumBonus;
        }

        // The label shows the amounts before the bonus: displayName "Pack", 100 base, no premium,
        // bonus 0.15 gives "Pack (C100 +15%)".
        string itemText = item.displayName;
        if (item.baseCurrencyAmount > 0) {
            itemText += " (C" + item.baseCurrencyAmount;
            if (currencyBonus > 0.0f) itemText += " +" + (currencyBonus * 100.0f).ToString ("N0") + "%";
            itemText += ")";
        }

        if (item.premiumCurrencyAmount > 0) {
            itemText += " (G" + item.premiumCurrencyAmount;
            if (currencyBonus > 0.0f) itemText += " +" + (currencyBonus * 100.0f).ToString ("N0") + "%";
            itemText += ")";
        }

        AnalyticsManager.SessionStart();
        AnalyticsManager.GlobalEvent("IAP.Successful", itemText);
        AnalyticsManager.SessionEvent("IAP.Successful", itemText);
        AnalyticsManager.ReportSession();

        // One log call for each currency type with a positive amount, passing the amount without
        // the bonus.
        if(item.baseCurrencyAmount > 0)
            EVTALIALogin.LogPurchase(item.displayName, item.id, item.baseCurrencyAmount, true);
        if(item.premiumCurrencyAmount > 0)
            EVTALIALogin.LogPurchase(item.displayName, item.id, item.premiumCurrencyAmount, true);

        // Saves before the dialog opens, so the grant persists even if the player never dismisses
        // it.
        SaveDataInterface.Save();

        // State stays Success until this dialog's button runs BackToIdleCallback, and PurchaseItem
        // refuses new purchases until then.
        DialogManager.instance.DoOneButtonDialog(
            Util.GetLocalizedString(CommonLocalizedStrings.instance.MessageSuccessfulPurchase) +
            " " + Util.GetLocalizedString(item.headingEntry) + "!", Util.GetLocalizedString(CommonLocalizedStrings.instance.TitleSuccessfulPurchase), BackToIdleCallback);

        if (purchaseSuceeded != null)
            purchaseSuceeded();
    }

    /// <summary>
    /// Grants item's plain amounts with no bonus, analytics or dialog, and leaves state untouched;
    /// item must already point at the entry to restore.
    /// </summary>
    internal void RestorePurchase(string productIdentifier) {
        if (debug) GeneratedPlugin.DebugLog("purchased product: " + productIdentifier);
        GeneratedPlugin.DebugLog("1");
        if (InventoryManager.instance != null && GameData.instance != null)
        {
            GeneratedPlugin.DebugLog("InventoryManager.instance != null");
            if (item.items != null) {
                GeneratedPlugin.DebugLog("1a");
                InventoryManager.instance.AttemptPurchase(0, 0, item.items);
                GeneratedPlugin.DebugLog("1b");
            }
            GameData.instance.baseCurrency += item.baseCurrencyAmount;
            GameData.instance.premiumCurrency += item.premiumCurrencyAmount;
        }
        GeneratedPlugin.DebugLog("2");
        SaveDataInterface.Save();
        GeneratedPlugin.DebugLog("3");
    }

    public void RestorePurchases() {
    }

    /// <summary>
    /// Dialog button handler: returns to Idle (raising purchaseDone) and then raises
    /// purchaseCanceled.
    /// </summary>
    private void CanceledCallback(MUIElement element)
    {
        BackToIdleCallback(element);

        if (purchaseCanceled != null)
            purchaseCanceled();
    }

    /// <summary>
    /// Every result dialog ends here, which re-enables PurchaseItem.
    /// </summary>
    private void BackToIdleCallback(MUIElement element)
    {
        state = PurchaseState.Idle;

        if (purchaseDone != null)
            purchaseDone();
    }

    private void FailedCallback(MUIElement element)
    {
        BackToIdleCallback(element);

        if(purchaseFailed != null)
            purchaseFailed();
    }

    /// <summary>
    /// Forgets the failure dialog's handle and buys the same item again; state is still Failure,
    /// which the busy check allows.
    /// </summary>
    private void RetryPurchaseCallback(MUIElement element)
    {
        activeDialogId = -1;
        PurchaseItem(item);
    }

    private void PurchaseFailedAndroid(string error)
    {
        PurchaseFailed(error);
    }

    protected void PurchaseFailed(string error)
    {
        if (debug) GeneratedPlugin.DebugLog("purchase failed with error: " + error);

        // Failure reports only count while a purchase is in progress; at any other time they are
        // only logged.
        if (state == PurchaseState.PurchasingItem)
        {
            state = PurchaseState.Failure;

            if (!MasterObject.build.amazonIAP)
            {
                // Google builds get a Retry/Cancel dialog.
                int id = DialogManager.instance.DoTwoButtonDialog(
                    Util.GetLocalizedString(CommonLocalizedStrings.instance.MessageFailedToPurchase),
                        Util.GetLocalizedString(CommonLocalizedStrings.instance.TitleFailedToPurchase),
                        RetryPurchaseCallback,
                        Util.GetLocalizedString(CommonLocalizedStrings.instance.Retry),
                        FailedCallback,
                        Util.GetLocalizedString(CommonLocalizedStrings.instance.Cancel)
                    );
                // The new dialog opens first, then CloseDialog closes the status dialog still held
                // in activeDialogId, then the new id is stored. Swapping the steps would close the
                // new dialog or lose the status dialog's handle.
                CloseDialog(); activeDialogId = id;
            }
            else
			{
                // Amazon builds get no failure dialog. state stays Failure, so no callback raises
                // purchaseDone or purchaseFailed, but a new purchase is still allowed.
                CloseDialog(); activeDialogId = -1;
            }

            AnalyticsManager.GlobalEvent("IAP.FailedToPurchaseItem", error);
        }
    }

    /// <summary>
    /// Same pattern as PurchaseFailed: acts only while PurchasingItem, and its dialog's handler
    /// raises purchaseDone and purchaseCanceled.
    /// </summary>
    private void PurchaseCanceled(string error)
    {
        if (debug) GeneratedPlugin.DebugLog("purchase canceled with error: " + error);

        if (state == PurchaseState.PurchasingItem)
        {
            state = PurchaseState.Canceled;

            AnalyticsManager.GlobalEvent("IAP.Canceled", error);

            int id = DialogManager.instance.DoOneButtonDialog(
                Util.GetLocalizedString(CommonLocalizedStrings.instance.MessagePurchaseCancelled),
                    Util.GetLocalizedString(CommonLocalizedStrings.instance.TitlePurchaseCancelled),
                    CanceledCallback
                );
            CloseDialog(); activeDialogId = id;
        }
    }

    private void restoreTransactionsFailed(string error)
    {
        GeneratedPlugin.DebugLog("restoreTransactionsFailed: " + error);
    }

    private void restoreTransactionsFinished()
    {
        GeneratedPlugin.DebugLog("restoreTransactionsFinished");
    }
    /// <summary>
    /// Support alone sets no flags; the flags are set only when this inventory query answers.
    /// </summary>
    public void PlayBillingSupportedEvent()
    {
        // query for purchased items
        List<string> itemIds = new List<string>();
        foreach (ManagedEntry e in JsonManager.ManagedEntriesDictionary[typeof(RealCurrencyPurchaseEntry)].Values)
        {
            RealCurrencyPurchaseEntry rcpe = (RealCurrencyPurchaseEntry) e;
            if (!string.IsNullOrEmpty(rcpe.ProductIdentifier))
                itemIds.Add(rcpe.ProductIdentifier);
        }

        GoogleIAB.queryInventory(itemIds.ToArray());
    }

    public void PlayBillingNotSupportedEvent(string message)
    {
        GeneratedPlugin.DebugLog("billing not supported " + message);
        checkedBillingSupport = true;
        succeededBillingSupport = false;
    }

    /// <summary>
    /// The returned purchases and sku details are not used; any successful answer counts as billing
    /// support.
    /// </summary>
    private void PlayQueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        checkedBillingSupport = true;
        succeededBillingSupport = true;
    }
	
    private void PlayQueryInventoryFailedEvent(string error)
    {
        GeneratedPlugin.DebugLogError("queryInventoryFailedEvent: " + error);
        checkedBillingSupport = true;
        succeededBillingSupport = false;
    }

    #region ams functions
    /// <summary>
    /// Both availability lists are ignored; any finished response counts as support.
    /// </summary>
    private void AmazonItemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
    {
        checkedBillingSupport = true;
        succeededBillingSupport = true;
    }

    private void AmazonItemDataRequestFailedEvent()
    {
        checkedBillingSupport = true;
        succeededBillingSupport = false;
    }
	#endregion
}
