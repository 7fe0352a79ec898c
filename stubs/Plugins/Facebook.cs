// Stand-in for the Facebook SDK for Unity (FB, FBResult, Facebook.InitDelegate,
// Facebook.HideUnityDelegate, Facebook.HttpMethod). It signs in as a local user taken from the
// settings GAME_FACEBOOK_USER_ID and GAME_FACEBOOK_USER_NAME (environment variables), and its Graph
// API answers "/me" and "/me/friends" for that user (who has no friends here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod
	{
		GET
	}
}

public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	/// <summary>
	/// Null when the call succeeded.
	/// </summary>
	public string Error { get; private set; }

	public string Text { get; private set; }
}

/// <summary>
/// Callbacks run inside the call. The access token is "local:" + user id + ":" + user name.
/// </summary>
public class FB
{
	const string DefaultUserId = "100001";
	const string DefaultUserName = "Local Player";

	static bool initialized;
	static string userName = string.Empty;

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = string.Empty;
	public static string AccessToken { get; private set; } = string.Empty;

	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity, string authResponse)
	{
		initialized = true;
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		if (!initialized)
		{
			Answer(callback, null, "FB.Init has not been called");
			return;
		}
		UserId = Setting("GAME_FACEBOOK_USER_ID", DefaultUserId);
		userName = Setting("GAME_FACEBOOK_USER_NAME", DefaultUserName);
		AccessToken = "local:" + UserId + ":" + userName;
		IsLoggedIn = true;
		Hashtable result = new Hashtable();
		result["is_logged_in"] = true;
		result["user_id"] = UserId;
		result["access_token"] = AccessToken;
		Answer(callback, MiniJSON.jsonEncode(result), null);
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = string.Empty;
		AccessToken = string.Empty;
		userName = string.Empty;
	}

	/// <summary>
	/// "/me" answers the fields asked for in formData["fields"] (id, name, last_name, picture: the
	/// user has no picture, so it is a silhouette); "/me/friends" answers an empty data array.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, null, "Not logged in");
			return;
		}
		if (query == "/me")
		{
			string fields;
			if (formData == null || !formData.TryGetValue("fields", out fields))
				fields = "id,name";
			Hashtable me = new Hashtable();
			foreach (string field in fields.Split(','))
			{
				if (field == "id")
					me["id"] = UserId;
				else if (field == "name")
					me["name"] = userName;
				else if (field == "last_name" && userName.Trim().Contains(" "))
					me["last_name"] = userName.Trim().Substring(userName.Trim().LastIndexOf(' ') + 1);
				else if (field == "picture")
					me["picture"] = new Hashtable { { "data", new Hashtable { { "is_silhouette", true } } } };
			}
			Answer(callback, MiniJSON.jsonEncode(me), null);
		}
		else if (query == "/me/friends")
		{
			Answer(callback, MiniJSON.jsonEncode(new Hashtable { { "data", new ArrayList() } }), null);
		}
		else
		{
			Answer(callback, null, "Unsupported Graph API path: " + query);
		}
	}

	static void Answer(Action<FBResult> callback, string text, string error)
	{
		if (callback != null)
			callback(new FBResult(text, error));
	}

	static string Setting(string name, string defaultValue)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? defaultValue : value;
	}
}
