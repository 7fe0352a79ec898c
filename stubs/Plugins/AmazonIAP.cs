// Stand-in for the Prime31 Amazon in-app purchasing plug-in (AmazonIAP, AmazonIAPManager,
// AmazonReceipt, AmazonItem). The item data request succeeds, but no purchase is paid here: every
// purchase fails unless a test's own call has set the next one to succeed. Events arrive on the
// next frame, as the native side's would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AmazonIAP
{
	static bool nextPurchaseSucceeds;

	/// <summary>
	/// For tests only: whether the next purchase succeeds (once; later ones fail again).
	/// </summary>
	public static void TestSetNextPurchaseSucceeds(bool succeeds)
	{
		nextPurchaseSucceeds = succeeds;
	}

	/// <summary>
	/// Every sku asked for is reported available.
	/// </summary>
	public static void initiateItemDataRequest(string[] skus)
	{
		List<AmazonItem> items = new List<AmazonItem>();
		foreach (string sku in skus)
			items.Add(new AmazonItem(sku));
		NextFrame.Run(() => AmazonIAPManager.RaiseItemDataRequestFinished(new List<string>(), items));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		Debug.Log("AmazonIAP: purchase " + sku);
		bool succeeds = nextPurchaseSucceeds;
		nextPurchaseSucceeds = false;
		if (!succeeds)
		{
			NextFrame.Run(() => AmazonIAPManager.RaisePurchaseFailed("Payment declined: no billing service here"));
			return;
		}
		AmazonReceipt receipt = new AmazonReceipt(sku, "local." + Guid.NewGuid().ToString("N"));
		NextFrame.Run(() => AmazonIAPManager.RaisePurchaseSuccessful(receipt));
	}
}

public class AmazonIAPManager
{
#pragma warning disable 67 // the item data request succeeds: its failed event stays silent
	public static event Action itemDataRequestFailedEvent;
#pragma warning restore 67
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;

	internal static void RaiseItemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		if (itemDataRequestFinishedEvent != null) itemDataRequestFinishedEvent(unavailableSkus, availableItems);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}

	internal static void RaisePurchaseSuccessful(AmazonReceipt receipt)
	{
		if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(receipt);
	}
}

public class AmazonReceipt
{
	public string sku { get; private set; }
	public string token { get; private set; }

	internal AmazonReceipt(string sku, string token)
	{
		this.sku = sku;
		this.token = token;
	}

	public override string ToString()
	{
		return "<AmazonReceipt> sku: " + sku + ", token: " + token;
	}
}

public class AmazonItem
{
	public string sku { get; private set; }

	internal AmazonItem(string sku)
	{
		this.sku = sku;
	}
}
