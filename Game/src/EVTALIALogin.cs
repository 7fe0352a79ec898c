/*
 * Drives sign-in through LoginManager and, once signed in, loads shared tuning data from
 * PlayerIO's BigDB. AutoLogin, the Register methods and the Retry helpers each subscribe
 * LoginSuccess and LoginFailed to LoginManager's events, and both handlers unsubscribe before
 * anything else, so every new attempt must subscribe again. LoginSuccess loads or saves local save
 * data for non-anonymous accounts, then fetches the GameSettings, sales and events records when
 * settings are not cached yet, and reports through successCallback. LoginFailed picks a dialog, a
 * retry path or a false callback from the login type, the error code, whether it was a new
 * registration and whether a callback is waiting. Static fields expose the client, settings and
 * player record to other classes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;


public class EVTALIALogin : MonoBehaviour 
{
	public const int PLAYERIO_CONNECTION_TIMEOUT_TIME = 10;

	/// <summary>
	/// PlayerIO client whose BigDB serves the tuning-data load, purchase logs and
	/// MyPlayerObjectManager; LogPurchase does nothing while it is null.
	/// </summary>
	internal static Client MyClient;
    internal static System.Object MySecureProfileData;
    /// <summary>
    /// Cached tuning settings; while null, LoginSuccess fetches them, and once GameSettingsSuccess
    /// sets them, later logins report success without another fetch.
    /// </summary>
    internal static GameSettingsServerData MyGameSettings;
    internal static bool IsAnonymousUser;
    /// <summary>
    /// The player's BigDB record, replaced by MyPlayerObjectManager on each successful load and
    /// saved from there.
    /// </summary>
    public static DatabaseObject MyPlayerObject;
    /// <summary>
    /// Cleared when AutoLogin or a Register method starts and set only in LoginSuccess; the Retry
    /// helpers leave it unchanged.
    /// </summary>
    public static bool loggedIn;

	public string receivedShareCode;


    /// <summary>
    /// Each reference must resolve to a LocalizedStringEntry and is turned into text by
    /// Util.GetLocalizedString when a dialog is built.
    /// </summary>
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef loginFailedTextID = (ManagedEntryRef)4000012;
    [RequireType(typeof(LocalizedStringEntry))]
    internal ManagedEntryRef facebookLoginFailedTextID = (ManagedEntryRef)4000012;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef loginErrorTextID = (ManagedEntryRef)4000015;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef loggingInTextID = (ManagedEntryRef)4000011;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef facebookAlreadyUsedTextID = (ManagedEntryRef)4000013;
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef retryWithoutFacebookTextID = (ManagedEntryRef)4000016;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef errorTextID = (ManagedEntryRef)216966421;

	internal string anonymousAccountName = "anonymous";
    internal string anonymousAccountPassword = "anonymous";

	public static EVTALIALogin instance
	{
		get { return Singleton<EVTALIALogin>.instance; }
	}

    public string displayName = string.Empty;

	/// <summary>
	/// Result hook from AutoLogin: true once settings are ready, false on a settings fetch failure
	/// or most login failures. The Register methods leave it as it was, and when it is null
	/// LoginFailed falls back to dialogs or retries in several branches.
	/// </summary>
	internal System.Action<bool> successCallback;

    /// <summary>
    /// Set true by a Facebook login or a successful AddFacebook, and false by a login of any other
    /// type.
    /// </summary>
    public static bool facebookConnected;
    /// <summary>
    /// Reset at the start of LoginFailed and set only when a BadCredentials failure outside
    /// registration is reported to a waiting callback.
    /// </summary>
    internal bool duplicateFBAccount;

    internal static string MyUserId = string.Empty;
    internal static string MyUserName = string.Empty;
    /// <summary>
    /// Total tries, the first included, that MyPlayerObjectManager allows for a load or a non-stale
    /// save error; with 3, a load that keeps failing runs StartLoad three times before LoadFailed
    /// is raised.
    /// </summary>
    internal static int NetworkRetryAttempts = 3;

	/// <summary>
	/// Starts a login with the type LoginManager remembers: Simple and Facebook have their own
	/// paths, and any other value falls to an anonymous login.
	/// </summary>
	public void AutoLogin(System.Action<bool> completeCallback, bool showDialog)
	{
        loggedIn = false;
        successCallback = completeCallback;
        if (showDialog)
            DialogManager.instance.DoStatusDialog(Util.GetLocalizedString(loggingInTextID));

        Debug.LogWarning("autologin: " + LoginManager.LastAccountType);
        // Subscribing before the login call means a result raised during that call still reaches
        // the handlers.
        LoginManager.LoginSuccess += LoginSuccess;
		LoginManager.LoginFailed += LoginFailed;
		switch (LoginManager.LastAccountType)
		{
            default:
				LoginManager.LoginAnonymous();
				break;
            case LoginType.Simple:
				LoginManager.LoginSimple();
				break;
			case LoginType.Facebook:
                StartCoroutine(LoginFacebookDelayed());
				break;
		}
	}

    /// <summary>
    /// Only works on an account signed in with Simple; for any other remembered type it logs and
    /// calls completeCallback as if done, leaving facebookConnected unchanged and never calling
    /// failureCallback.
    /// </summary>
    public void AddFacebook(Action completeCallback, Action<string> failureCallback)
    {
		if (LoginManager.LastAccountType != LoginType.Simple)
        {
            Debug.LogWarning("Need to be logged in without facebook to add facebook!");
            completeCallback();
            return;
        }

        LoginManager.AttachFacebook(string.Empty,
            ()=>{AddFBSuccess(completeCallback);},
            (string error)=>{AddFBFailed(failureCallback, error);}
            );
    }

    void AddFBFailed(Action<string> failureCallback, string error)
    {
        failureCallback(error);
    }

    void AddFBSuccess(Action completeCallback)
    {
        facebookConnected = true;
        completeCallback();
    }

	/// <summary>
	/// Checks once per frame, since yielding 0 resumes on the next frame; the Facebook login starts
	/// in the first frame the binding reports initialized.
	/// </summary>
	IEnumerator LoginFacebookDelayed()
	{
		while (!DALVEROFacebookBinding.isInitialized)
		{
			yield return 0;
		}
		LoginManager.LoginFacebook(string.Empty);
	}

	void LoginSuccess(LoginType loginType, bool newRegistration)
	{
		// Removed first so that a later attempt, which subscribes again, does not run these
		// handlers twice.
		LoginManager.LoginSuccess -= LoginSuccess;
		LoginManager.LoginFailed -= LoginFailed;
		DialogManager.instance.CloseDialog(true);

		Debug.LogWarning("login succeeded for " + loginType + "!");
        loggedIn = true;
        facebookConnected = loginType == LoginType.Facebook;

        // Anonymous sessions skip local save data; for other types an existing account loads its
        // save, while a new registration calls Save instead.
        if (loginType != LoginType.Anonymous)
        {
            if (!newRegistration)
                SaveDataInterface.Load(false);
            else
                SaveDataInterface.Save();
        }

        if (MyGameSettings == null)
        {
            // Requests the three TuningData keys in one call; GameSettingsSuccess or
            // GameSettingsFailure then reports to successCallback.
            MyClient.BigDB.LoadKeys("TuningData", new string[] { "GameSettings", SALES_KEY, EVENTS_KEY }, GameSettingsSuccess, GameSettingsFailure);
        }
        else
        {
            if (successCallback != null)
                successCallback(true);
        }
	}

    /// <summary>
    /// Reports false although the login itself succeeded, so loggedIn stays true.
    /// </summary>
    void GameSettingsFailure(PlayerIOError value)
    {
        if (successCallback != null)
            successCallback(false);
    }

    /// <summary>
    /// Dispatches each returned record by key: GameSettings fills a fresh GameSettingsServerData,
    /// the events key goes to NetEvents and the sales key to NetSaleData. Null entries are skipped,
    /// and success is reported even when GameSettings was absent, which leaves MyGameSettings null
    /// so the next login fetches again.
    /// </summary>
    void GameSettingsSuccess(DatabaseObject[] objs)
    {  
        GameSettingsServerData gameSettings = new GameSettingsServerData();

        for (int i = 0; i < objs.Length; i++)
        {
            DatabaseObject dbObj = objs[i];
            if (dbObj != null)
            {
                if (dbObj.Key == "GameSettings")
                {
                    // Only the first property is read; its value must be a nested DatabaseObject
                    // or the cast throws, and the break ignores the rest.
                    foreach (var kvp in dbObj)
                    {
                        DatabaseObject value = (DatabaseObject)kvp.Value;

                        ((BaseData)gameSettings).LoadFromDatabaseObject(value);
                        break;
                    }

                    MyGameSettings = gameSettings;
                }
                else if (dbObj.Key == EVENTS_KEY)
                {
                    NetEvents.LoadFromDatabaseObject(dbObj);
                }
                else if (dbObj.Key == SALES_KEY)
                {
                    NetSaleData.LoadFromDatabaseObject(dbObj);
                }
            }
        }

        if (successCallback != null)
            successCallback(true);
    }

	/// <summary>
	/// Anonymous failures offer one retry button; other types branch on the error code below, with
	/// the presence of successCallback often deciding between reporting false and handling the
	/// failure here.
	/// </summary>
	void LoginFailed(LoginType loginType, bool newRegistration, LoginErrorCode errorCode, string errorMessage)
	{
		LoginManager.LoginSuccess -= LoginSuccess;
		LoginManager.LoginFailed -= LoginFailed;
        duplicateFBAccount = false;
        DialogManager.instance.CloseDialog(true);
		GeneratedPlugin.DebugLogWarning("Failed to login due to error: loginType=" + loginType.ToString() + " newRegistration=" + newRegistration + " errorCode=" + errorCode + " errorMessage=" + errorMessage);

        if (loginType == LoginType.Anonymous)
        {
            // The title comes from the transfer entry screen's loginFailedTextID, not this
            // component's field, and the button retries the last login.
            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(GUITransferEntryScreen.instance.loginFailedTextID), Util.GetLocalizedString(errorTextID), (MUIElement e) =>
            {
                RetryLogin();
            });

        }
        else
        {
            switch (errorCode)
            {
                // During registration the player is offered the transfer entry screen or a
                // Facebook logout; outside registration a waiting callback just gets false.
                case LoginErrorCode.AccountAlreadyExists:
                    if (newRegistration)
                    {
                        DialogManager.instance.DoTwoButtonDialog(Util.GetLocalizedString(facebookAlreadyUsedTextID), Util.GetLocalizedString(errorTextID),
                                                                 (MUIElement elem) =>
                            {
                                GUILoginScreen.instance.gameObject.SetActive(false);
                                GUITransferEntryScreen.instance.gameObject.SetActive(true);
                            },
                            string.Empty,
                            (MUIElement e) =>
                            {
                                DALVEROFacebookBinding.LogOut();
                            },
                            string.Empty);
                    }
                    else
                    {
                        GeneratedPlugin.DebugLogWarning("Account already exists without new registration?");
                        if (successCallback != null)
                            successCallback(false);
                    }
                    break;
                // Outside registration a waiting callback gets false with duplicateFBAccount set;
                // with no callback a Facebook failure falls back to Simple, and other types do
                // nothing further.
                case LoginErrorCode.BadCredentials:
                    if (newRegistration)
                    {
                        GeneratedPlugin.DebugLogWarning("Bad credentials on new registration?");
                        SwitchToLoginPage();
                    }
                    else
                    {
                        if (successCallback != null)
                        {
                            duplicateFBAccount = true;
                            successCallback(false);
                        }
                        else if (loginType == LoginType.Facebook)
                            RetrySimple();
                    }
                    break;
                // A cancel during registration returns to the login page; a cancelled Facebook
                // login offers retry or Simple, and other types report false.
                case LoginErrorCode.UserCanceled:
                    if (newRegistration)
                    {
                        SwitchToLoginPage();
                    }
                    else
                    {
                        if (loginType == LoginType.Facebook)
                        {
                            Debug.LogWarning("Perhaps you need a new facebook access token? Go to DALVERO->Core->System->Edit Facebook Access Token.");
                            DialogManager.instance.DoTwoButtonDialog(Util.GetLocalizedString(retryWithoutFacebookTextID), Util.GetLocalizedString(loginFailedTextID),
                                                                     (MUIElement e) =>
                                {
                                    RetryLogin();
                                },
                                string.Empty,
                                (MUIElement e) =>
                                {
                                    RetrySimple();
                                },
                                string.Empty);
                        }
                        else
                        {
                            if (successCallback != null)
                                successCallback(false);
                        }
                    }
                    break;
                // Only Facebook refresh failures get a response, an error dialog plus false to any
                // callback; other types end with the status dialog closed and nothing else.
                case LoginErrorCode.RefreshFailure:
                    if (loginType == LoginType.Facebook)
                    {
                        Debug.LogWarning("Perhaps you need a new facebook access token? Go to DALVERO->Core->System->Edit Facebook Access Token.");
                        DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(facebookLoginFailedTextID), Util.GetLocalizedString(errorTextID), null);

                        if (successCallback != null)
                            successCallback(false);

                    }
                    break;
                // A waiting callback receives false for every remaining error. Without one,
                // Facebook shows a dialog (back to the login page when registering,
                // retry-or-Simple otherwise), while other types send registrations to the login
                // page and otherwise fall back to an anonymous login.
                default:
                    if (successCallback != null)
                        successCallback(false);
                    else if (loginType == LoginType.Facebook)
                    {
                        Debug.LogWarning("Perhaps you need a new facebook access token? Go to DALVERO->Core->System->Edit Facebook Access Token.");
                        if (newRegistration)
                        {
                            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(loginErrorTextID), Util.GetLocalizedString(errorTextID), delegate(MUIElement e)
                            {
                                SwitchToLoginPage();
                            });
                        }
                        else
                        {
                            DialogManager.instance.DoTwoButtonDialog(Util.GetLocalizedString(retryWithoutFacebookTextID), Util.GetLocalizedString(loginFailedTextID),
                                                                     (MUIElement e) =>
                                {
                                    RetryLogin();
                                },
                                string.Empty,
                                (MUIElement e) =>
                                {
                                    RetrySimple();
                                },
                                string.Empty);
                        }
                    }
                    else
                    {
                        if (newRegistration)
                        {
                            DialogManager.instance.DoOneButtonDialog(Util.GetLocalizedString(loginErrorTextID), Util.GetLocalizedString(errorTextID), delegate (MUIElement e)
                            {
                                SwitchToLoginPage();
                            });
                        }
                        else
                        {
                            RetryAnonymous();
                        }
                    }
                    break;
            }
        }			
	}
        
    /// <summary>
    /// Unlike AutoLogin it shows no status dialog and sets no successCallback, so a callback left
    /// from an earlier AutoLogin receives this result.
    /// </summary>
    public void RegisterSimple(string displayName)
    {
        loggedIn = false;
        LoginManager.LoginSuccess += LoginSuccess;
        LoginManager.LoginFailed += LoginFailed;
        LoginManager.RegisterSimple(displayName);
    }

    public void RegisterFacebook(string displayName, string scope)
    {
        loggedIn = false;
        LoginManager.LoginSuccess += LoginSuccess;
        LoginManager.LoginFailed += LoginFailed;
        LoginManager.RegisterFacebook(displayName, scope);
    }

    /// <summary>
    /// Closes any dialog and hides both transfer screens so that, of the three, only the login
    /// screen is active.
    /// </summary>
    void SwitchToLoginPage()
    {
        DialogManager.instance.CloseDialog(true);
        GUITransferChoiceScreen.instance.gameObject.SetActive(false);
        GUITransferEntryScreen.instance.gameObject.SetActive(false);
        GUILoginScreen.instance.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each Retry helper subscribes again because the handler that called it unsubscribed on entry.
    /// </summary>
    void RetryLogin()
	{
		LoginManager.LoginSuccess += LoginSuccess;
		LoginManager.LoginFailed += LoginFailed;
        LoginManager.RetryLogin(string.Empty);
	}

    void RetrySimple()
    {
        LoginManager.LoginSuccess += LoginSuccess;
        LoginManager.LoginFailed += LoginFailed;
        LoginManager.LoginSimple();
    }

    void RetryAnonymous()
    {
        LoginManager.LoginSuccess += LoginSuccess;
        LoginManager.LoginFailed += LoginFailed; 
        LoginManager.LoginAnonymous();
    }
    	
    void LoginToExistingSimple()
    {
        LoginManager.LoginSimple();
    }

    void LoginToExistingFacebook()
    {
        LoginManager.LoginFacebook(string.Empty);
    }

	void RetryRefresh()
	{
		LoginManager.Refresh();
	}

    /// <summary>
    /// PurchaseLogs receives LogPurchase records, and the events and sales keys are loaded from
    /// TuningData after login.
    /// </summary>
    public static readonly string GIFT_TABLE_NAME = "GiftData";
    public static readonly string PURCHASE_LOG_TABLE_NAME = "PurchaseLogs";
    public static readonly string EVENTS_KEY = "AllEvents";
    public static readonly string SALES_KEY = "AllSales";

    public static string GameID
    {
        get { return MasterObject.build.playerIOGameID; }
    }

    /// <summary>
    /// Stores the credentials and makes Simple the remembered type before Logout runs AutoLogin,
    /// whose switch then takes the Simple path.
    /// </summary>
    public static void ResetToSimpleLogin(string username, string password, System.Action<bool> callback)
    {
        Debug.Log("reset to simple: " + username);
        DALVEROAccountManager.SavedSimpleAccountName = username;
        DALVEROAccountManager.SavedSimpleAccountPassword = password;
        LoginManager.LastAccountType = LoginType.Simple;
        Logout(callback);
    }

    public static void ResetToFacebookLogin(System.Action<bool> callback)
    {
        LoginManager.LastAccountType = LoginType.Facebook;
        Logout(callback);
    }
    /// <summary>
    /// With no callback, failures of the new login go to the dialog and retry branches of
    /// LoginFailed.
    /// </summary>
    public static void ResetToLoginScreen()
    {
        Logout(null);
    }

    /// <summary>
    /// Makes no sign-out call; it runs AutoLogin with a status dialog, which clears loggedIn and
    /// logs in again with the remembered type.
    /// </summary>
    public static void Logout(System.Action<bool> callback)
    {
        EVTALIALogin.instance.AutoLogin(callback, true);
    }

    /// <summary>
    /// Writes one PurchaseLogs record per call for non-anonymous users; the null key lets BigDB
    /// assign one, and both outcomes are only logged, so callers get no result.
    /// </summary>
    internal static void LogPurchase(string itemname, int id, int count, bool fromPurchase)
    {
        if (MyClient == null || IsAnonymousUser)
            return;

        DatabaseObject obj = new DatabaseObject();
        obj.Set("PlayerId", MyUserId);
        // Uses SyncTime.UtcNow, the clock that event and sale windows are checked against.
        obj.Set("timestamp", SyncTime.UtcNow);
        obj.Set("itemName", itemname);
        obj.Set("itemId", id);
        obj.Set("count", count);
        obj.Set("fromStore", fromPurchase);

        MyClient.BigDB.CreateObject(PURCHASE_LOG_TABLE_NAME, null, obj, delegate(DatabaseObject unused) {
            GeneratedPlugin.DebugLog("Saved new purchase log.");
        }, delegate(PlayerIOError error) {
            GeneratedPlugin.DebugLogWarning("Failed to create new purchase log: " + error);
        });
    }
}
