/*
 * Holds gun fighter lists and finds one by display name, returning the first match or null.
 */
using UnityEngine;

[System.Serializable]
public class GunFighterListData
{
    public GunFighterList[] entries;
	
	public GunFighterList FindByDisplayName( string name )
	{
        foreach (GunFighterList p in this.entries)
        {
            if (p.displayName == name)
                return p;
        }
		
        return null;
	}
}
