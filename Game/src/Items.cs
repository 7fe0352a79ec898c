/*
 * Store list entry showing several purchasable count entries on one prefab instance. Refresh walks
 * ids in order and fills elements suffixed with each entry's index i: icon, header, description,
 * purchase button, price, currency toggles, owned count and an optional prize button. Each entry
 * gets a fresh replacement dictionary applied to the same transform.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Items : ListEntryData
{
	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef[] ids;

    protected override Transform CreateIfValid()
    {
        return (Transform)Object.Instantiate(AssetManager.GetAsset<Transform>("PurchasableCountEntry"));
    }
	
	public override void Refresh(Transform t)
	{
		if (t == null)
			return;
			
		for (int i = 0; i < ids.Length; ++i)
		{
			PurchasableCountEntry info = JsonManager.GetItem<PurchasableCountEntry>((int)ids[i]);
            Dictionary<string, object> replacements = new Dictionary<string, object>();
            
            replacements["icon" + i] = info.icon;
			// Amounts above 1 use the plural header, with the amount formatted through
			// GameData.instance.nfi; 1 or less uses the singular header.
			if (info.amount > 1)
				replacements["header" + i] = Util.GetLocalizedString( info.pluralHeaderEntry, info.amount.ToString( "N0", GameData.instance.nfi ) );
			else
            	replacements["header" + i] = info.headerEntry;
            	
            replacements["description" + i] = info.descriptionEntry;
            
            replacements["button"+i] = new MUIButton.ButtonReplacementData(new MUICallback(info.PurchaseClickCallback), info);
            
            // The premium price takes precedence when both prices are set.
            if (info.premiumCost > 0)
            	replacements["price" + i] = info.premiumCost.ToString("N0", GameData.instance.nfi);
			else
				replacements["price" + i] = info.baseCost.ToString("N0", GameData.instance.nfi);
				
			replacements["premium" + i + "_toggle"] = info.premiumCost > 0;
			replacements["base" + i + "_toggle"] = info.baseCost > 0;

            // The owned count is padded to three digits, so 7 shows as "007".
            replacements["count" + i] = InventoryManager.instance.GetItemCount(info.item.id).ToString("D3");
            
			BoxContents bc = null;
			
			// A mysteryBox reference of 0 means no box, which hides the prize button.
			if (info.mysteryBox != (ManagedEntryRef)0)
				bc = JsonManager.GetItem<BoxContents>((int)info.mysteryBox);
				
			replacements["prize_button" + i + "_toggle"] = bc != null;
			
			if ( bc != null )
            	replacements["prize_button" + i] = new MUIButton.ButtonReplacementData(new MUICallback(info.ViewPrizesButton), bc);
			
            Util.DoReplacements(t, replacements);
		}
	}
}
