// Stand-in for the Prime31 Google IAB plug-in (Google Play billing), which is not rebuilt: the
// store answers unpaid. A purchase succeeds only after a test's own call to GoogleIAB.SetPaying.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return "productId: " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;

	public override string ToString()
	{
		return "productId: " + productId;
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	static bool _paying;
	static readonly HashSet<string> _owned = new HashSet<string>();

	/// <summary>
	/// For tests only: whether the store takes payment (it does not by default).
	/// </summary>
	public static void SetPaying(bool paying)
	{
		_paying = paying;
	}

	public static void init(string publicKey)
	{
		GoogleIABManager.billingSupportedEvent?.Invoke();
	}

	/// <summary>
	/// Answers with the products asked for, and no purchases.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		var infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo { productId = sku, title = sku, price = "" });
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), infos);
	}

	public static void purchaseProduct(string sku)
	{
		if (!_paying)
		{
			GoogleIABManager.purchaseFailedEvent?.Invoke("the store is not paid: " + sku);
			return;
		}
		_owned.Add(sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		if (_owned.Remove(sku))
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned: " + sku);
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable items)
				foreach (object item in items)
					Debug.Log(item);
			else
				Debug.Log(obj);
		}
	}
}
