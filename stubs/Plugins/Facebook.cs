// Stand-in for the Facebook SDK for Unity (FB, FBResult, Facebook.InitDelegate,
// Facebook.HideUnityDelegate, Facebook.HttpMethod). It signs in as a local user taken from the
// settings GAME_FACEBOOK_USER_ID and GAME_FACEBOOK_USER_NAME (environment variables), and its Graph
// API answers "/me" and "/me/friends" for that user (the friends named by the setting
// GAME_FACEBOOK_FRIENDS, "id:name,id:name"; none by default).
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
	/// "/me" answers the fields asked for in formData["fields"]; "/me/friends" answers those of
	/// each friend of the setting GAME_FACEBOOK_FRIENDS.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData)
	{
		if (!IsLoggedIn)
		{
			Answer(callback, null, "Not logged in");
			return;
		}
		string fields;
		if (formData == null || !formData.TryGetValue("fields", out fields))
			fields = "id,name";
		if (query == "/me")
		{
			Answer(callback, MiniJSON.jsonEncode(Person(UserId, userName, fields)), null);
		}
		else if (query == "/me/friends")
		{
			ArrayList friends = new ArrayList();
			foreach (string friend in Setting("GAME_FACEBOOK_FRIENDS", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] idAndName = friend.Split(new[] { ':' }, 2);
				friends.Add(Person(idAndName[0].Trim(), idAndName.Length > 1 ? idAndName[1].Trim() : idAndName[0].Trim(), fields));
			}
			Answer(callback, MiniJSON.jsonEncode(new Hashtable { { "data", friends } }), null);
		}
		else
		{
			Answer(callback, null, "Unsupported Graph API path: " + query);
		}
	}

	/// <summary>
	/// A user's Graph API fields (id, name, last_name, picture: nobody has a picture here, so it
	/// is a silhouette).
	/// </summary>
	static Hashtable Person(string id, string name, string fields)
	{
		Hashtable person = new Hashtable();
		foreach (string field in fields.Split(','))
		{
			if (field == "id")
				person["id"] = id;
			else if (field == "name")
				person["name"] = name;
			else if (field == "last_name" && name.Trim().Contains(" "))
				person["last_name"] = name.Trim().Substring(name.Trim().LastIndexOf(' ') + 1);
			else if (field == "picture")
				person["picture"] = new Hashtable { { "data", new Hashtable { { "is_silhouette", true } } } };
		}
		return person;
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
