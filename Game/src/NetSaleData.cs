/*
 * Keeps a static map from item id to a timed sale price, filled from the sales record after login
 * and queried by CheckForSalePrice. Each record needs an Item id and a Price string marked with $
 * for a base cost or * for a premium cost; records missing either are dropped. A lookup succeeds
 * only while SyncTime.UtcNow lies between the sale's start and end, both inclusive.
 */
using PlayerIOClient;
using System;
using System.Collections.Generic;

public class SaleData
{
    public int itemId;
    public DateTime start;
    public DateTime end;
    public int baseCost;
    public int premiumCost;

    public SaleData(int id, DateTime start, DateTime end, int baseCost, int premiumCost)
    {
        this.itemId = id;
        this.start = start;
        this.end = end;
        this.baseCost = baseCost;
        this.premiumCost = premiumCost;
    }
}

public class NetSaleData
{
    /// <summary>
    /// Cleared and refilled on every load; sales are keyed by item, so two records for one item
    /// make Add throw.
    /// </summary>
    private static Dictionary<int, SaleData> sales = new Dictionary<int, SaleData>();

    internal static void LoadFromDatabaseObject(DatabaseObject obj)
    {
        sales.Clear();

        foreach (var property in obj.Properties)
        {
            DatabaseObject SaleDataObject = obj.GetObject(property);
            DateTime start = DateTime.MinValue;
            DateTime end = DateTime.MaxValue;
            int itemId = -1;

            int baseCost = 0;
            int premiumCost = 0;
            bool parsedProperly = false;

            if (SaleDataObject.Contains("Item"))
                itemId = SaleDataObject.GetInt("Item");
            if (SaleDataObject.Contains("Start"))
                start = SaleDataObject.GetDateTime("Start");
            if (SaleDataObject.Contains("End"))
                end = SaleDataObject.GetDateTime("End");
            if (SaleDataObject.Contains("Price"))
            {
                string priceString = SaleDataObject.GetString("Price");
                parsedProperly = ParsePrice(priceString, out baseCost, out premiumCost);
            }

            if (itemId != -1 && parsedProperly)
            {
                sales.Add(itemId, new SaleData(itemId, start, end, baseCost, premiumCost));
            }

        }
    }

    /// <summary>
    /// The marker may lead or trail and surrounding spaces are trimmed; only the matching cost is
    /// set, the other stays 0. Example: " * 50" trims to "* 50", then to "50", giving premiumCost
    /// 50 and baseCost 0, while "50" with no marker returns false.
    /// </summary>
    static bool ParsePrice(string price, out int baseCost, out int premiumCost)
    {
        premiumCost = 0;
        baseCost = 0;
        price = price.Trim();
        if (price.StartsWith("$")|| price.EndsWith("$"))
        {
            price = price.Trim(new char[]{'$', ' '});
            if (int.TryParse(price, out baseCost))
                return true;            
            else
                return false;
        }
        else if (price.StartsWith("*") || price.EndsWith("*"))
        {
            price = price.Trim(new char[] {'*', ' '});
            if (int.TryParse(price, out premiumCost))
                return true;
            else
                return false;
        }
        else
        {
            return false;
        }       
    }

    // returns false if no valid sales 
    internal static bool CheckForSalePrice(int itemId, out int baseCost, out int premiumCost)
    {
        SaleData saleData;

        //empty dictionary = no valid sales. 
        
        if (sales.TryGetValue(itemId, out saleData))
        {
            // Both bounds are inclusive; a sale outside its window, like a missing one, returns
            // false with both costs 0.
            if (saleData.start <= SyncTime.UtcNow && saleData.end >= SyncTime.UtcNow)
            {
                baseCost = saleData.baseCost;
                premiumCost = saleData.premiumCost;
                return true;
            }
            else
            {
                //we have no sale data in the dictionary for this date.
                baseCost = 0;
                premiumCost = 0;
                return false;
            }

        }
        else
        {
            baseCost = 0;
            premiumCost = 0;
            return false;
        }
    }
}
