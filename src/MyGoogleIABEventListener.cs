/*
 * Unity component that listens to the Prime31 Google billing events while it is enabled and turns
 * completed purchases into game rewards. When billing setup succeeds, it asks for inventory for a
 * fixed list of fifteen product IDs, and only logs what comes back. A successful purchase is
 * matched against those same IDs: each match passes a reward code to GameEngine.PurchaseCorns and
 * then asks for that product to be consumed. A failed purchase sends "FAIL" through the same call.
 * The remaining events only write to the log.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class MyGoogleIABEventListener : MonoBehaviour {
	/// <summary>
	/// Each handler added here is removed in OnDisable, so the static manager events stop calling
	/// this object once it is disabled or destroyed. A new handler has to go into both lists.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent	;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}


	/// <summary>
	/// Runs only after billing is reported as supported, so the inventory query never starts
	/// without working billing. This ID list has to stay in step with the IDs tested in
	/// purchaseSucceededEvent.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log(GetType().ToString() + "billingSupportedEvent");
		string[] skus = new string[]
		{
			"gemquestsuperhero_2000coins",
			"gemquestsuperhero_5000coins",
			"gemquestsuperhero_12000coins",
			"gemquestsuperhero_21000coins",
			"gemquestsuperhero_32000coins",
			"gemquestsuperhero_45000coins",
			"gemquestsuperhero_99999coins",
			"gemquestsuperhero_199999coins",
			"gemquestsuperhero_399999coins",
			"gemquestsuperhero_599999coins",
			"gemquestsuperhero_2min",
			"gemquestsuperhero_5min",
			"gemquestsuperhero_removead",
			"gemquestsuperhero_package1",
			"gemquestsuperhero_package2"
		};
		// The result comes back later through queryInventorySucceededEvent or
		// queryInventoryFailedEvent.
		GoogleIAB.queryInventory( skus );
	}


	void billingNotSupportedEvent( string error )
	{
		Debug.Log(GetType().ToString() + "billingNotSupportedEvent: " + error );
	}


	/// <summary>
	/// Both lists are only logged here: nothing is granted or consumed on the basis of the
	/// inventory result.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log(GetType().ToString() + string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		// Writes three log lines per returned SKU (id, title, price), so five SKUs give fifteen
		// lines.
		for( var i = 0; i < skus.Count; i++ )
		{
			Debug.Log(GetType().ToString() + " sku[" + i + "].productId=" + skus[i].productId);
			Debug.Log(GetType().ToString() + " sku[" + i + "].title=" + skus[i].title);
			Debug.Log(GetType().ToString() + " sku[" + i + "].price=" + skus[i].price);
		}
	}


	void queryInventoryFailedEvent( string error )
	{
		Debug.Log(GetType().ToString() + "queryInventoryFailedEvent: " + error );
	}

	/// <summary>
	/// Only logs the data and signature; the reward is granted in purchaseSucceededEvent.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log(GetType().ToString() + "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}

	/// <summary>
	/// Each if checks one product ID, and the IDs are distinct, so at most one branch runs; an ID
	/// not listed grants nothing and consumes nothing. In every branch the reward is granted before
	/// consumption is requested. For example, "gemquestsuperhero_5000coins" calls
	/// PurchaseCorns("5000C") and then consumeProduct("gemquestsuperhero_5000coins").
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log(GetType().ToString() + "purchaseSucceededEvent: " + purchase );
		if (purchase.productId.Equals("gemquestsuperhero_2000coins")) {
            GameEngine.GetInstance().PurchaseCorns("2000C");
            GoogleIAB.consumeProduct("gemquestsuperhero_2000coins");
		}

		if (purchase.productId.Equals("gemquestsuperhero_5000coins")) {
            GameEngine.GetInstance().PurchaseCorns("5000C");
            GoogleIAB.consumeProduct("gemquestsuperhero_5000coins");
		}

		if (purchase.productId.Equals("gemquestsuperhero_12000coins")) {
            GameEngine.GetInstance().PurchaseCorns("12000C");
            GoogleIAB.consumeProduct("gemquestsuperhero_12000coins");
		}

		if (purchase.productId.Equals("gemquestsuperhero_21000coins")) {
            GameEngine.GetInstance().PurchaseCorns("21000C");
            GoogleIAB.consumeProduct("gemquestsuperhero_21000coins");
		}


		if (purchase.productId.Equals("gemquestsuperhero_32000coins")) {
            GameEngine.GetInstance().PurchaseCorns("32000C");
            GoogleIAB.consumeProduct("gemquestsuperhero_32000coins");
		}

		if (purchase.productId.Equals("gemquestsuperhero_45000coins")) {
            GameEngine.GetInstance().PurchaseCorns("45000C");
            GoogleIAB.consumeProduct("gemquestsuperhero_45000coins");
		}

		if (purchase.productId.Equals("gemquestsuperhero_99999coins")) {
            GameEngine.GetInstance().PurchaseCorns("99999C");
            GoogleIAB.consumeProduct("gemquestsuperhero_99999coins");
		}

		if (purchase.productId.Equals("gemquestsuperhero_199999coins")) {
            GameEngine.GetInstance().PurchaseCorns("199999C");
            GoogleIAB.consumeProduct("gemquestsuperhero_199999coins");
		}

		if (purchase.productId.Equals("gemquestsuperhero_399999coins")) {
            GameEngine.GetInstance().PurchaseCorns("399999C");
            GoogleIAB.consumeProduct("gemquestsuperhero_399999coins");
		}
		if (purchase.productId.Equals("gemquestsuperhero_599999coins")) {
            GameEngine.GetInstance().PurchaseCorns("599999C");
            GoogleIAB.consumeProduct("gemquestsuperhero_599999coins");
		}
		// The time items, like the coin items, are consumed right after their code is passed, so
		// they can be bought again.
		if (purchase.productId.Equals("gemquestsuperhero_2min")) {
            GameEngine.GetInstance().PurchaseCorns("2MIN");
            GoogleIAB.consumeProduct("gemquestsuperhero_2min");
		}
		if (purchase.productId.Equals("gemquestsuperhero_5min")) {
            GameEngine.GetInstance().PurchaseCorns("5MIN");
            GoogleIAB.consumeProduct("gemquestsuperhero_5min");
		}

		// Remove-ad is consumed too, the same as every other item in this handler.
		if (purchase.productId.Equals("gemquestsuperhero_removead")) {
            GameEngine.GetInstance().PurchaseCorns("REMOVEAD");
            GoogleIAB.consumeProduct("gemquestsuperhero_removead");
		}
		// The package items pass "Pack1" and "Pack2" as their codes.
		if (purchase.productId.Equals("gemquestsuperhero_package1")) {
            GameEngine.GetInstance().PurchaseCorns("Pack1");
            GoogleIAB.consumeProduct("gemquestsuperhero_package1");
		}

		if (purchase.productId.Equals("gemquestsuperhero_package2")) {
            GameEngine.GetInstance().PurchaseCorns("Pack2");
            GoogleIAB.consumeProduct("gemquestsuperhero_package2");
		}
	}


	/// <summary>
	/// The failure is reported to the game through the same PurchaseCorns call that grants rewards,
	/// using the code "FAIL".
	/// </summary>
	void purchaseFailedEvent( string error )
	{
		Debug.Log(GetType().ToString() + "purchaseFailedEvent: " + error );
        GameEngine.GetInstance().PurchaseCorns("FAIL");
	}

	/// <summary>
	/// Only logs. The reward was already granted before consumption was requested.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log(GetType().ToString() + "consumePurchaseSucceededEvent: " + purchase );
	}


	/// <summary>
	/// Only logs. The reward granted in purchaseSucceededEvent is left in place.
	/// </summary>
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log(GetType().ToString() + "consumePurchaseFailedEvent: " + error );
	}
}
