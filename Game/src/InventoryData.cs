/*
 * Defines item records and the starting inventory. Item, EquippableItem and EquippableSkin extend
 * ManagedEntry, so each has an id and a displayName, and they link to assets through
 * AssetManagerRef fields and to other entries through ManagedEntryRef fields. ItemListing pairs an
 * item id with a count, and InventoryData lists those alongside two starting currency amounts.
 */
using UnityEngine;

[System.Serializable]
public class ItemListing {
	
	[RequireType(typeof(Item))]
	public ManagedEntryRef id;
	
	public int numberOfItems;

	public ItemListing() {
		id = new ManagedEntryRef();
		// The count defaults to 1, so a listing made without arguments stands for a single item.
		numberOfItems = 1;
	}
	
	public ItemListing(int idIn, int numberOfItemsIn) {
		// Uses ManagedEntryRef's implicit int conversion, so ItemListing(5, 3) stores a new ref
		// with id 5 and a count of 3.
		id = (ManagedEntryRef)idIn;
		numberOfItems = numberOfItemsIn;
	}
}

[System.Serializable]
public class Item : ManagedEntry {
	[RequireType(typeof(Transform))]
	public AssetManagerRef prefab;
}

[System.Serializable]
public class EquippableSkin : EquippableItem {
	
	[RequireType(typeof(Transform))]
	public AssetManagerRef skin;
	
	[RequireType(typeof(Texture2D))]
	public AssetManagerRef texture;
	
	[RequireType(typeof(Material))]
	public AssetManagerRef material;
	
	[RequireType(typeof(Material))]
	public AssetManagerRef material_alt;
	
	[RequireType(typeof(Mesh))]
	public AssetManagerRef mesh;
	
	[RequireType(typeof(Mesh))]
	public AssetManagerRef mesh_alt;
	
	[RequireType(typeof(EquippableItem))]
	public ManagedEntryRef SecondarySkin;
}

[System.Serializable]
public class EquippableItem : Item {
	[RequireType(typeof(EquippableSlot))]
	public ManagedEntryRef slot;
}

[System.Serializable]
public class EquippableSlot : ManagedEntry {
	[RequireType(typeof(EquippableItem))]
	public ManagedEntryRef defaultItem;
}

[System.Serializable]
public class InventoryData {
	
	[RequireType(typeof(Item))]
	public ItemListing[] defaultItems;
	
	public int defaultBaseCurrency;
	
	public int defaultPremiumCurrency;
}
