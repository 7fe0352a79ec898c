/*
 * Holds the shared dialog and status texts (OK, Retry and Cancel buttons, in-app purchase, review
 * request, network error, Twitter, exit and external-link prompts) as ManagedEntryRef fields, each
 * of which stores only an int id that is meant to point at a LocalizedStringEntry. The one shared
 * copy comes from JsonManager.GetJsonData through the lazy instance property, so the ids in use
 * are those in the loaded data. To show text, a caller looks the id up to get its
 * LocalizedStringEntry and calls GetLocalizedString, which falls back to English.
 * ManagedEntryRef.ToString gives only the entry's displayName, not a translation.
 */
using UnityEngine;

[System.Serializable]
public class CommonLocalizedStrings {
	/// <summary>
	/// Sets nothing, so on an object built with new every ManagedEntryRef field stays null, and
	/// reading .id or converting such a field to int throws NullReferenceException.
	/// </summary>
	public CommonLocalizedStrings() {
		
	}	
	
	/// <summary>
	/// Common strings, pre-localized so they can be pulled up the same no matter what scene, and all in one place
	/// </summary>
	
	[DefaultLocalizedString("OK"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef OK;
	
	[DefaultLocalizedString("Retry"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef Retry;
	
	[DefaultLocalizedString("Cancel"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef Cancel;
	
	//iap strings
	[DefaultLocalizedString("Getting item info"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef StatusGettingInfoText;
	
	[DefaultLocalizedString("Purchasing item"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef StatusPurchasingItemText;
	
	[DefaultLocalizedString("In App Purchases Not Available"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitlePleaseEnableBilling;
	
	[DefaultLocalizedString("Please make sure you have access to the Market to fully enjoy this app."), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessagePleaseEnableBilling;
	
	[DefaultLocalizedString("Item Purchased"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleSuccessfulPurchase;
	
	[DefaultLocalizedString("You have successfully purchased"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageSuccessfulPurchase;
	
	[DefaultLocalizedString("PURCHASE CANCELED"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitlePurchaseCancelled;
	
	[DefaultLocalizedString("Your purchase has been canceled."), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessagePurchaseCancelled;
	
	[DefaultLocalizedString("FAILED TO CONNECT"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleConnectionFailed;
	
	/// <summary>
	/// Each \n\n in the default text puts a blank line between the apology and the RETRY prompt.
	/// </summary>
	[DefaultLocalizedString("We're sorry, but we are having trouble connecting to store.\n\nClick RETRY to try your purchase again."), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageConnectionFailed;
	
	[DefaultLocalizedString("FAILED TO PURCHASE"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleFailedToPurchase;
	
	/// <summary>
	/// Has the same default text as MessageConnectionFailed, but it is a separate field, so it can
	/// point at a different entry and be translated differently.
	/// </summary>
	[DefaultLocalizedString("We're sorry, but we are having trouble connecting to store.\n\nClick RETRY to try your purchase again."), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageFailedToPurchase;

	
	
	//review request
	[DefaultLocalizedString("Do you like this game?"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleAskForReview;
	
	[DefaultLocalizedString("Please review the game if you do!"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageAskForReview;
	
	
	//errors when downloading bundles
	[DefaultLocalizedString("Network Error"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleNetworkError;
	
	[DefaultLocalizedString("We are having difficulty connecting to the Internet.\n\nPlease check your network connection and try again."), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageNetworkError;
	
	
	//twitter stuff
	[DefaultLocalizedString("TWITTER LOG IN"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleTwitterLogin;
	
	[DefaultLocalizedString("You must first log into Twitter!"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageTwitterLogin;
	
	[DefaultLocalizedString("TWEET SUCCESSFUL"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleTwitterPostSuccessful;
	
	[DefaultLocalizedString("Your Tweet has been sent!"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageTwitterPostSuccessful;
	
	[DefaultLocalizedString("UNABLE TO TWEET"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleTwitterError;
	
	[DefaultLocalizedString("We were unable to send your Tweet due to an error:"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageTwitterError;
	
	
	[DefaultLocalizedString("Exit the game?"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef TitleExitGame;
	
	[DefaultLocalizedString("Any unsaved progress will be lost."), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef MessageExitGame;
	
	
	[DefaultLocalizedString("External Webpage"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef OpenUrlWarningTitle;
	
	[DefaultLocalizedString("Warning: You are opening an external webpage. The content on external webpages is out of our control.\n\nWould you like to continue?"), RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef OpenUrlWarningMessage;
	
	
	
	
	//a single instance of this class for quick get
	static CommonLocalizedStrings _instance = null;
	/// <summary>
	/// The data is loaded on the first read and kept in _instance, and later reads return the same
	/// object. If GetJsonData gives null, null is stored and the next read tries the load again.
	/// </summary>
	public static CommonLocalizedStrings instance {
		get {
			if(_instance == null) {
				// The cast throws InvalidCastException if GetJsonData returns an object of another
				// type. A null result passes the cast unchanged.
				_instance = (CommonLocalizedStrings) JsonManager.GetJsonData(typeof(CommonLocalizedStrings));
			}
			return _instance;
		}
	}
}
