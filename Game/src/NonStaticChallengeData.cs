/// <summary>
/// Runtime progress of one challenge, found by id. The static refreshAll makes every challenge read
/// as needing refresh while it is true, and index -1 means not yet looked up.
/// </summary>
public class NonStaticChallengeData : NonStaticData
{
	internal static bool refreshAll = true;
	internal int score;
	internal int oldCumulativeScore;
	internal float time = -1;
	internal bool newlyCompleted;
	internal bool animateStar;
	internal bool active = true;
	internal bool rewarded;
	internal int index = -1;
	internal bool refresh = true;
}
