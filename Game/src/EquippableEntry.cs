/*
 * A store item that, once owned, can be equipped into an equipment slot. Refresh picks the text
 * and button by owned count. An unowned item shows its price and buys through
 * PurchaseClickCallback. An owned item hides the price and equips through EquipClickCallback. A
 * successful purchase also equips the item at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EquippableEntry : SimplePurchasableData {
	[RequireType(typeof(EquippableSlot))]
	public ManagedEntryRef slot;
	public string description;
	[RequireType(typeof(Texture2D))]
	public AssetManagerRef icon;
	[RequireType(typeof(GameObject))]
	public AssetManagerRef prefab;
	
	protected override Transform CreateIfValid()
	{
		// The entry's own prefab is used when one is set; otherwise the shared default panel is
		// used.
		if (prefab != (AssetManagerRef)null && prefab != (AssetManagerRef)string.Empty)
		{
			return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>(prefab));
		}
		else
		{
			return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("EquippableEntry"));
		}
	}
	
	public override void Refresh(Transform t)
	{
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["icon"] = icon;
		string text = "Unlock";
		int count = InventoryManager.instance.GetItemCount(item.id);
		string checkmark = string.Empty;
		if (count != 0)
		{
			// Compares the slot's current contents with this item, so an owned item is labelled as
			// already active or as ready to activate.
			if ((ManagedEntryRef)EquipmentManager.instance.equipmentSlots[slot.id].Get() == item)
			{
				text = "Currenly Active";
			}
			else
			{
				text = "Activate";
			}
			// money_icon is shown only for items not yet owned, beside the price.
			checkmark = "mui_hide";
		}
		else
		{
			checkmark = "mui_show";
		}
		replacements["header"] = text;
		replacements["description"] = description;
		replacements["money_icon"] = checkmark;
		var replacementPrice = baseCost.ToString();
		if (count != 0) replacementPrice = string.Empty;
		replacements["price"] = replacementPrice;
		// The callback is chosen by ownership, and the entry itself is passed as the button's
		// data.
		replacements["button"] = new MUIButton.ButtonReplacementData(count != 0 ? (MUICallback)EquipClickCallback : PurchaseClickCallback, this);
		Util.DoReplacements(t, replacements);
	}
	
	/// <summary>
	/// An owned item's button puts it in its slot, without charging or adding one.
	/// </summary>
	void EquipClickCallback(MUIElement element)
	{
		EquipmentManager.instance.equipmentSlots[slot.id].Set(item);
		RefreshEntries(element);
	}
	
	public override void PurchaseSuccess()
	{
		Analytics.Event("ItemPurchase." + displayName);
		EVTALIALogin.LogPurchase(displayName, id, 1, true);
		EquipmentManager.instance.equipmentSlots[slot.id].Set(item);
		MUISounds.instance.PlayUISound(GUIStoreScreen.instance.purchaseSuccess);
	}
}
