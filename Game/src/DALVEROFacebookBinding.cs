/*
 * Wraps the static Facebook SDK calls in helpers that do nothing, or report failure, until the
 * SDK's init callback sets isInitialized, so Init must run first. SDK focus changes are re-raised
 * as the LostFocus and GainedFocus events.
 */
using UnityEngine;

public class DALVEROFacebookBinding
{
	public static event System.Action LostFocus;
	public static event System.Action GainedFocus;
	public static bool isInitialized = false;
	public static string AccessToken { get { return FB.AccessToken; } }
	public static void Init() {
		Facebook.InitDelegate loginInit = delegate() {
			isInitialized = true;
		};
		Facebook.HideUnityDelegate loginHide = delegate(bool focus) {
			if(focus) {
				if(GainedFocus != null) GainedFocus();
			} else {
				if(LostFocus != null) LostFocus();
			}
		};
		FB.Init(loginInit, loginHide, null);
	}
	public static bool IsLoggedIn() {
		if(!isInitialized) return false;
		return FB.IsLoggedIn;
	}
	public static string UserId() {
		if(!isInitialized) return string.Empty;
		return FB.UserId;
	}
	/// <summary>
	/// Before init finishes, the failure callback runs at once and the SDK is not called.
	/// </summary>
	public static void LogIn(string scope = "", System.Action successCallback = null, System.Action failureCallback = null) {
		if(!isInitialized) {
			if(failureCallback != null) failureCallback();
			return;
		}
		FB.Login (scope, delegate (FBResult result) {
			// Success is judged by login state after the SDK answers, not by the result object.
			if (IsLoggedIn ()) {
				AnalyticsManager.GlobalEvent("FacebookConnect");
				if (successCallback != null) successCallback ();
				if (ChallengeManager.instance != null) {
					ChallengeManager.instance.SetCategoryScore(ChallengeCategory.FacebookSignedIn, 1, null);
				}
			}
			else {
				if (failureCallback != null) failureCallback ();
			}
		});
	}
	public static void LogOut() {
		if(!isInitialized) return;
		FB.Logout();
	}
}
