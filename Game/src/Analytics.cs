/*
 * Sends app lifecycle, crash, screen, custom-event and error-log data to Flurry and Localytics,
 * and starts the other tracking plugins with IDs from MasterObject.build. Crash detection relies
 * on a persisted "closed cleanly" flag: SetOpen clears it when a session starts or resumes, and
 * SetClosed sets it on pause or exit. DetectCrash reads that flag at startup, before it is reset.
 * HandleLog takes Unity log callbacks, drops non-errors, known noise and repeats, shortens the
 * stack trace, and reports the result as an event. Shared static dictionaries are cleared and
 * refilled on each call, so they hold only the latest event's data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Analytics
{
    private static GoogleBinding google = null;
    private const string SuccessfullyClosed = "SuccessfullyClosed";
    private const string crashCount = "CrashCount";

    private static Dictionary<string, object> data = new Dictionary<string, object>();
    static int logCount = 0;
    /// <summary>
    /// Keys are log messages already reported. It is created lazily on the first HandleLog call and
    /// never emptied, so each message is reported once per run.
    /// </summary>
    static Dictionary<string, int> LogThrottler;
    static Dictionary<string, object> LogParams = new Dictionary<string, object>();
    /// <summary>
    /// Set by the dialog's second button, after which no more error dialogs appear for the rest of
    /// the run.
    /// </summary>
    private static bool Squelch = false;

    public static void SetClosed()
    {
        EncryptedPlayerPrefs.SetBool(SuccessfullyClosed, true);
        PlayerPrefs.Save();
    }

    public static void SetOpen()
    {
        EncryptedPlayerPrefs.SetBool(SuccessfullyClosed, false);
        PlayerPrefs.Save();
    }

    public static void DetectCrash()
    {
        // A missing flag counts as a clean exit, so the very first launch is not counted as a
        // crash.
        bool lastExitUnsuccessful = !EncryptedPlayerPrefs.GetBool(SuccessfullyClosed, true);
        int prevCrashCount = PlayerPrefs.GetInt(crashCount, 0);
        if (lastExitUnsuccessful)
        {
            prevCrashCount++;
            GeneratedPlugin.DebugLogError("Did we crash last time?");
        }
        else
        {
            // A clean exit resets the streak, so the stored count is the number of consecutive
            // unclean exits.
            prevCrashCount = 0;
        }

        PlayerPrefs.SetInt(crashCount, prevCrashCount);
        if (prevCrashCount > 0)
        {
            Event(crashCount, Bucketize(prevCrashCount, AnalyticsManager.defaultBuckets));
        }
        // This marks the new session open, and its PlayerPrefs.Save also persists the crash count
        // set above.
        SetOpen();
    }

    public static void StartLocalytics()
    {
        LocalyticsAndroid.startSession(MasterObject.build.localytics);
    }

    public static void StartFlurry()
    {
        FlurryAndroid.onStartSession(MasterObject.build.flurry, false, false);
    }

    public static void StartSponsorPay()
    {
        if (SponsorPayPluginMonoBehaviour.PluginInstance != null)
        {
            SponsorPayPluginMonoBehaviour.PluginInstance.Start(MasterObject.build.sponsorPayID,
                                                                  "1234", string.Empty);
        }
        else
        {
            GeneratedPlugin.DebugLogError("no sponsorpay monobehavior to start!");
        }
    }

    public static void StartHasOffers()
    {
        HasOffersPlugin.Init(MasterObject.build.hasOffersAdvertiserID, MasterObject.build.hasOffersConversionKey);
        HasOffersPlugin.TrackInstall();
    }

    public static void StartTapjoy()
    {
        TapjoyPlugin.RequestTapjoyConnect(MasterObject.build.tapJoyAppID, MasterObject.build.tapJoyAppSecretKey);
    }

    public static void StartGoogle()
    {
    }

    public static void StartFuse()
    {
    }

    public static void PauseOrExit()
    {
        // Pairs with Resume, which reopens the flag and starts a new Localytics session.
        LocalyticsAndroid.endSession();
        SetClosed();
    }

    public static void Resume()
    {
        SetOpen();
        StartLocalytics();
        HasOffersPlugin.TrackOpen();
    }

    public static void Event(string eventName)
    {
        FlurryAndroid.logEvent(eventName, false);
        LocalyticsAndroid.tagEvent(eventName);
    }

    /// <summary>
    /// Converts each value to text with ToString, and empty strings become "None". The same string
    /// map goes to both Flurry and Localytics.
    /// </summary>
    public static void Event(string eventName, Dictionary<string, object> parameters)
    {
        Dictionary<string, string> convertParams = new Dictionary<string, string>();
        foreach (KeyValuePair<string, object> kvp in parameters)
        {
            string val = kvp.Value.ToString();
            if (string.IsNullOrEmpty(val))
            {
                convertParams[kvp.Key] = "None";
            }
            else
            {
                convertParams[kvp.Key] = val;
            }
        }
        FlurryAndroid.logEvent(eventName, convertParams, false);
        LocalyticsAndroid.tagEventWithAttributes(eventName, convertParams);
    }

    public static void Event(string eventName, string dataStuff)
    {
        if (string.IsNullOrEmpty(dataStuff))
        {
            Event(eventName);
        }
        else
        {
            // The shared dictionary is cleared first so that only the "data" entry is sent.
            data.Clear();
            data.Add("data", dataStuff);
            Event(eventName, data);
        }
    }

    public static void Screen(string screenName)
    {
        LocalyticsAndroid.tagScreen(screenName);
        // Each screen is also logged as an ordinary event named "Screen:" plus its name.
        Event("Screen:" + screenName);
    }

    internal static void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (LogThrottler == null)
        {
            LogThrottler = new Dictionary<string, int>();
        }

        // Only errors, asserts and exceptions are processed further.
        if (type == LogType.Log || type == LogType.Warning)
        {
            return;
        }

        if (logString.Contains("Cannot change GameObject hierarchy while activating or deactivating the parent."))
        {
            return;
        }

        if (logString.Contains("Trying to reload asset from disk that is not stored on disk"))
        {
            return;
        }

        if (logString.Contains("!go.IsActive() || !go.GetTag() != 0"))
        {
            return;
        }

        string[] LINE = { "\n" };
        string[] EDGE = { " (at " };
        string[] SLASH = { "/" };

        string[] stackLines = stackTrace.Split(LINE, StringSplitOptions.RemoveEmptyEntries);

        string shortenedStackTrace = string.Empty;
        bool failedShortening = false;
        // A Unity line such as "Foo.Bar () (at Assets/Scripts/Foo.cs:42)" splits into "Foo.Bar ()"
        // and "Assets/Scripts/Foo.cs:42)". Keeping the last path part without its brackets adds
        // "Foo.Bar ()Foo.cs:42 ". Lines without " (at" are skipped.
        foreach (var line in stackLines)
        {
            if (!line.Contains(" (at"))
            {
                continue;
            }

            var xS = line.Split(EDGE, StringSplitOptions.RemoveEmptyEntries);
            if (xS.Length < 2)
            {
                failedShortening = true;
                break;
            }
            shortenedStackTrace += xS[0];
            var xS2 = xS[1].Split(SLASH, StringSplitOptions.RemoveEmptyEntries);
            if (xS2.Length == 0)
            {
                failedShortening = true;
                break;
            }
            string fileLineNum = xS2[xS2.Length - 1];
            fileLineNum = fileLineNum.Replace("(", string.Empty);
            fileLineNum = fileLineNum.Replace(")", string.Empty);
            shortenedStackTrace += fileLineNum + " ";
        }
        if (failedShortening)
        {
            // If any line cannot be split, the whole raw trace is sent instead, marked with a
            // prefix.
            shortenedStackTrace = "PFAIL " + stackTrace;
        }

        // Repeated messages are dropped, and after 1000 distinct ones every later error is dropped
        // too.
        if (LogThrottler.ContainsKey(logString) || LogThrottler.Count >= 1000)
        {
            //no need to report the same error over and over.
            return;
        }
        LogThrottler[logString] = 1;
        logCount++;

        if (DialogManager.instance != null && GeneratedBuildData.instance.type != BuildMode.release) // log to player device
        {
            // Because && binds tighter than ||, this is true on any non-editor platform, and in
            // the editor only for exceptions.
            if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor ||
                   type == LogType.Exception) //any exception
            {
                if (!Squelch)
                {
                    //truncate string length so it fits in the dialog
                    string trace = stackTrace;
                    if (trace.Length > 512)
                    {
                        trace = trace.Substring(0, 512) + "...";
                    }

                    DialogManager.instance.DoTwoButtonDialog(trace, type.ToString() + ":" + logString, ErrorDialogOK, "OK", ErrorDialogCancel, "Squelch");
                }
            }
        }

        LogParams.Clear();
        if (!string.IsNullOrEmpty(logString))
        {
            LogParams["logString"] = logString;
        }

        if (!string.IsNullOrEmpty(shortenedStackTrace))
        {
            LogParams["stackTrace"] = shortenedStackTrace;
        }
        // The event name is the log type in upper case, such as "ERROR" or "EXCEPTION". Empty
        // message or trace entries are left out.
        Event(type.ToString().ToUpper(), LogParams);

        // The tag uses the shortened trace if there is one, otherwise the message, otherwise
        // "None".
        string errorTag = "None";
        if (!string.IsNullOrEmpty(shortenedStackTrace))
        {
            errorTag = shortenedStackTrace;
        }
        else if (!string.IsNullOrEmpty(logString))
        {
            errorTag = logString;
        }
        AnalyticsManager.LevelAndSessionEvent(type.ToString().ToUpper(), errorTag);
    }


    public static void SetGoogleCookieFromPlayerPrefs(int numPlays, long firstTimePlayed, long lastTimePlayed)
    {
        if (google != null)
        {
            google.TimeFirstPlayed = firstTimePlayed;
            google.TimeLastPlayed = lastTimePlayed;
            google.NumPlays = numPlays;
        }
    }

    public static void ErrorDialogOK(MUIElement element)
    {
        DialogManager.instance.CloseDialog(true);
    }

    public static void ErrorDialogCancel(MUIElement element)
    {
        Squelch = true;
        DialogManager.instance.CloseDialog(true);
    }

    /// <summary>
    /// Splits 0 to max into five equal ranges. For example, 3.7 with max 10 gives (int)(1.85) = 1,
    /// so the result is "2.0 to 4.0". Negative values, exactly 0 and values at or above max get
    /// their own labels.
    /// </summary>
    public static string FiveBucketRange(float inVal, float max)
    {
        if (inVal < 0.0f)
        {
            return "less than 0";
        }
        if (inVal == 0.0f)
        {
            return "0";
        }
        if (inVal >= max)
        {
            return "greater or equal to " + max.ToString("0.0");
        }

        int result = (int)(inVal * 5.0f / max);
        return ((result / 5.0f) * max).ToString("0.0") + " to " + ((result + 1) / 5.0f * max).ToString("0.0");
    }

    /// <summary>
    /// Expects buckets in ascending order. Each entry closes a range that starts just above the
    /// previous entry. With {1, 2, 5, 10}, 0 gives "&lt; 1", 1 gives "1", 2 gives "2" and 4 gives
    /// "3-5".
    /// </summary>
    public static string Bucketize(int inVal, int[] buckets)
    {
        if (inVal < buckets[0])
        {
            return "< " + buckets[0].ToString();
        }

        for (int i = 0; i < buckets.Length - 1; i++)
        {
            int cLower = buckets[i];
            int lower = cLower;
            if (i > 0)
            {
                cLower = buckets[i - 1];
                lower = cLower + 1;
            }

            if (inVal <= buckets[i])
            {
                int diff = buckets[i] - lower;
                // A range holding a single number is shown as that number, not as "n-n".
                if (diff == 0)
                {
                    return buckets[i].ToString();
                }
                return lower.ToString() + "-" + buckets[i].ToString();
            }
        }
        return buckets[buckets.Length - 1] + "+";
    }
}
