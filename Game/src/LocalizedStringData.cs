/*
 * Stores one translatable text as a ManagedEntry with a string field for each language, each empty
 * by default; LocalizedStringData wraps an array of these entries. A lookup uses reflection to
 * find the field whose name equals the language name, so the field names must match the text that
 * MasterObject.GetLanguage() converts to. If the field is blank or there is no field for that
 * language, the lookup falls back to English.
 */
using UnityEngine;

[System.Serializable]
public class LocalizedStringEntry : ManagedEntry {
	
	//a bunch of strings for all languages, basically
	
	public string Afrikaans = string.Empty;
	
	public string Arabic = string.Empty;
	
	public string Basque = string.Empty;
	
	public string Belarusian = string.Empty;
	
	public string Bulgarian = string.Empty;
	
	public string Catalan = string.Empty;
	
	public string Chinese = string.Empty;
	
	public string ChineseTraditional = string.Empty;
	
	public string Czech = string.Empty;
	
	public string Danish = string.Empty;
	
	public string Dutch = string.Empty;
	
	[DefaultNameField]
	public string English = string.Empty;
	
	public string Estonian = string.Empty;
	
	public string Faroese = string.Empty;
	
	public string Finnish = string.Empty;
	
	public string French = string.Empty;
	
	public string German = string.Empty;
	
	public string Greek = string.Empty;
	
	public string Hebrew = string.Empty;
	
	public string Hungarian = string.Empty;

	public string Hugarian = string.Empty;	
	
	public string Icelandic = string.Empty;
	
	public string Indonesian = string.Empty;
	
	public string Italian = string.Empty;
	
	public string Japanese = string.Empty;
	
	public string Korean = string.Empty;
	
	public string Latvian = string.Empty;
	
	public string Lithuanian = string.Empty;	
	
	public string Norwegian = string.Empty;
	
	public string Polish = string.Empty;
	
	public string Portuguese = string.Empty;
	
	public string Romanian = string.Empty;
	
	public string Russian = string.Empty;
	
	public string SerboCroatian = string.Empty;
	
	public string Slovak = string.Empty;
	
	public string Slovenian = string.Empty;
	
	public string Spanish = string.Empty;
	
	public string Swedish = string.Empty;
	
	public string Thai = string.Empty;
	
	public string Turkish = string.Empty;
	
	public string Ukrainian = string.Empty;
	
	public string Vietnamese = string.Empty;
	
	
	public LocalizedStringEntry() {
		
	}
	
	/// <summary>
	/// Fills only English, so every other language resolves to the English text.
	/// </summary>
	public LocalizedStringEntry(string stringIn) {
		English = stringIn;
	}
	
	public string GetLocalizedString() {
		string str = MasterObject.GetLanguage().ToString();
		string loc = GetLocalizedString(str);	
		// A null or empty result, whether from a blank translation or from a language with no
		// field, returns English instead, and English may itself be empty.
		if(string.IsNullOrEmpty(loc)) {
			return English;
		}
		return loc;
	}
	
	public string GetLocalizedString(string languageName) {
		System.Type t = typeof(LocalizedStringEntry);
		// GetField is case-sensitive and finds only public fields. For example, "french", or a
		// language name with no field here, gives null.
		System.Reflection.FieldInfo fi = t.GetField(languageName);
		if(fi != null) {
			string str = (string)fi.GetValue(this);
			if(!string.IsNullOrEmpty(str)) {
				return str;
			} else {
				// Returns Empty rather than null, so callers only need an IsNullOrEmpty check.
				return string.Empty;
			}
		} else {
			GeneratedPlugin.DebugLogError("unable to get language field for " + languageName);
			return string.Empty;
		}
	}
}

[System.Serializable]
public class LocalizedStringData {
	public LocalizedStringEntry[] entries;
}
