/*
 * Describes one announcement: a header, a description, an icon, an item bundle, and a State that
 * defaults to onceEver.
 */
using UnityEngine;
using System;

[Serializable]
public class Announcement : ManagedEntry
{
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef headerEntry;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef descriptionEntry;
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef icon;
	[RequireType(typeof(MultipleItems))]
	public ManagedEntryRef items;
	public State state = State.onceEver;
}
