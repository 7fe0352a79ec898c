/*
 * Serializable container holding the array of gun fighter definitions.
 */
using UnityEngine;

[System.Serializable]
public class GunFighterData
{
    public GunFighter[] entries;
}
