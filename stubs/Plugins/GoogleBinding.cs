// Stand-in for the Google Analytics binding plug-in (GoogleBinding): the epoch time is the real
// clock; the play counters are only kept.

public class GoogleBinding
{
	public long TimeFirstPlayed { get; set; }
	public long TimeLastPlayed { get; set; }
	public int NumPlays { get; set; }

	/// <summary>
	/// Seconds since 1 January 1970 UTC.
	/// </summary>
	public static long GetEpochTime()
	{
		return System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
