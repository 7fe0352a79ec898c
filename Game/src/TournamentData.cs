/*
 * A serializable container holding the array of tournament entries.
 */
using UnityEngine;

// ------------------------------------------------------------------------
[System.Serializable]
public class TournamentData 
{
	public TournamentEntry[] entries;
}
