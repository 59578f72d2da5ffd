/*
 * Handles the app's store, ad-video, review and reminder callbacks and records launch analytics.
 * On start it initializes billing, signs in to play services, waits two seconds, then resolves
 * language and country and schedules or cancels reminder notifications according to the Alert
 * preference. A purchase is driven by the static product field. When an inventory query succeeds,
 * an owned remove-ads product reached through the ad path is restored; otherwise the product is
 * consumed if consumable and bought. The purchase callback then grants coins, bullets or ad
 * removal. Handlers are attached in OnEnable and detached in OnDisable, so callbacks reach this
 * object only while it is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System;
using IxlaVel.Gaming.Plugins;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Map;
using ZalraVio.Gaming.Engine;
using System.Net;
public class StoreScript : MonoBehaviour
{
    /// <summary>
    /// Ids returned by scheduling, kept only so LocalNotificationCenter can print them.
    /// </summary>
    static int _firstNotificationId;
    static int _secondNotificationId;
    static int _thirdNotificationId;
    /// <summary>
    /// The store product.
    /// </summary>
    public static string product;
    /// <summary>
    /// Upper-case two-letter language code set in GetDeviceDetails and sent with launch analytics.
    /// </summary>
    public static string Language;
    /// <summary>
    /// Upper-case two-letter country code; it stays empty when no lookup succeeds, and then
    /// SetDownLoadCount is never called.
    /// </summary>
    public static string Country;
    /// <summary>
    /// When true, an inventory result that already contains the remove-ads product is treated as
    /// owned instead of starting a purchase; it is cleared after every inventory result.
    /// </summary>
    public static bool isClickOnAds;
    /// <summary>
    /// Set for coin and bullet grants so PurchaseSuccessfulEvent refreshes and saves coins
    /// afterwards; the remove-ads branch clears it.
    /// </summary>
    bool inAppEvent = false;
    /// <summary>
    /// Marks that the current video ad was started for a reward; only then does OnVideoFinished
    /// continue the game or report failure. It is reset when any video finishes.
    /// </summary>
    public static bool isFreeCoinsEvent = false;

    // Use this for initialization
    #region PRODUCT ID
    public static string[] productIDs = null;
    #endregion
    IEnumerator Start()
    {
        isClickOnAds = false;
        GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
        // Order matters: PurchaseSuccessfulEvent maps indexes 0 to 3 to coin packs, 4 to bullets
        // and 5 to ad removal, which is the only entry never consumed before buying.
        productIDs = new string[] { "gs.coins.2920", "gs.coins.4880", "gs.coins.6840", "gs.coins.8800", "gs.bullets.24", "gs.removeads" };
        PlayGameServices.authenticate();
        // Device lookup and notification setup start only after this two-second wait.
        yield return new WaitForSeconds(2.0f);
        GetDeviceDetails();
        // Reminders are scheduled unless the player turned them off, in which case pending ones
        // are cleared.
        if (getAlertType())
        {
            LocalNotificationCenter();
        }
        else
        {
            CancelNotification();
        }
    }
    #region BILLING METHOD
    /// <summary>
    /// Every += here has a matching -= in OnDisable, so callbacks stop reaching a disabled or
    /// destroyed instance and re-enabling does not subscribe twice.
    /// </summary>
    void OnEnable()
    {
        AdColony.OnVideoFinished += OnVideoFinished;
        AdColony.OnVideoStarted += OnVideoStarted;
        // listen for all the purchasing events
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;

        EtceteraAndroidManager.askForReviewDontAskAgainEvent += askForReviewDontAskAgainEvent;
        EtceteraAndroidManager.askForReviewRemindMeLaterEvent += askForReviewRemindMeLaterEvent;
        EtceteraAndroidManager.askForReviewWillOpenMarketEvent += askForReviewWillOpenMarketEvent;
    }


    void OnDisable()
    {
        AdColony.OnVideoFinished -= OnVideoFinished;
        AdColony.OnVideoStarted -= OnVideoStarted;

        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;

        EtceteraAndroidManager.askForReviewDontAskAgainEvent -= askForReviewDontAskAgainEvent;
        EtceteraAndroidManager.askForReviewRemindMeLaterEvent -= askForReviewRemindMeLaterEvent;
        EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= askForReviewWillOpenMarketEvent;
    }

    #endregion


    #region DeviceDetails
    private void GetDeviceDetails()
    {
        Language = DeviceDetailAndroid.getLanguageCode();
        // Converts the device's language code into an upper-case two-letter code through the
        // language table.
        Language = GetDataFromXML.GetLanguageInfo(Language, LanguageISO.LANGUAGE_CODEBYTEB, LanguageISO.LANGUAGE_TWOLETTER).ToUpper();
        Debug.Log("GetDeviceDetails ===============> "+Language);
        StartCoroutine(GetCountry());
    }
    /// <summary>
    /// Resolves the country from the telephone code first. Only if that is empty and the device is
    /// online does it try location-based region data (when the user allows location), and then, if
    /// still empty, the web service's IP lookup. A WebException from that last step leaves the
    /// country empty, and analytics are sent only if some step produced a value.
    /// </summary>
    IEnumerator GetCountry()
    {
        Debug.Log("GetCountry1");
        Country = DeviceDetailAndroid.getCountryCodeByTelephone();
        Country = GetDataFromXML.GetCountryInfo(Country , CountryISO.TELEPHONE_CODE, CountryISO.TWOLETTER_CODE).ToUpper();
        Debug.Log("GetCountry2 :: "+Country);
        if (GameEngine.IsInternetConnection() && string.IsNullOrEmpty(Country))
        {
            if (Input.location.isEnabledByUser)
            {
                yield return StartCoroutine(RegionData.GetCountry());
                Country = RegionData.CountryData.CountryCode;
                Country = GetDataFromXML.GetCountryInfo(Country, CountryISO.TELEPHONE_CODE, CountryISO.TWOLETTER_CODE).ToUpper();
                Debug.Log("GetCountry3 :: " + Country);
            }
            if (string.IsNullOrEmpty(Country))
            {
                try
                {
                    Country = _WebServiceManager.IPAddressFromURL("http://api.gamesbackend.example/api.php?Key=APPWEBSERVICE&Action=ip2details", "country").ToUpper();
                    Debug.Log("GetCountry4 :: " + Country);
                }
                catch (System.Net.WebException ex)
                {
                    Country = string.Empty;
                    Debug.Log(ex.Message);
                }
            }
        }
        if (!string.IsNullOrEmpty(Country))
        {
            SetDownLoadCount();
        }
    }
    /// <summary>
    /// Logs a launch event every time and a download event only on first run, marked by the
    /// AppDownLoadCount key existing, plus the weekday of the launch.
    /// </summary>
    void SetDownLoadCount()
    {
        Dictionary<string, string> info = new Dictionary<string, string>();
        info.Add("Country", Country);
        info.Add("Language", Language);
        info.Add("Device", SystemInfo.deviceModel.ToString());

        FlurryAnalytics.logEvent("Game Launch count", info);
        if (!PlayerPrefs.HasKey("AppDownLoadCount"))
        {
            FlurryAnalytics.logEvent("Downloads", info);
            PlayerPrefs.SetString("AppDownLoadCount", "1");
        }

        Dictionary<string, string> Day = new Dictionary<string, string>();
        Day.Add("Day", DateTime.Now.DayOfWeek.ToString());
        FlurryAnalytics.logEvent("Week Days", Day);
        Debug.Log("SetDownLoadCount=====================> ");
        Debug.Log("SetDownLoadCount=====================> ");
    }
    #endregion
    #region LOCALNOTIFICATION
    /// <summary>
    /// Notifications are on by default: this returns false only when Alert exists and equals 1.
    /// </summary>
    public static bool getAlertType()
    {
        if (PlayerPrefs.HasKey("Alert")&&PlayerPrefs.GetInt("Alert") == 1)
        {
              return false;
        }
         return true;
    }
    /// <summary>
    /// Cancels everything first, so repeated calls at start and on every resume replace the three
    /// reminders instead of stacking them; their delays therefore count from the last call.
    /// </summary>
    public static void LocalNotificationCenter()
    {
        EtceteraAndroid.cancelAllNotifications();

        _firstNotificationId = EtceteraAndroid.scheduleNotification(172800, "Gun Slingler", "Fully loaded gun is waiting for its rightful owner. Aim and shoot!", "Ticker text gets ticked", "first-second-note", 1); //2 days
        _secondNotificationId = EtceteraAndroid.scheduleNotification(345600, "Gun Slingler", "Howdy! Some challenges are pending. Let's hit the bullseye.", "Ticker text gets ticked", "second-second-note", 2); // 4days
        _thirdNotificationId = EtceteraAndroid.scheduleNotification(518400, "Gun Slingler", "Have you earned all the gold stars? Hit em up, shoot em up!", "Ticker text gets ticked", "third-second-note", 3); //6 days

        MonoBehaviour.print("_firstNotificationId " + _firstNotificationId + "_secondNotificationId " + _secondNotificationId + " _thirdNotificationId " + _thirdNotificationId);
    }
    public static void CancelNotification()
    {
        EtceteraAndroid.cancelAllNotifications();
    }
    /// <summary>
    /// On resume, stores Time.time as the session start and reschedules reminders. On pause,
    /// reports the time since that stored start as a bucket and opens the pause screen during
    /// active gameplay.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause============================================>" + pauseStatus);
        if (!pauseStatus)// game is resumed
        {
            UnityEngine.PlayerPrefs.SetFloat("TPTime", Time.time);
            if (getAlertType())
            {
                LocalNotificationCenter();
            }
        }
        else//game is paused
        {

            if (PlayerPrefs.HasKey("TPTime"))
            {
                Dictionary<string, string> TPTimeDic = new Dictionary<string, string>();
                float playTime = PlayerPrefs.GetFloat("TPTime");
                // Elapsed minutes decide the bucket: resumed at Time.time 100 and paused at 520
                // gives 420 / 60 = 7, so "5 to 10 minutes".
                if (((Time.time - playTime) / 60) < 5)
                {
                    TPTimeDic.Add("Time", "1 to 5 minutes");
                }
                else if (((Time.time - playTime) / 60) < 10)
                {
                    TPTimeDic.Add("Time", "5 to 10 minutes");
                }
                else if (((Time.time - playTime) / 60) < 20)
                {
                    TPTimeDic.Add("Time", "10 to 20 minutes");
                }
                else
                {
                    TPTimeDic.Add("Time", "20+ minutes");
                }

                FlurryAnalytics.logEvent("Total Play Count", TPTimeDic);
            }
			// The pause screen opens only when the game state is GamePlay and one of the two
			// gameplay scenes is loaded, where ScriptHolder carries the UI handler.
			if (MainClass.gamePStateObj == MainClass.GamePlayState.GamePlay)
            {
                if (Application.loadedLevelName == "NightGamePlay" || Application.loadedLevelName == "GamePlay")
                {
                    GameObject.Find("ScriptHolder").GetComponent<InGameUIHandler>().setGamePause();
                }
            }
        }
    }
    #endregion
    #region BILLING METHOD
    /// <summary>
    /// Grants the purchased item by matching productId against productIDs. An id that matches none
    /// of them grants nothing, but inAppEvent stays true, so coins are still refreshed and saved.
    /// </summary>
    private void PurchaseSuccessfulEvent(GooglePurchase purchase)
    {
        Dictionary<string, string> info = new Dictionary<string, string>();
        inAppEvent = true;
        Debug.Log("PurchaseSuccessfulEvent---------->");
        EtceteraAndroid.hideProgressDialog();
        if (purchase.productId == productIDs[0])
        {
            EtceteraAndroid.showAlert("Purchase Sucessfully", "2920 Coins purchased.", "Ok");
            LevelManager.TotalCoins += 2920;
            info.Add("Purchased", "2920 Coins");
            FlurryAnalytics.logEvent("Store Purchases\u200B", info);
            Debug.Log("purchased product:-> " + purchase.productId);
        }
        else if (purchase.productId == productIDs[1])
        {
            EtceteraAndroid.showAlert("Purchase Sucessfully", "4880 Coins purchased.", "Ok");
            LevelManager.TotalCoins += 4880;
            info.Add("Purchased", "4880 Coins");
            FlurryAnalytics.logEvent("Store Purchases\u200B", info);
            Debug.Log("purchased product:-> " + purchase.productId);
        }
        else if (purchase.productId == productIDs[2])
        {
            EtceteraAndroid.showAlert("Purchase Sucessfully", "6840 Coins purchased.", "Ok");
            LevelManager.TotalCoins += 6840;
            info.Add("Purchased", "6840 Coins");
            FlurryAnalytics.logEvent("Store Purchases\u200B", info);
            Debug.Log("purchased product:-> " + purchase.productId);
        }
        else if (purchase.productId == productIDs[3])
        {
            EtceteraAndroid.showAlert("Purchase Sucessfully", "8800 Coins purchased.", "Ok");
            LevelManager.TotalCoins += 8800;
            info.Add("Purchased", "8800 Coins");
            FlurryAnalytics.logEvent("Store Purchases\u200B", info);
            Debug.Log("purchased product:-> " + purchase.productId);
        }
        else if (purchase.productId == productIDs[4])
        {
            EtceteraAndroid.showAlert("Purchase Sucessfully", "24 Bullets purchased.", "Ok");
            // Bullets are saved straight to PlayerPrefs here, while coins are saved later through
            // setCoinsValue.
            MainClass.PurchasedBullets += 24;
            PlayerPrefs.SetInt("PurchasedBullets", MainClass.PurchasedBullets);
            info.Add("Purchased", "24 Bullets");
            FlurryAnalytics.logEvent("Store Purchases\u200B", info);
            Debug.Log("purchased product:-> " + purchase.productId);
        }
        else if (purchase.productId == productIDs[5])
        {
            // Ad removal does not change coins, so the coin refresh at the end is skipped.
            inAppEvent = false;
            PlayerPrefs.SetString("RemoveAdds", "Purchased");
            MainMenu.isRemoveAddsPurchased=true;
            // A restore shows its own message and is not logged as a store purchase.
            if (MainMenu.isRestoreEvent)
            {
                MainMenu.isRestoreEvent = false;
                EtceteraAndroid.showAlert("Restore Sucessful", "Remove Ads Restored Successfully.", "Ok");
            }
            else
            {
                EtceteraAndroid.showAlert("Purchase Sucessful", "Remove Ads Purchased Successfully.", "Ok");
                info.Add("Purchased", "Remove Ads");
                FlurryAnalytics.logEvent("Store Purchases\u200B", info);
            }
		Singleton<AdsManager>.Me.DestroyBannerAd();
        }
        if (inAppEvent)
        {
            setCoinsValue();
            inAppEvent = false;
        }
    }
    /// <summary>
    /// Updates the coin display of whichever gameplay or menu scene is loaded, then copies
    /// LevelManager.TotalCoins into the player selection and saves it; any other scene gets only
    /// the save.
    /// </summary>
    void setCoinsValue()
    {
        if (Application.loadedLevelName == "NightGamePlay" || Application.loadedLevelName == "GamePlay")
        {
            GameObject.Find("ScriptHolder").GetComponent<InGameUIHandler>().setPurchasedCoins();
        }
        else if (Application.loadedLevelName == "MainMenu")
        {
            GameObject.Find("UICamera").GetComponent<MainMenu>().setPurchasedCoins();
        }
        XMLParsingClass.PlayerSelection.TotalCoins = LevelManager.TotalCoins;
        XMLParsingClass.SavePlayerPrefabs();
    }

    /// <summary>
    /// Both the decline path and the store-opening path set Review to 1; remind-later leaves it
    /// unset.
    /// </summary>
    void askForReviewDontAskAgainEvent()
    {
        PlayerPrefs.SetInt("Review", 1);
        Debug.Log("askForReviewDontAskAgainEvent");
    }

    void askForReviewRemindMeLaterEvent()
    {
        
        Debug.Log("askForReviewRemindMeLaterEvent");
    }

    void askForReviewWillOpenMarketEvent()
    {
        PlayerPrefs.SetInt("Review", 1);
        // Opening the store for a review rewards 10 coins and copies the new total into the player
        // selection.
        LevelManager.TotalCoins += 10;
        XMLParsingClass.PlayerSelection.TotalCoins = LevelManager.TotalCoins;
        Debug.Log("askForReviewWillOpenMarketEvent");
    }

    /// <summary>
    /// Music is muted for the video through setBGSound(true), which has effect only while IsBGSound
    /// is set; OnVideoFinished undoes it.
    /// </summary>
    void OnVideoStarted() {
        SoundManager.setBGSound(true);
        Debug.Log("OnVideoStarted=====================>"+StoreScript.isFreeCoinsEvent);
    }


	void OnVideoFinished (bool isAdShown)
	{
        // Only rewarded videos continue the game, and only in a gameplay scene. A failed rewarded
        // video shows an alert, and any other video is ignored.
        if (StoreScript.isFreeCoinsEvent)
        {
            if (isAdShown)
            {
                if (Application.loadedLevelName == "NightGamePlay" || Application.loadedLevelName == "GamePlay")
                {
                    GameObject.Find("ScriptHolder").GetComponent<InGameUIHandler>().gameContinue();
                }

            }
            else
            {
                EtceteraAndroid.showAlert("Alert...!!!", "Video  Ad Failed!", "OK");
            }
        }
        StoreScript.isFreeCoinsEvent = false;
        SoundManager.setBGSound(false);
        Debug.Log ("OnVideoFinished=====================>");
	}
	
    /// <summary>
    /// Closes the progress dialog shown during the purchase and shows the store's error text.
    /// </summary>
    private void PurchaseFailedEvent(string error, int id)
    {
        Debug.Log("PurchaseFailedEvent---------->");
        EtceteraAndroid.hideProgressDialog();
        EtceteraAndroid.showAlert("Purchase Failed", "Purchase Failed: " + error, "Ok");
    }
    private void QueryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        Debug.Log("QueryInventoryFailedEvent---------->");
    }
    /// <summary>
    /// Completes the purchase flow for the static product field; the two loops only print the
    /// inventory.
    /// </summary>
    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("queryInventorySucceededEvent---------->");
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        for (int i = 0; i < purchases.Count; i++)
        {
            MonoBehaviour.print("purchases====================>" + purchases[i]);
            MonoBehaviour.print("purchases[i].productId=============>" + purchases[i].productId);
            if (purchases[i].productId == productIDs[5])
            {
                MonoBehaviour.print("removead already purchased===========>" + productIDs[5]);
            }

        }
        for (int i = 0; i < skus.Count; i++)
        {
            MonoBehaviour.print(productIDs[5] + "skus====================>" + skus[i].productId);
            if (skus[i].productId == productIDs[5])
            {
                MonoBehaviour.print("removead already purchased===========>");
            }
        }
        // An owned remove-ads product counts only when the player came through the ad-removal path
        // (isClickOnAds). It is then restored, or reported as already bought, without a new
        // purchase.
        if (purchases.Exists(p => p.productId == productIDs[5]) && StoreScript.isClickOnAds)
        {
            PlayerPrefs.SetString("RemoveAdds", "Purchased");
            MainMenu.isRemoveAddsPurchased = true;
            EtceteraAndroid.hideProgressDialog();
            if (MainMenu.isRestoreEvent)
            {
                MainMenu.isRestoreEvent = false;
                EtceteraAndroid.showAlert("Restore Sucessful", "Remove Ads Restored Successfully.", "Ok");
            }
            else {
                
                EtceteraAndroid.showAlert("Alert...!!!", "Already Purchased.", "OK");
            }
    
            Singleton<AdsManager>.Me.DestroyBannerAd();
        }
        else
        {
            // Every product except ad removal is consumed before buying, so the same pack can be
            // bought again.
            if (product != productIDs[5])
            {
                GoogleIAB.consumeProduct(product);
            }
            GoogleIAB.purchaseProduct(product);
            MainMenu.isRestoreEvent = false;
        }
        StoreScript.isClickOnAds = false;
    }
    #endregion
}
