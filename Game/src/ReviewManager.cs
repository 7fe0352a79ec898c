/*
 * Keeps whether review prompts are enabled and the last ask time in the Saveable dictionary, and
 * asks for a review through EtceteraAndroid. Init sets initialized only on non-Amazon builds, so
 * AskForReview does nothing there.
 */
using UnityEngine;

public class ReviewManager : Saveable
{
    private static bool initialized = false;
    private static bool enableReviews = false;
    private static System.DateTime lastAskTimestamp = System.DateTime.MinValue;
    private const float hoursBetweenPrompts = 48;

    public static ReviewManager instance {
        get { return Singleton<ReviewManager>.instance; }
    }

    public override void Init()
    {
        if (MasterObject.build.amazonIAP)
            return;

        initialized = true;
    }

    public override void AddDefaults()
    {
        AddDictionaryValue("enableReviews", false);
        // Timestamps are stored as the DateTime.ToBinary value written as a string.
        AddDictionaryValue("lastAskTimestamp", System.DateTime.MinValue.ToBinary().ToString());
    }

    public override void Save()
    {
        SetDictionaryValue("enableReviews", enableReviews);
        SetDictionaryValue("lastAskTimestamp", lastAskTimestamp.ToBinary().ToString());
    }

    public override void Load()
    {
        enableReviews = (bool)GetDictionaryValue("enableReviews");
        
        long serializedDateTime = 0;
        // If the stored string does not parse as a long, the current value is kept.
        if (System.Int64.TryParse((string)GetDictionaryValue("lastAskTimestamp"), out serializedDateTime))
            lastAskTimestamp = System.DateTime.FromBinary(serializedDateTime);
    }

    public static void EnableReviews()
    {
        // Changes only memory; it is persisted the next time Save runs.
        enableReviews = true;
        Debug.Log("Enabled reviews.");
    }

    public static void AskForReview()
    {
        if (!initialized || !enableReviews)
            return;

        Debug.Log("Asking for review.");
        // The last argument is amazonIAP, which is false whenever this is reached, since Init
        // leaves initialized false on Amazon builds.
        EtceteraAndroid.askForReviewNow(
            Util.GetLocalizedString(CommonLocalizedStrings.instance.TitleAskForReview),
            Util.GetLocalizedString(CommonLocalizedStrings.instance.MessageAskForReview),
            MasterObject.build.amazonIAP
        );
    }
}
