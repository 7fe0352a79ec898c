/*
 * Pairs a tournament rank with a multiple-items reward and its description text.
 */
using System;

public class NonStaticTournamentData : NonStaticData {
}

[Serializable]
public class TournamentReward {
    public int rank;

    [RequireType(typeof(MultipleItems))]
    public ManagedEntryRef rewardItem;

    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef description;
}
