/*
 * Holds ChallengeEntry references by id, deserialized from data.
 */
using System;

[Serializable]
public class ChallengesListData
{
	[RequireType(typeof(ChallengeEntry))]
	public ManagedEntryRef[] entries;
}
