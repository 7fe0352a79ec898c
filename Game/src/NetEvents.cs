/*
 * Builds the static event list from the events record loaded after login, one NetEvent per
 * property, and answers which announcements are currently due. Messages come from properties whose
 * names match a SystemLanguage name case-insensitively, with optional Item, Icon, Start and End
 * fields. AnnouncementCount and FirstAnnouncement skip seen events and those whose window does not
 * contain SyncTime.UtcNow.
 */
using PlayerIOClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class NetEvents
{
    public static List<NetEvent> events;

    internal static void LoadFromDatabaseObject(DatabaseObject obj)
    {
        string[] names = Enum.GetNames(typeof(SystemLanguage));
        SystemLanguage[] values = (SystemLanguage[])Enum.GetValues(typeof(SystemLanguage));
        List<string> languageList = new List<string>();

        // Lower-cased names keep the same indexes as values, so a match maps straight to its enum
        // value; key "French" becomes "french" and picks SystemLanguage.French.
        for (int i = 0; i < names.Length; i++)
        {
            languageList.Add(names[i].ToLower());
        }

        // Replaced on each load, so seen flags from earlier events are not kept.
        events = new List<NetEvent>();

        foreach (var property in obj.Properties)
        {
            DatabaseObject eventObject = obj.GetObject(property);
            Dictionary<SystemLanguage, string> message = new Dictionary<SystemLanguage, string>();
            // Defaults give item -1, an empty icon and a window from MinValue to MaxValue, so an
            // event without Start or End is always in range.
            int itemId = -1;
            string icon = "";
            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MaxValue;

            foreach (var key in eventObject.Properties)
            {
                // compare keys with available languages
                string lower = key.ToLower();
                int index = languageList.IndexOf(lower);
                if (index >= 0)
                {
                    message.Add(values[index], eventObject.GetString(key));
                }
            }

            if (eventObject.Contains("Item"))
                itemId = eventObject.GetInt("Item");
            if (eventObject.Contains("Icon"))
                icon = eventObject.GetString("Icon");
            if (eventObject.Contains("Start"))
                start = eventObject.GetDateTime("Start");
            if (eventObject.Contains("End"))
                end = eventObject.GetDateTime("End");

            // Ensures an English entry whenever any message exists, so GetMessage's English
            // fallback finds text; the copy is whichever message the dictionary enumerates first.
            if (message.Count > 0 && !message.ContainsKey(SystemLanguage.English))
            {
                // no english?
                // just set first message we find.
                Dictionary<SystemLanguage, string>.ValueCollection.Enumerator enumerator = message.Values.GetEnumerator();
                enumerator.MoveNext();
                var first = enumerator.Current;
                message[SystemLanguage.English] = first;
            }

            NetEvent e = new NetEvent()
            {
                id = property,
                start = start,
                end = end,
                messageByLanguage = message,
                item = itemId,
                icon = icon
            };
            events.Add(e);
        }

        // notify main screen that announcement might need to be shown.
        if (GameData.instance != null && !GameData.instance.hideAnnouncement)
            GUIMainScreen.showAnnouncement = true;
    }

    /// <summary>
    /// Counts unseen events whose window contains now, inclusive at both ends; returns 0 before any
    /// load.
    /// </summary>
    public static int AnnouncementCount()
    {
        if (events == null)
            return 0;

        int count = 0;
        for (int i = 0; i < events.Count; ++i)
        {
            if (events[i].seen)
                continue;
            if (SyncTime.UtcNow < events[i].start || SyncTime.UtcNow > events[i].end)
                continue;
            ++count;
        }
        return count;
    }

    /// <summary>
    /// Returns the first such event in load order, or null.
    /// </summary>
    public static NetEvent FirstAnnouncement()
    {
        if (events == null)
            return null;
        for (int i = 0; i < events.Count; ++i)
        {
            if (events[i].seen)
                continue;
            if (SyncTime.UtcNow < events[i].start || SyncTime.UtcNow > events[i].end)
                continue;
            return events[i];
        }
        return null;
    }
}
