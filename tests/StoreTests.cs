/*
 * Starts the whole game from a GameInfo.xml written to DataPath, then exercises store, billing,
 * notifications, ads and the review gate through taps and the billing and dialog test hooks.
 * Results are checked against coins, saved files, PlayerPrefs, log lines and the opened URLs. The
 * constructor adds opened URLs to Requested next to level loads. Dispose consumes every product
 * ID, so ownership granted in one test does not carry into the next. Ad tests compare manager
 * fields with adconfig.json beside the test assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Store, purchases, notifications, ads and the review gate from the host's start,
/// with the ad config served by the server stand-in. What a test makes owned is consumed after it.
/// </summary>
public class StoreTests : EngineTest
{
	public StoreTests()
	{
		EngineHost.UrlOpened += Requested.Add;
	}

	public override void Dispose()
	{
		EngineHost.UrlOpened -= Requested.Add;
		// Consumption runs before base.Dispose so that every SKU is released while the engine is
		// still up.
		foreach (string sku in StoreScript.productIDs)
			GoogleIAB.consumeProduct(sku);
		base.Dispose();
	}

	// Starts the game with level `level` of zone 1 unlocked; 5 s on, the ad config's numbers are in (GetIds at 4 s).
	void Boot(int level = 1)
	{
		// The index initializer sets element 0 of the existing Scores collection instead of
		// replacing it.
		var saved = new PlayerPrefeb { UnLockLevel = level, Scores = { [0] = 100 } };
		// The save is written before Program.Start so the game loads it at launch.
		File.WriteAllText(Path.Combine(DataPath, "GameInfo.xml"), XMLParsingClass.Serialize(typeof(PlayerPrefeb), saved));
		Program.Start(DataPath);
		EngineHost.Run(150);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static void Tap(string name)
	{
		// Program.Tap returns false when no button has that name, and the message names the
		// missing one.
		Assert.True(Program.Tap(name), "no button " + name);
	}

	static string Data(string section, string field)
	{
		// Reads the named field from the first entry of a section array as a string.
		return (string)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "adconfig.json")))[section][0][field];
	}

	[Fact]
	public void BuyingCoinsAddsThemAndSaves()
	{
		Boot();
		Tap("Store");
		GoogleIAB.TestApproveNextPurchase();
		Tap("Store1");
		EngineHost.Run(3);
		Assert.Equal("2920", Program.TextOf("Coins"));
		var saved = (PlayerPrefeb)XMLParsingClass.Deserialize(typeof(PlayerPrefeb), File.ReadAllText(Path.Combine(DataPath, "GameInfo.xml")));
		Assert.Equal(2920, saved.TotalCoins);
	}

	[Fact]
	public void RestoreGrantsRemoveAdsOnlyWhenItsSkuIsOwned()
	{
		Boot();
		// Owning only index 0 is not enough: the log shows restore checks index 5, the remove-ads
		// SKU.
		GoogleIAB.TestOwn(StoreScript.productIDs[0]);
		Tap("Store");
		Tap("Restore");
		EngineHost.Run(3);
		Assert.False(MainMenu.isRemoveAddsPurchased);
		Assert.StartsWith("Purchase Failed", EtceteraAndroid.OpenDialogText);
		Assert.Contains("[Billing] purchase " + StoreScript.productIDs[5] + ": not paid", Log.ToString());
		GoogleIAB.TestOwn(StoreScript.productIDs[5]);
		Tap("Restore");
		EngineHost.Run(3);
		Assert.True(MainMenu.isRemoveAddsPurchased);
		Assert.StartsWith("Restore Sucessful", EtceteraAndroid.OpenDialogText);
	}

	[Fact]
	public void AlertsOffSchedulesNoNotification()
	{
		// Alert 1 is the setting the test name treats as alerts off. Id 9 is a leftover that the
		// game must clear.
		PlayerPrefs.SetInt("Alert", 1);
		EtceteraAndroid.scheduleNotification(60, "left over", "", "", "", 9);
		Boot();
		// The pause and resume pair is where the game could schedule a notification.
		EngineHost.SendApplicationPause(true);
		EngineHost.SendApplicationPause(false);
		Assert.Empty(EtceteraAndroid.ScheduledNotifications);
	}

	// The cancel ad (the store's Back, as InAppCloseCount is 1), the launch and the resume ad, each by its network.
	int CallAds()
	{
		AdCallManager ads = AdCallManager.instance;
		Tap("Store");
		Tap("Back");
		ads.CallAd(ads.adNetworkNoforLaunchScreen, ads.launchPlacementID);
		ads.CallAd(ads.adNetworkNoforBgScreen, ads.bgPlacementID);
		EngineHost.Run(3);
		// Counts every "[Ad] interstitial shown" in the whole log, so the result is a running
		// total.
		return Log.ToString().Split("[Ad] interstitial shown").Length - 1;
	}

	[Fact]
	public void AdsRouteToTheirNetworksUntilRemoveAdsIsBought()
	{
		Boot();
		CallAds();
		// The second call's total serves as the baseline. After the purchase, an unchanged total
		// means no new ad was shown.
		int shown = CallAds();
		foreach (string network in new[] { "ca-app-pub-", "AppLovin", "YOUR_FACEBOOK_PLACEMENT" })
			Assert.Contains("[Ad] interstitial shown: " + network, Log.ToString());
		Tap("Store");
		GoogleIAB.TestApproveNextPurchase();
		Tap("RemoveAds");
		EngineHost.Run(3);
		// The purchase is recorded in PlayerPrefs as "Purchased" under "RemoveAdds".
		Assert.Equal("Purchased", PlayerPrefs.GetString("RemoveAdds"));
		Tap("Back");
		Assert.Equal(shown, CallAds());
	}

	[Fact]
	public void AShownFacebookBannerReportsItsImpression()
	{
		Boot();
		bool logged = false;
		SingletonAuto<FacebookMobileAds>.Me.BannerLogImpressionEvent += () => logged = true;
		SingletonAuto<FacebookMobileAds>.Me.ShowBanner("YOUR_FACEBOOK_PLACEMENT_BANNER");
		EngineHost.Run(3);
		Assert.True(logged);
	}

	[Fact]
	public void ServedAdConfigBringsNetworkNumbersIdsAndFanType()
	{
		Boot();
		// The JSON field names differ from the manager fields they fill. The launch and background
		// network numbers come from the "Is…On" fields.
		Assert.Equal(Data("ManagingAd", "CancelScreenAdType"), AdCallManager.instance.adNetworkNoforCancelScreen);
		Assert.Equal(Data("ManagingAd", "IsLaunchScreenAdOn"), AdCallManager.instance.adNetworkNoforLaunchScreen);
		Assert.Equal(Data("ManagingAd", "IsBackgroundScreenAdOn"), AdCallManager.instance.adNetworkNoforBgScreen);
		Assert.Equal(Data("AdmobKey", "InterstitialLaunch"), AdIDManager.instance.admob.InterstitialLaunch);
		Assert.Equal(Data("FacebookKey", "InterstitialCancel"), AdIDManager.instance.facebook.InterstitialCancel);
		Assert.Equal(Data("FanTurningOffOn", "FanType"), AdIDManager.instance.fanData.FanType);
	}

	[Fact]
	public void ReviewAlertYesUnlocksLevel2()
	{
		Boot(2);
		Tap("PlayGame");
		Tap("Zone1");
		Tap("Level2");
		// The first Level2 tap raises the review dialog instead of starting the level. Answering
		// Yes returns true.
		Assert.True(EtceteraAndroid.AnswerDialog("Yes"));
		Assert.Equal(2, PlayerPrefs.GetInt("AdUnlockLevels"));
		Tap("Level2");
		// The review URL is opened before GamePlay loads on the second Level2 tap.
		Assert.Equal(new[] { "Splash", "MainMenu", "http://review.example/rate", "GamePlay" }, Requested);
	}
}
