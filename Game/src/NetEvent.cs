/*
 * Holds one server-defined announcement, with its active window, per-language text, linked item,
 * icon and display flags; GetMessage falls back from the requested language to English, then to an
 * empty string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NetEvent
{
    public DateTime start;
    public DateTime end;
    public string id;
    public Dictionary<SystemLanguage, string> messageByLanguage;
    public int item;
    public string icon;
    public bool showDaily;
    public bool seen;

    internal string GetMessage(SystemLanguage language)
    {
        if (messageByLanguage.ContainsKey(language))
            return messageByLanguage[language];
        else if (messageByLanguage.ContainsKey(SystemLanguage.English))
            return messageByLanguage[SystemLanguage.English];
        else
            return string.Empty;
    }
}
