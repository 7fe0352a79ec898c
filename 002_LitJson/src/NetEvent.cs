using System;
using System.Collections.Generic;

/// <summary>
/// One timed announcement; start and end bound when it counts as showing, and seen hides it.
/// </summary>
public class NetEvent
{
    public DateTime start;
    public DateTime end;
    public string id;
    public Dictionary<EVTALIASystemLanguage, string> messageByLanguage;
    public int item;
    public string icon;
    public bool showDaily;
    public bool seen;

    /// <summary>
    /// Falls back to English, then to an empty string; messageByLanguage must not be null.
    /// </summary>
    internal string GetMessage(EVTALIASystemLanguage language)
    {
        if (messageByLanguage.ContainsKey(language))
            return messageByLanguage[language];
        else if (messageByLanguage.ContainsKey(EVTALIASystemLanguage.English))
            return messageByLanguage[EVTALIASystemLanguage.English];
        else
            return string.Empty;
    }
}
