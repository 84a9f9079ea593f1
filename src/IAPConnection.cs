/*
 * A lazily created singleton that starts Google Play purchases through the GoogleIAB plugin for
 * coin packs, time boosts, packages and ad removal. Each Buy method passes one fixed product ID to
 * GoogleIAB.consumeProduct and then to GoogleIAB.purchaseProduct. Neither call hands a result back
 * to the caller. The Purchasing property holds a flag for callers, and the other helpers return
 * fixed values: empty strings from GetFURL and GetFSourceApp, and true from NetworkActive.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IAPConnection
{

	
	#region iOS相关代码
	/// <summary>
	/// These externs bind to native functions linked into the iOS player under the __Internal
	/// library name, and each EntryPoint matches its C# name.
	/// </summary>
	[DllImport("__Internal", EntryPoint = "CanPurchase")]
	private static extern bool CanPurchase();
	
	[DllImport("__Internal", EntryPoint = "Buy2000C")]
	private static extern void Buy2000C();

	[DllImport("__Internal", EntryPoint = "Buy5000C")]
	private static extern void Buy5000C();
			
	[DllImport("__Internal", EntryPoint = "Buy12000C")]
	private static extern void Buy12000C();

	[DllImport("__Internal", EntryPoint = "Buy21000C")]
	private static extern void Buy21000C();
		
	[DllImport("__Internal", EntryPoint = "Buy32000C")]
	private static extern void Buy32000C();

	[DllImport("__Internal", EntryPoint = "Buy45000C")]
	private static extern void Buy45000C();


	[DllImport("__Internal", EntryPoint = "Buy99999C")]
	private static extern void Buy99999C();

	[DllImport("__Internal", EntryPoint = "Buy199999C")]
	private static extern void Buy199999C();

	[DllImport("__Internal", EntryPoint = "Buy399999C")]
	private static extern void Buy399999C();

	[DllImport("__Internal", EntryPoint = "Buy599999C")]
	private static extern void Buy599999C();


		
	[DllImport("__Internal", EntryPoint = "Buy2Min")]
	private static extern void Buy2Min();
	
	[DllImport("__Internal", EntryPoint = "Buy5Min")]
	private static extern void Buy5Min();

	[DllImport("__Internal", EntryPoint = "BuyRemoveAD")]
	private static extern void BuyRemoveAD();
	
	[DllImport("__Internal", EntryPoint = "BuyPack1")]
	private static extern void BuyPack1();

	[DllImport("__Internal", EntryPoint = "BuyPack2")]
	private static extern void BuyPack2();

	
	[DllImport("__Internal", EntryPoint = "RestorePurchase")]
	private static extern void RestorePurchase();

	
	#endregion
	
	
	private const int IAP_CONNECTION_TIME_OUT = 60;
	private bool _purchasing = false;

	private static IAPConnection _instance;
	/// <summary>
	/// The private constructor makes callers go through GetInstance.
	/// </summary>
	private IAPConnection()
	{
		
	}
	
	/// <summary>
	/// Creates the instance on the first call and returns that same instance afterwards.
	/// </summary>
	public static IAPConnection GetInstance()
	{
		if (_instance == null)
			_instance = new IAPConnection();
		
		return _instance;
	}

	public string GetFURL()
	{
		return string.Empty;
	}
	public string GetFSourceApp()
	{
		return string.Empty;
	}
	public void ReadProductInfo()
	{

	}
	
	
	/// <summary>
	/// Always reports the network as available.
	/// </summary>
	public bool NetworkActive()
	{
		return true;


	}	

	/// <summary>
	/// Both plugin calls use the same ID, with consume issued first. Both return void here, so this
	/// method cannot tell whether the purchase succeeded.
	/// </summary>
	public void Buy2000Corns() 
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_2000coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_2000coins");
	}

	public void Buy5000Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_5000coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_5000coins");
	}
	
	public void Buy12000Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_12000coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_12000coins");
	}

	public void Buy21000Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_21000coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_21000coins");
	}

	public void Buy32000Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_32000coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_32000coins");
	}


	public void Buy45000Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_45000coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_45000coins");
	}

	public void Buy99999Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_99999coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_99999coins");
	}

	public void Buy199999Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_199999coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_199999coins");
	}
	
	public void Buy399999Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_399999coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_399999coins");
	}

	public void Buy599999Corns()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_599999coins");
		GoogleIAB.purchaseProduct("gemquestsuperhero_599999coins");
	}
	
	public void Buy2Minutes()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_2min");
		GoogleIAB.purchaseProduct("gemquestsuperhero_2min");
	}
	
	public void Buy5Minutes()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_5min");
		GoogleIAB.purchaseProduct("gemquestsuperhero_5min");
	}

	public void BuyPackage1()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_package1");
		GoogleIAB.purchaseProduct("gemquestsuperhero_package1");
	}

	public void BuyPackage2()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_package2");
		GoogleIAB.purchaseProduct("gemquestsuperhero_package2");
	}



	
	/// <summary>
	/// Ad removal goes through the same consume-then-purchase pair as the coin packs.
	/// </summary>
	public void BuyDisableAD()
	{
		GoogleIAB.consumeProduct("gemquestsuperhero_removead");
		GoogleIAB.purchaseProduct("gemquestsuperhero_removead");
	}


	public void RestorePurchaseEx()
	{
	}
	
	/// <summary>
	/// Only stores and returns the flag; nothing in this class sets it.
	/// </summary>
	public bool Purchasing
	{
		set
		{
			_purchasing = value;
		}
		get
		{
			return _purchasing;
		}
	}
}
