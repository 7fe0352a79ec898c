// Stand-in for EncryptedPlayerPrefs (a community script that keeps encrypted values in Unity's
// PlayerPrefs): a plain replacement that keeps the values in PlayerPrefs unencrypted, under the
// same keys (the original's secret is not in the tree).
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each getter returns its default when the key is absent or its value does not parse. Bools are
/// kept as 0/1, floats and dictionaries as text.
/// </summary>
public class EncryptedPlayerPrefs
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, defaultValue) : defaultValue;
	}

	public static float GetFloat(string key, float defaultValue)
	{
		float value;
		if (PlayerPrefs.HasKey(key) && float.TryParse(PlayerPrefs.GetString(key, string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, defaultValue) : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0 : defaultValue;
	}

	/// <summary>
	/// The value is kept as JSON object text.
	/// </summary>
	public static Hashtable GetDictionary(string key, Hashtable defaultValue)
	{
		Hashtable value = PlayerPrefs.HasKey(key) ? MiniJSON.jsonDecode(PlayerPrefs.GetString(key, string.Empty)) as Hashtable : null;
		return value != null ? value : defaultValue;
	}
}
