/*
 * A store offer that trades a cost for amounts of base and premium currency. Both Refresh
 * overloads write the same values into a store panel. The overload taking i adds i to every key,
 * so several offers can fill numbered slots on one panel. The button is bound to
 * PurchaseClickCallback, and PurchaseSuccess logs analytics and adds both amounts to GameData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CurrencyExchange : SimplePurchasableData {
	public int baseCurrencyAmount;
	public int premiumCurrencyAmount;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef descriptionEntry;
	
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef icon;
	protected override Transform CreateIfValid()
	{
		return (Transform)UnityEngine.Object.Instantiate(AssetManager.GetAsset<Transform>("StoreEntry"));
	}
	
	public void Refresh(Transform t, int i)
	{
		if (t == null)
		{
			return;
		}
				
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		// Keys carry the slot number; for example, i = 2 gives "icon_2" and "single_2_toggle".
		replacements["single_" + i +"_toggle"] = true;
		replacements["icon_" + i] = icon;
		replacements["header_" + i] = headerEntry;
		replacements["description_long_" + i + "_toggle"] = false;
		replacements["description_" + i + "_toggle"] = true;
		replacements["button_" + i] = new MUIButton.ButtonReplacementData(PurchaseClickCallback, null);
		// The base amount is shown when it is positive, otherwise the premium amount. Example:
		// base 0 and premium 50 gives 50.
		if (baseCurrencyAmount > 0)
		{
			replacements["description_" + i] = Util.GetLocalizedString(descriptionEntry, baseCurrencyAmount.ToString("N0", GameData.instance.nfi));
		}
		else
		{
			replacements["description_" + i] = Util.GetLocalizedString(descriptionEntry, premiumCurrencyAmount.ToString("N0", GameData.instance.nfi));
		}
		
		// The cost text shows the base cost when it is positive, otherwise the premium cost.
		if (baseCost > 0)
		{
			replacements["cost_" + i] = baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacements["cost_" + i] = premiumCost.ToString("N0", GameData.instance.nfi);
		}

		// Both currency toggles can be true at once, while the cost text shows only the base cost.
		replacements["base_"+i+"_toggle"] = baseCost > 0;
		replacements["premium_"+i+"_toggle"] = premiumCost > 0;
		replacements["deal_"+i+"_toggle"] = discount > 0;
		Util.DoReplacements(t, replacements);
	}
	
	public override void Refresh(Transform t)
	{
		if (t == null)
		{
			return;
		}
				
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["single_toggle"] = true;
		replacements["icon"] = icon;
		replacements["header"] = headerEntry;
		replacements["description_long_toggle"] = false;
		replacements["description_toggle"] = true;
		replacements["button"] = new MUIButton.ButtonReplacementData(PurchaseClickCallback, null);
		if (baseCurrencyAmount > 0)
		{
			replacements["description"] = Util.GetLocalizedString(descriptionEntry, baseCurrencyAmount.ToString("N0", GameData.instance.nfi));
		}
		else
		{
			replacements["description"] = Util.GetLocalizedString(descriptionEntry, premiumCurrencyAmount.ToString("N0", GameData.instance.nfi));
		}
		
		if (baseCost > 0)
		{
			replacements["cost"] = baseCost.ToString("N0", GameData.instance.nfi);
		}
		else
		{
			replacements["cost"] = premiumCost.ToString("N0", GameData.instance.nfi);
		}

		replacements["base_toggle"] = baseCost > 0;
		replacements["premium_toggle"] = premiumCost > 0;
		replacements["deal_toggle"] = discount > 0;
		Util.DoReplacements(t, replacements);
	}
	
	public override void PurchaseSuccess()
	{
		Analytics.Event("ItemPurchase." + displayName);
		EVTALIALogin.LogPurchase(displayName, id, 1, true);
		// Both amounts are added, even though the description shows only one of them.
		GameData.instance.baseCurrency += baseCurrencyAmount;
		GameData.instance.premiumCurrency += premiumCurrencyAmount;
		MUISounds.instance.PlayUISound(GUIStoreScreen.instance.purchaseSuccess);
	}
}
