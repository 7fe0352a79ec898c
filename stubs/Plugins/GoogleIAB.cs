// Stand-in for the Prime31 Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo). Billing is supported and the inventory query succeeds, but no
// purchase is paid here: every purchase fails unless a test's own call has set the next one to
// succeed. Events arrive on the next frame, as the native side's would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	static bool nextPurchaseSucceeds;
	static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

	/// <summary>
	/// For tests only: whether the next purchase succeeds (once; later ones fail again).
	/// </summary>
	public static void TestSetNextPurchaseSucceeds(bool succeeds)
	{
		nextPurchaseSucceeds = succeeds;
	}

	public static void init(string publicKey)
	{
		NextFrame.Run(GoogleIABManager.RaiseBillingSupported);
	}

	/// <summary>
	/// Answers with the purchases owned and not yet consumed, and an entry per sku asked for.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			skuInfos.Add(new GoogleSkuInfo(sku));
			if (owned.ContainsKey(sku))
				purchases.Add(owned[sku]);
		}
		NextFrame.Run(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos));
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("GoogleIAB: purchase " + sku);
		string error = null;
		if (owned.ContainsKey(sku))
			error = "Item already owned";
		else if (!nextPurchaseSucceeds)
			error = "Payment declined: no billing service here";
		nextPurchaseSucceeds = false;
		if (error != null)
		{
			NextFrame.Run(() => GoogleIABManager.RaisePurchaseFailed(error));
			return;
		}
		GooglePurchase purchase = new GooglePurchase(sku, "local." + Guid.NewGuid().ToString("N"));
		owned[sku] = purchase;
		NextFrame.Run(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (owned.TryGetValue(sku, out purchase))
		{
			owned.Remove(sku);
			NextFrame.Run(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
		}
		else
		{
			NextFrame.Run(() => GoogleIABManager.RaiseConsumePurchaseFailed("Item not owned: " + sku));
		}
	}
}

public class GoogleIABManager
{
#pragma warning disable 67 // billing is supported and the query succeeds: the not-supported and failed events stay silent
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 67

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}

	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
	}
}

public class GooglePurchase
{
	public string productId { get; private set; }
	public string orderId { get; private set; }

	internal GooglePurchase(string productId, string orderId)
	{
		this.productId = productId;
		this.orderId = orderId;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }

	internal GoogleSkuInfo(string productId)
	{
		this.productId = productId;
	}
}
