/*
 * Drives one login attempt at a time: PrepareLogin subscribes handlers and starts a timeout, the
 * DALVERO account manager logs in, non-anonymous users then run server initialization and load
 * their player object, and Done raises LoginSuccess. Anonymous users skip straight from account
 * login to Done. Every failure path goes through DoFailure, which cancels the attempt and raises
 * LoginFailed, and the isActive flag makes late results after cancellation or success do nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;

public static class LoginManager
{
	public delegate void SuccessCallback(LoginType loginType, bool newRegistration);
	public delegate void FailureCallback(LoginType loginType, bool newRegistration, LoginErrorCode errorCode, string errorMessage);
	
	public static event SuccessCallback LoginSuccess;
	public static event FailureCallback LoginFailed;
	
	const float loginTimeoutSeconds = 50;
	
	/// <summary>
	/// Each timeout coroutine owns a fresh object stored here; CancelLogin or a newer attempt
	/// replaces it, so an older coroutine waking later does not fail the current attempt.
	/// </summary>
	static object timeoutIdentity;
	/// <summary>
	/// Stays AccountFailure until account login succeeds, after which a timeout reports
	/// RefreshFailure.
	/// </summary>
	static LoginErrorCode timeoutErrorCode = LoginErrorCode.AccountFailure;
	static LoginType nextLoginType;
	static bool nextRegistering;
	
	static LoginType lastLoginType;
	static bool lastRegistering;
	
	public static LoginType LastAccountType
	{
		get
		{
			// Stored as an int in PlayerPrefs; with nothing stored, the enum value 0 is returned.
			return (LoginType)PlayerPrefs.GetInt("last-account-type", 0);
		}
		set
		{
			PlayerPrefs.SetInt("last-account-type", (int)value);
		}
	}
	
	public static string savedDisplayName;
	
	static bool isActive = false;
	
	// Check if login in progress
	public static bool IsActive()
	{
		return isActive;
	}
	
	public static void LoginAnonymous()
	{
		Debug.LogWarning("login anon");
		if(!PrepareLogin(LoginType.Anonymous, false))
		{
			Debug.LogWarning("fail to prepare");
			return;
		}		
		DALVEROAccountManager.LoginAnonymous();
	}
	
	// Tell DALVERO we want to register a simple account
	public static void RegisterSimple(string displayName)
	{
		savedDisplayName = displayName;
		if(!PrepareLogin(LoginType.Simple, true))
		{
			return;
		}
		DALVEROAccountManager.RegisterSimple(displayName);
	}
	
	// Tell DALVERO we want to log into a simple account
	public static void LoginSimple()
	{
		if(!PrepareLogin(LoginType.Simple, false))
		{
			return;
		}
		DALVEROAccountManager.LoginSimple();
	}
	
	// Tell DALVERO we want to register a Facebook account
	public static void RegisterFacebook(string displayName, string scope)
	{
		savedDisplayName = displayName;
		if(!PrepareLogin(LoginType.Facebook, true))
		{
			return;
		}
		DALVEROAccountManager.RegisterFacebook(displayName, scope);
	}
	
	public static void AttachFacebook(string scope, Action success, Action<string> failure)
	{
		DALVEROAccountManager.AttachFacebook(scope, success, failure);
	}
	
	// Tell DALVERO we want to log into a Facebook account
	public static void LoginFacebook(string scope)
	{
		if(!PrepareLogin(LoginType.Facebook, false))
		{
			return;
		}
		DALVEROAccountManager.LogInFacebook(scope);
	}
	
	/// <summary>
	/// Repeats the most recent attempt's login type, always as a plain login even if that attempt
	/// was a registration.
	/// </summary>
	public static void RetryLogin(string facebookScope)
	{
		switch(nextLoginType)
		{
		case LoginType.Anonymous:
			LoginAnonymous();
			break;
		case LoginType.Simple:
			LoginSimple();
			break;
		case LoginType.Facebook:
			LoginFacebook(facebookScope);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Reruns initialization and player load for the current client with the previous login type,
	/// skipping account login.
	/// </summary>
	public static void Refresh()
	{
		if(EVTALIALogin.MyClient == null)
		{
			GeneratedPlugin.DebugLogError("You must already be logged in to refresh login.");
			return;
		}
		if(!PrepareLogin(lastLoginType, lastRegistering))
		{
			return;
		}
		SuccessfulLogin();
	}
	
	/// <summary>
	/// Rejects a second attempt while one is active; non-Facebook logins clear the stored Facebook
	/// profile and friends so they do not carry over.
	/// </summary>
	static bool PrepareLogin(LoginType loginType, bool registering)
	{
		if(isActive)
		{
			GeneratedPlugin.DebugLogWarning("Attempted to Login() while previous attempt was in progress, ignoring duplicate request.");
			return false;
		}
		if(loginType != LoginType.Facebook)
		{
			FacebookProfileManager.Clear();
		}
		isActive = true;
		nextLoginType = loginType;
		nextRegistering = registering;
		//Hook up PF stuff
		DALVEROAccountManager.LoginSuccess += DALVEROAccountLoginSuccessful;
		DALVEROAccountManager.LoginFailed += DALVEROAccountLoginFailed;
		InitializationManager.InitializationSuccess += InitializationSuccess;
		InitializationManager.InitializationFailed += InitializationFailed;
		
		// StartCoroutine runs TimeoutLogin up to its first yield at once, so timeoutErrorCode is
		// reset before any later step sets RefreshFailure.
		EVTALIALogin.instance.StartCoroutine(TimeoutLogin());
		return true;
	}
	
	static IEnumerator TimeoutLogin()
	{
		object currentTimeoutIdentity = new object();
		timeoutIdentity = currentTimeoutIdentity;
		timeoutErrorCode = LoginErrorCode.AccountFailure;
		yield return new WaitForSeconds(loginTimeoutSeconds);
		// A success leaves the identity unchanged, but DoFailure then does nothing because
		// isActive is already false.
		if(timeoutIdentity == currentTimeoutIdentity)
		{
			DoFailure(timeoutErrorCode, "Login timed out after " + loginTimeoutSeconds + " seconds.");
		}
	}
	
	// Cancel any operation taking place
	public static void CancelLogin()
	{
		if(isActive)
		{
			timeoutIdentity = null;
			isActive = false;
			CleanupCallbacks();
			DALVEROAccountManager.CancelLogin();
			MyPlayerObjectManager.CancelOperation();
		}
	}
	
	static void DoFailure(LoginErrorCode errorCode, string errorMessage)
	{
		if(isActive)
		{
			CancelLogin();
			if(LoginFailed != null)
			{
				LoginFailed(nextLoginType, nextRegistering, errorCode, errorMessage);
			}
		}
	}
	
	static void CleanupCallbacks()
	{
		DALVEROAccountManager.LoginSuccess -= DALVEROAccountLoginSuccessful;
		DALVEROAccountManager.LoginFailed -= DALVEROAccountLoginFailed;
		InitializationManager.InitializationSuccess -= InitializationSuccess;
		InitializationManager.InitializationFailed -= InitializationFailed;
		MyPlayerObjectManager.LoadSuccess -= PlayerLoadSuccess;
		MyPlayerObjectManager.LoadFailed -= PlayerLoadFailed;
	}
	
	
	// Event handlers from DALVERO.
	
	static void DALVEROAccountLoginSuccessful(Client client, LoginType loginType)
	{
		Debug.LogWarning("DALVEROAccountLoginSuccessful: " + loginType);
		EVTALIALogin.MyClient = client;
		EVTALIALogin.MyUserId = client.ConnectUserId;
		EVTALIALogin.IsAnonymousUser = (loginType == LoginType.Anonymous);
		SuccessfulLogin();
	}
	
	static void DALVEROAccountLoginFailed(LoginErrorCode errorCode, string errorMessage)
	{
		Debug.LogWarning("DALVEROAccountLoginFailed: " + errorMessage);
		DoFailure(errorCode, errorMessage);
	}
	
	// Called after DALVERO login successful.
	static void SuccessfulLogin()
	{
		timeoutErrorCode = LoginErrorCode.RefreshFailure;
		lastLoginType = nextLoginType;
		lastRegistering = nextRegistering;
		if(!lastRegistering)
		{
			LastAccountType = lastLoginType;		
		}
		
		string initUser = string.Empty;
		string initPass = string.Empty;
		string initFBToken = string.Empty;
		string initDisplayName = string.Empty;

		if(!EVTALIALogin.IsAnonymousUser)
		{
			initUser = DALVEROAccountManager.SavedSimpleAccountName;
			initPass = DALVEROAccountManager.SavedSimpleAccountPassword;
			if(lastLoginType == LoginType.Facebook)
			{
				initFBToken = DALVEROFacebookBinding.AccessToken;
			}
			initDisplayName = savedDisplayName;
			InitializationManager.DoInitialization(initUser, initPass, initFBToken, initDisplayName);
		}else{
			PlayerLoadSuccess();
		}
	}
	
	static void InitializationSuccess(string displayName)
	{
		EVTALIALogin.instance.displayName = displayName;
		MyPlayerObjectManager.LoadSuccess += PlayerLoadSuccess;
		MyPlayerObjectManager.LoadFailed += PlayerLoadFailed;
		string udid = DeviceInfo.GetDeviceUDID();
		// On Android the id from UnityToAndroid replaces the device UDID before it is added to the
		// player object.
		if(Application.platform == RuntimePlatform.Android)
		{
			udid = UnityToAndroid.getUUID();	
		}
		
		Dictionary<string, string> addedToPlayer = new Dictionary<string, string>{
            {"RalratiaCSCode",  udid}
  		};
		MyPlayerObjectManager.GetMyPlayerObject(addedToPlayer);
	}

	static void InitializationFailed(string message)
	{
		InitializationManager.InitializationSuccess -= InitializationSuccess;
		InitializationManager.InitializationFailed -= InitializationFailed;
		DoFailure(LoginErrorCode.RefreshFailure, "Initialization failed: " + message);
	}

	static void PlayerLoadFailed(string message)
	{
		MyPlayerObjectManager.LoadSuccess -= PlayerLoadSuccess;
		MyPlayerObjectManager.LoadFailed -= PlayerLoadFailed;
		DoFailure(LoginErrorCode.RefreshFailure, "Player load failed: " + message);
	}
	static void PlayerLoadSuccess()
	{
		Done();
	}
	
	/// <summary>
	/// Clears every subscription before raising LoginSuccess, so handlers may start a new login
	/// immediately.
	/// </summary>
	static void Done()
	{
		GeneratedPlugin.DebugLog("Cleanup Callbacks");
		CleanupCallbacks();
		LastAccountType = lastLoginType;
		DALVEROAccountManager.SaveNewCredentials();
		isActive = false;
		if(LoginSuccess != null)
		{
			LoginSuccess(nextLoginType, nextRegistering);
		}
	}
}
