/*
 * Checks the in-app purchase flow against a store stub whose paying switch the base class turns
 * off before each test. With paying off, every Buy method reports failure and grants nothing. With
 * paying on, purchases add corns, time bonuses, booster records and ad removal, and are totalled
 * in PlayerPrefs. Restore answers are fed through GameEngine.PurchaseCorns and must grant items
 * without counting as purchases. Results are read from singletons, the message window's label and
 * the captured console log.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PurchaseTests : SceneTest
{
	/// <summary>
	/// Reads the text the message window currently shows, which each purchase outcome below is
	/// checked against.
	/// </summary>
	static string Warning { get { return MessageWindow.GetInstance().textLabel.text; } }

	[Fact]
	public void BillingSetupQueriesTheFifteenProducts()
	{
		string output = log.ToString();
		Assert.Contains("MyGoogleIABEventListenerbillingSupportedEvent", output);
		// The stub store starts with no owned purchases and fifteen products, and the next check
		// confirms the last zero-based index, 14, was listed.
		Assert.Contains("total purchases: 0, total skus: 15", output);
		Assert.Contains("sku[14].productId=", output);

		// A disabled listener no longer hears the store.
		GameObject.Find("GoogleIABEventListener").SetActive(false);
		GoogleIAB.init("key");
		// Splitting on a string that occurs once yields two pieces, so a length of 2 means the
		// second init produced no further billingSupportedEvent log entry.
		Assert.Equal(2, log.ToString().Split("billingSupportedEvent").Length);
	}

	[Fact]
	public void UnpaidEveryPurchaseFailsAndGrantsNothing()
	{
		// Reflection picks up every public instance method whose name starts with Buy, so each one
		// is exercised; Invoke with null arguments requires them all to be parameterless.
		foreach (MethodInfo buy in typeof(IAPConnection).GetMethods(BindingFlags.Instance | BindingFlags.Public))
			if (buy.Name.StartsWith("Buy"))
			{
				// Each pass sets Purchasing and clears the warning first, so the checks show that
				// this call alone reported failure and cleared the flag.
				IAPConnection.GetInstance().Purchasing = true;
				MessageWindow.GetInstance().ShowWarning("");
				buy.Invoke(IAPConnection.GetInstance(), null);
				Assert.Equal("Purchase failed! Try it later!", Warning);
				Assert.False(IAPConnection.GetInstance().Purchasing);
			}

		// After all the failed purchases, the rewards and the purchase counter are still at their
		// starting values.
		Assert.Equal(0, UserManager.GetInstance().Corns);
		Assert.False(UserManager.GetInstance().Plus2Min || UserManager.GetInstance().Plus5Min || UserManager.GetInstance().AdDisabled);
		Assert.Equal(0, PlayerPrefs.GetInt(PackageManager.BOOSTER_RECORD_PREFIX + 1));
		Assert.Equal(0, PlayerPrefs.GetInt("PurchaseTotalTimes"));
	}

	[Fact]
	public void PaidPurchasesGrantTheirRewardsAndAreRecorded()
	{
		GoogleIAB.SetPaying(true);
		bool purchasingWhileBuying = false;
		// The handler records Purchasing at the moment the consume-failed event is raised; the
		// flag stays false if the event never fires.
		Action<string> seen = e => purchasingWhileBuying = IAPConnection.GetInstance().Purchasing;
		GoogleIABManager.consumePurchaseFailedEvent += seen;
		try
		{
			MessageWindow.GetInstance().PurchaseGoldCorns(1);
		}
		finally
		{
			// The event is static, so the handler is removed even when the purchase throws,
			// keeping it out of later tests.
			GoogleIABManager.consumePurchaseFailedEvent -= seen;
		}
		Assert.True(purchasingWhileBuying);
		Assert.False(IAPConnection.GetInstance().Purchasing);
		Assert.Equal(2000, UserManager.GetInstance().Corns);
		Assert.Equal("Purchase succeed. Have fun!", Warning);
		Assert.Contains("consumePurchaseSucceededEvent", log.ToString());

		IAPConnection.GetInstance().Buy2000Corns();
		IAPConnection.GetInstance().Buy2Minutes();
		IAPConnection.GetInstance().Buy5Minutes();
		IAPConnection.GetInstance().BuyPackage1();
		IAPConnection.GetInstance().BuyPackage2();
		Assert.Equal(154000, UserManager.GetInstance().Corns);
		Assert.True(UserManager.GetInstance().Plus2Min && UserManager.GetInstance().Plus5Min);
		Assert.Equal(4, PlayerPrefs.GetInt(PackageManager.BOOSTER_RECORD_PREFIX + 1));
		Assert.Equal(1, PlayerPrefs.GetInt(PackageManager.BOOSTER_RECORD_PREFIX + 8));
		Assert.Equal(6, PlayerPrefs.GetInt(PackageManager.BOOSTER_RECORD_PREFIX + 4));
		Assert.Equal(2, PlayerPrefs.GetInt(PackageManager.BOOSTER_RECORD_PREFIX + 10));

		Assert.Equal(-655f / 960, GameEngine.GetInstance().transform.localPosition.y, 5);
		IAPConnection.GetInstance().BuyDisableAD();
		Assert.True(UserManager.GetInstance().AdDisabled);
		Assert.Null(GameObject.Find("AdBanner"));
		Assert.Equal(-740f / 960, GameEngine.GetInstance().transform.localPosition.y, 5);

		// Seven terms for seven successful purchases, so the stored amount is 43 while the count
		// is 7.
		Assert.Equal(1 + 1 + 3 + 6 + 10 + 20 + 2, PlayerPrefs.GetInt("PurchaseTotalAmount"));
		Assert.Equal(7, PlayerPrefs.GetInt("PurchaseTotalTimes"));
		// Payment reporting is checked only through the log text, with 20 being one of the amounts
		// summed above.
		Assert.Contains("DataServerManager UploadPaymentData 20", log.ToString());
		Assert.Contains("FireBaseManager AnalyticsPurchaseFinish 20", log.ToString());
	}

	[Fact]
	public void RestoreAnswersGrantWhatWasBought()
	{
		GameEngine engine = GameEngine.GetInstance();
		engine.PurchaseCorns("RESTORE-F");
		Assert.Equal("Restore failed! Try it later!", Warning);

		engine.PurchaseCorns("RESTORE-2MIN");
		Assert.True(UserManager.GetInstance().Plus2Min);
		Assert.Equal("Restore succeed. Have fun!!", Warning);

		engine.PurchaseCorns("RESTORE-AD");
		Assert.True(UserManager.GetInstance().AdDisabled);
		Assert.Null(GameObject.Find("AdBanner"));

		// Cleared so that the full restore has to set AdDisabled itself.
		UserManager.GetInstance().AdDisabled = false;
		engine.PurchaseCorns("RESTORE-FULL");
		Assert.True(UserManager.GetInstance().Plus5Min && UserManager.GetInstance().AdDisabled);
		// Restores grant no corns and leave the purchase counter at 0.
		Assert.Equal(0, UserManager.GetInstance().Corns);
		Assert.Equal(0, PlayerPrefs.GetInt("PurchaseTotalTimes"));
	}
}
