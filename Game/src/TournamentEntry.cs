using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

// ------------------------------------------------------------------------
[System.Serializable]
public class TournamentEntry : ManagedEntry
{
	[System.NonSerialized]
	NonStaticTournamentData _nonStaticData;

	// this is the level which a tournament is being played in
	[RequireType (typeof(Level))]
	public ManagedEntryRef level;
	[DateTimeField (dateOnly = true)]
	public string startDate;
	// for how many days it is displayed (0 == once)
	public int repeatDays;

	// how much rewewards does the first rank gain
	public TournamentReward[] rankEntries;
	// how much rewewards does a certain percentile gain
	public TournamentReward[] percentileEntries;
	// if no rewewards match, this is the fallback
	[RequireType (typeof(MultipleItems))]
	public ManagedEntryRef defaultReward;

	// used when dynamically computing rankings. any player that gets one of these
	// scores is guaranteeed to rank in the tournament
	public int[] defaultScoreBrackets;


	// ------------------------------------------------------------------------
	// ------------------------------------------------------------------------
	internal NonStaticTournamentData nonStaticData
	{
		get 
		{
			if (_nonStaticData == null) 
				_nonStaticData = NonStaticData.FindById<NonStaticTournamentData> (id);
			return _nonStaticData;
		}
	}
}
