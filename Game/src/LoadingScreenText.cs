/*
 * Holds lists of localized string references for loading screens, plus a container array.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingScreenText : ManagedEntry
{
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef[] text;
}

[Serializable]
public class LoadingScreenData
{
	public LoadingScreenText[] entries;
}
