/// <summary>
/// Runtime per-level state: played flags, best score, index (initially -1) and static current
/// level.
/// </summary>
public class NonStaticLevelData : NonStaticData
{
	internal static Level current = null;
	internal bool played = false;
	internal bool explosionPlayed = false;
	internal int bestScore = 0;
	internal int index = -1;
}
