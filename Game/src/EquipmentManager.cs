using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item equipped in each EquippableSlot of EquipmentData, keyed by slot id. Each slot is saved
/// with the other Saveables as the item id under EquipmentManager_ and the slot id, and starts on
/// the slot's default item.
/// </summary>
public class EquipmentManager : Saveable
{
	public static EquipmentManager instance
	{
		get
		{
			return Singleton<EquipmentManager>.instance;
		}
	}

	/// <summary>
	/// One slot's saved item id.
	/// </summary>
	public class EquipmentSlot
	{
		SaveDataInterface.DataEntry entry;

		public EquipmentSlot(SaveDataInterface.DataEntry entry)
		{
			this.entry = entry;
		}

		public ManagedEntryRef Get()
		{
			return (ManagedEntryRef)(int)entry.Get();
		}

		public void Set(ManagedEntryRef item)
		{
			entry.Set(item.id);
		}
	}

	public Dictionary<int, EquipmentSlot> equipmentSlots = new Dictionary<int, EquipmentSlot>();

	public override void AddDefaults()
	{
		equipmentSlots.Clear();
		EquipmentData data = (EquipmentData)JsonManager.GetJsonData(typeof(EquipmentData));
		if (data == null || data.entries == null)
		{
			return;
		}
		foreach (EquippableSlot slot in data.entries)
		{
			int defaultItem = slot.defaultItem != null ? slot.defaultItem.id : 0;
			equipmentSlots[slot.id] = new EquipmentSlot(AddDictionaryValue(slot.id.ToString(), defaultItem));
		}
	}
}
