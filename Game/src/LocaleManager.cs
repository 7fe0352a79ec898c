/*
 * Works out one culture for formatting and text, and caches it. On first read, CurrentCulture
 * tries three sources in turn: the Android default Locale, then Unity's systemLanguage mapped
 * through languageCodes, then the runtime's current culture. Whatever is found then goes through
 * GetNonNeturalCulture, so a neutral language such as "fr" becomes a specific culture such as
 * "fr-FR". The public lookups can also be called directly. PrintCulturesShort writes the chosen
 * culture, and whether it came from an exact device match, to the debug log.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

public static class LocaleManager
{
	/// <summary>
	/// Maps Unity's SystemLanguage values to language codes that GetLanguageCulture(string)
	/// searches for. A language missing from this map, or SystemLanguage.Unknown, makes that step
	/// yield null, and the search moves on to the next source.
	/// </summary>
	private static Dictionary<SystemLanguage, string> languageCodes = new Dictionary<SystemLanguage, string>()
	{
  		{SystemLanguage.Afrikaans, "af"},
  		{SystemLanguage.Arabic, "ar"},
  		{SystemLanguage.Basque, "eu"},
  		{SystemLanguage.Belarusian, "be"},
  		{SystemLanguage.Bulgarian, "bg"},
  		{SystemLanguage.Catalan, "ca"},
  		{SystemLanguage.Chinese, "zh"},
  		{SystemLanguage.ChineseTraditional, "zh-Hant"},
  		{SystemLanguage.Czech, "cs"},
  		{SystemLanguage.Danish, "da"},
   		{SystemLanguage.Dutch, "nl"},
  		{SystemLanguage.English, "en"},
  		{SystemLanguage.Estonian, "et"},
  		{SystemLanguage.Faroese, "fo"},
  		{SystemLanguage.Finnish, "fi"},
  		{SystemLanguage.French, "fr"},
  		{SystemLanguage.German, "de"},
  		{SystemLanguage.Greek, "el"},
  		{SystemLanguage.Hebrew, "he"},
  		{SystemLanguage.Hungarian, "hu"},
  		{SystemLanguage.Icelandic, "is"},
  		{SystemLanguage.Indonesian, "id"},
  		{SystemLanguage.Italian, "it"},
  		{SystemLanguage.Japanese, "ja"},
  		{SystemLanguage.Korean, "ko"},
  		{SystemLanguage.Latvian, "lv"},
  		{SystemLanguage.Lithuanian, "lt"},
  		{SystemLanguage.Norwegian, "no"},
  		{SystemLanguage.Polish, "pl"},
   		{SystemLanguage.Portuguese, "pt"},
  		{SystemLanguage.Romanian, "ro"},
  		{SystemLanguage.Russian, "ru"},
  		{SystemLanguage.SerboCroatian, "sh"},
  		{SystemLanguage.Slovak, "sk"},
   		{SystemLanguage.Slovenian, "sl"},
  		{SystemLanguage.Spanish, "es"},
  		{SystemLanguage.Swedish, "sv"},
  		{SystemLanguage.Thai, "th"},
  		{SystemLanguage.Turkish, "tr"},
  		{SystemLanguage.Ukrainian, "uk"},
		{SystemLanguage.Vietnamese, "vi"},
	};

	/// <summary>
	/// Written by FindInitialCulture with the last non-empty code it was asked to find, even when
	/// that code matched no culture.
	/// </summary>
	private static string originalCulture = null;
	/// <summary>
	/// True only when the device code matched a culture that is not neutral; PrintCulturesShort
	/// reports it as "good" rather than "guess".
	/// </summary>
	private static bool hasGoodNativeCulture = false;

	private static CultureInfo _currentCulture;

	public static CultureInfo CurrentCulture
	{
		get
		{
			// Lazy start: the first read runs the whole lookup chain. Later reads return the
			// cached value, which is never null because GetNonNeturalCulture falls back to
			// InvariantCulture.
			if (_currentCulture == null)
			{
				InitializeCulture();
			}
			return _currentCulture;
		}
	}


	private static void InitializeCulture()
	{
		CultureInfo foundCulture = GetDeviceCulture();
		if (foundCulture == null) { foundCulture = GetLanguageCulture(Application.systemLanguage); }
		if (foundCulture == null) { foundCulture = CultureInfo.CurrentCulture; }
		_currentCulture = GetNonNeturalCulture(foundCulture);
	}

	public static CultureInfo GetDeviceCulture()
	{
		AndroidJavaClass localeClass = new AndroidJavaClass("java/util/Locale");
		AndroidJavaObject localeDefault = localeClass.CallStatic<AndroidJavaObject>("getDefault");
		string languageCode = localeDefault.Call<string>("getLanguage");
		string countryCode = localeDefault.Call<string>("getCountry");
		// With a country present, the raw language code is joined to it instead, e.g. "en" and
		// "US" give "en-US". The cleaned form is only used when the country is empty.
		string cultureCode = CleanJavaLanguage(languageCode);

		if (!string.IsNullOrEmpty(countryCode))
		{
			cultureCode = languageCode + "-" + countryCode;
		}

		return FindInitialCulture(cultureCode);
	}

	// java languages can have a country code after an underscore
	private static string CleanJavaLanguage(string languageString)
	{
		string returnString = string.Empty;
		// A null input gives an empty string, and FindInitialCulture treats that as no match.
		// Example: "zh_hant" splits into "zh" and "hant" and comes out as "zh-Hant". An empty part
		// after the underscore, as in "en_", leaves just "en".
		if (languageString != null)
		{
			string[] seperator = {"_"};
			string[] segments = languageString.Split(seperator, System.StringSplitOptions.None);
			if (segments.Length > 0) { returnString = segments[0]; }
			if (segments.Length > 1 && !string.IsNullOrEmpty(segments[1]))
			{
				returnString += "-" + segments[1][0].ToString().ToUpperInvariant() + segments[1].Substring(1).ToLowerInvariant();
			}
		}
		return returnString;
	}


	private static CultureInfo FindInitialCulture(string cultureCode)
	{
		// Returns before touching originalCulture, so an empty code keeps any earlier value.
		if (string.IsNullOrEmpty(cultureCode)) { return null; }
		originalCulture = cultureCode;
		// The name match is exact and case-sensitive, and user-defined custom cultures are left
		// out of the search.
		CultureInfo[] spCultureInfo = CultureInfo.GetCultures(CultureTypes.AllCultures & ~CultureTypes.UserCustomCulture);
		for (int i=0; i<spCultureInfo.Length; i++)
		{
			if (spCultureInfo[i].Name == cultureCode)
			{
				hasGoodNativeCulture = !(spCultureInfo[i].IsNeutralCulture);
				return spCultureInfo[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns whatever culture has exactly this name, so the result may be neutral; unknown names
	/// give null.
	/// </summary>
	public static CultureInfo GetSpecificCulture(string cultureCode)
	{
		CultureInfo[] spCultureInfo = CultureInfo.GetCultures(CultureTypes.AllCultures & ~CultureTypes.UserCustomCulture);
		for (int i=0; i<spCultureInfo.Length; i++)
		{
			if (spCultureInfo[i].Name == cultureCode)
			{
				return spCultureInfo[i];
			}
		}
		return null;
	}


	public static CultureInfo GetLanguageCulture(SystemLanguage language)
	{
		if (language == SystemLanguage.Unknown) { return null; }
		if (languageCodes.ContainsKey(language))
		{
			return GetLanguageCulture(languageCodes[language]);
		}
		return null;
	}


	public static CultureInfo GetLanguageCulture(string languageCode)
	{
		if (CultureInfo.CurrentCulture != null)
		{
			// The runtime's current culture is preferred when it belongs to the same language,
			// e.g. "en" with current "en-GB" returns en-GB and not plain "en". This keeps the
			// user's region.
			if (CultureInfo.CurrentCulture.Name == languageCode || CultureInfo.CurrentCulture.Name.StartsWith(languageCode + "-"))
			{
				return CultureInfo.CurrentCulture;
			}
		}
		CultureInfo[] spCultureInfo = CultureInfo.GetCultures(CultureTypes.AllCultures & ~CultureTypes.UserCustomCulture);
		for (int i=0; i<spCultureInfo.Length; i++)
		{
			if (spCultureInfo[i].Name == languageCode)
			{
				return spCultureInfo[i];
			}
		}

		// With no exact name match, the first culture whose name starts with the code and a hyphen
		// wins, in the order GetCultures lists them.
		for (int i=0; i<spCultureInfo.Length; i++)
		{
			if (spCultureInfo[i].Name.StartsWith(languageCode + "-"))
			{
				return spCultureInfo[i];
			}
		}
		return null;
	}


	public static CultureInfo GetNonNeturalCulture(CultureInfo originalCulture)
	{
		// Never returns null: null input and neutral cultures with no specific match both give
		// InvariantCulture.
		if (originalCulture == null) { return CultureInfo.InvariantCulture; }
		if (!originalCulture.IsNeutralCulture) { return originalCulture; }
		CultureInfo[] spCultureInfo = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
		// Searches by two-letter ISO language name plus a hyphen, e.g. neutral "de" finds the
		// first "de-..." specific culture listed.
		string find = originalCulture.TwoLetterISOLanguageName + "-";
		for (int i=0; i<spCultureInfo.Length; i++)
		{
			if (!spCultureInfo[i].IsNeutralCulture && spCultureInfo[i].Name.StartsWith(find))
			{
				return spCultureInfo[i];
			}
		}
		return CultureInfo.InvariantCulture;
	}


	private static List<string> ParseLocales(string localeCodes)
	{
		List<string> spOutput = new List<string>();
		// Entries are split on commas and not trimmed, so "en, fr" yields "en" and " fr", and
		// "a,,b" yields an empty middle entry.
		if (string.IsNullOrEmpty(localeCodes)) { return spOutput; }

		char[] charSeperators = {','};
		string[] split = localeCodes.Split(charSeperators);
		for (int i=0; i<split.Length; i++)
		{
			spOutput.Add(split[i]);
		}

		return spOutput;
	}

	private static string GetCountryCode(string locale)
	{
		// Takes the text after the last hyphen, e.g. "zh-Hant-TW" gives "TW"; a code with no
		// hyphen gives an empty string.
		int index = locale.LastIndexOf('-');
		if (index < 0) { return string.Empty; }
		return locale.Substring(index + 1);
	}


	public static void PrintCulturesShort()
	{
		StringBuilder spOutput = new StringBuilder();

		// Reading CurrentCulture first forces start-up, so hasGoodNativeCulture is already set
		// before it is printed.
		string current = CurrentCulture.Name;
		spOutput.Append("Current locale: " + current + " (" + (hasGoodNativeCulture ? "good" : "guess") + "); all locales: ");

		bool first = true;
		CultureInfo[] spCultureInfo = CultureInfo.GetCultures(CultureTypes.AllCultures & ~CultureTypes.UserCustomCulture);
		for (int i=0; i<spCultureInfo.Length; i++)
		{
			if (first) { first = false; }
			else { spOutput.Append(", "); }
			spOutput.Append(spCultureInfo[i].Name);
		}

		GeneratedPlugin.DebugLog(spOutput.ToString());
	}


}
