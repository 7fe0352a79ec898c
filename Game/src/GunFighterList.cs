/*
 * Serializable named list of references to gun fighter entries.
 */
using UnityEngine;

[System.Serializable]
public class GunFighterList : ManagedEntry
{
	[RequireType(typeof(GunFighter))]
    public ManagedEntryRef[] ids;
}
