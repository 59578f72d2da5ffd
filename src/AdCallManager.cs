/*
 * Routes interstitial ad requests and runs a review prompt. Four seconds after Start, each
 * placement (cancel, share, launch, background) gets an ad-network code from AdIDManager's
 * settings. CallAd switches on that code and the placement, picks an ID, and either shows a ready
 * interstitial or requests one. Resuming from pause triggers the background placement, throttled
 * to once per 60 seconds. ShowReviewScreen opens an alert chosen by fanData.FanType, and the
 * button reply, delivered through an event, records the unlocked level in the flags and in
 * PlayerPrefs "AdUnlockLevels".
 */
using System;
using UnityEngine;

public class AdCallManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach this manager once it has awoken.
    /// </summary>
    public static AdCallManager instance;
    string LaunchScreenID;
    string CancelScreenID;
    string ShareScreenID;
    string BackgroundScreenID;

    /// <summary>
    /// Set when the object is created, so a resume within 60 seconds of startup shows no background
    /// ad.
    /// </summary>
    DateTime previousAdTime = DateTime.UtcNow;
    string reviewTitle;
    string reviewMessage;

    /// <summary>
    /// Set true, and levelNoofCompletedWithAd is set to the current UnLockLevel, when the review
    /// flow ends with Yes or Later, or when FanType is "0" or empty.
    /// </summary>
    public bool levelCompletedWithAd;
    public int levelNoofCompletedWithAd;

    bool reviewscreenOn=false;

    /// <summary>
    /// The four network codes stay null until GetIds runs, so a CallAd before then falls to the
    /// switch's default branch and only logs.
    /// </summary>
    public string adNetworkNoforCancelScreen { get; private set; }

    public string adnetworkNoforShareScreen { get; private set; }
   

    public string adNetworkNoforLaunchScreen { get; private set; }
    

    public string adNetworkNoforBgScreen { get; private set; }
  

    /// <summary>
    /// The four placement strings are assigned in Start and compared literally inside CallAd, so
    /// they must stay in step with those comparisons.
    /// </summary>
    public string cancelPlacementID { get; private set; }
    

    public string sharePlacementID { get; private set; }

    public string launchPlacementID { get; private set; }

    public string bgPlacementID { get; private set; }

    /// <summary>
    /// isPaused is false on resume. Example: if the last background ad call was 30 seconds ago, 30
    /// &lt; 60 returns early and previousAdTime is left unchanged. The timestamp is updated before
    /// CallAd, so the 60-second window restarts even if CallAd then shows nothing.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        MyDebug.Log("ONAPP PAUSED CALLED" + isPaused);
        if (!isPaused)
        {
            Debug.Log("Time Differance:" + (DateTime.UtcNow - previousAdTime).TotalSeconds);
            if ((DateTime.UtcNow - previousAdTime).TotalSeconds < 60)
                return;
            previousAdTime = DateTime.UtcNow;
            CallAd(adNetworkNoforBgScreen, bgPlacementID);
        }
    }

    void Awake()
    {
        instance = this;
        // Keeps the manager alive across scene loads, including the Application.LoadLevel(1) in
        // the "No" handler.
        DontDestroyOnLoad(this);
    }
    /// <summary>
    /// Needs Singleton&lt;GoogleMobileAdsScript&gt;.Me to exist when this runs. The three Google
    /// handlers only log.
    /// </summary>
    void OnEnable()
    {
        Singleton<GoogleMobileAdsScript>.Me.InterstitialFailedToLoad += Me_InterstitialFailedToLoad;
        Singleton<GoogleMobileAdsScript>.Me.InterstitialLoaded += Me_InterstitialLoaded;
        Singleton<GoogleMobileAdsScript>.Me.InterstitialOpening += Me_InterstitialOpening;
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent += ManageAlertResponseonReview;
    }
   
    /// <summary>
    /// Removes the alert handler so a disabled manager no longer reacts to dialog buttons.
    /// </summary>
    void OnDisable()
    {
        Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= ManageAlertResponseonReview;
    }
    void Me_InterstitialFailedToLoad(string adUnitId, string message)
    {
        MyDebug.Log("Admob Interstial faiiled to load" + adUnitId + message);
    }

    void Me_InterstitialLoaded(string adUnitId)
    {
        MyDebug.Log("Admob Interstial Loaded" + adUnitId);
    }

    void Me_InterstitialOpening(string adUnitId)
    {
        MyDebug.Log("Admob Interstial Opening" + adUnitId);
    }

    void Start()
    {
        cancelPlacementID = "CANCELSCREEN";
        sharePlacementID = "SHARESCREEN";
        launchPlacementID = "LAUNCHSCREEN";
        bgPlacementID = "BGSCREEN";


        // Invoke finds the method by its string name, so renaming GetIds would stop it from being
        // called without any compile error.
        Invoke("GetIds", 4f);

        // The default is written only when the key is missing, so a saved unlock value survives
        // restarts.
        if (!PlayerPrefs.HasKey("AdUnlockLevels"))
        {
            PlayerPrefs.SetInt("AdUnlockLevels", 0);
        }


    }

    /// <summary>
    /// Copies the network codes from AdIDManager.instance.adsettings. AdIDManager.instance and its
    /// adsettings must be ready within the four-second delay, or this throws.
    /// </summary>
    void GetIds()
    {
        adNetworkNoforCancelScreen = AdIDManager.instance.adsettings.CancelScreenAdType;
        
        adnetworkNoforShareScreen = AdIDManager.instance.adsettings.IsShareScreenAdOn;

        
        adNetworkNoforLaunchScreen = AdIDManager.instance.adsettings.IsLaunchScreenAdOn;

        
        adNetworkNoforBgScreen = AdIDManager.instance.adsettings.IsBackgroundScreenAdOn;
    }

    /// <summary>
    /// Does nothing when remove-ads has been purchased. Otherwise the network code picks a branch,
    /// and the placement string picks the ad ID within it. An unknown placement logs and shows
    /// nothing.
    /// </summary>
    public void CallAd(string AdnetworkNo, string placementID)
    {
        MyDebug.Log("Call Ad Called : AdNetworkNO:" + AdnetworkNo + "Placement id:" + placementID);

        if (MainMenu.isRemoveAddsPurchased)
        {
            return;
        }

        switch (AdnetworkNo)
        {
            //------------------------------------------------------------ADMOB------------------------------------------------

            case "1":
                // Each branch follows the same pattern: fetch the ID, stop if it is empty, show if
                // loaded, otherwise request. The first call for an ID therefore usually only
                // starts a load, and a later call with that ID shows the ad.
                if (placementID == "BGSCREEN")
                {
                    BackgroundScreenID = AdIDManager.instance.admob.InterstitialLaunch;

                    // CheckIsIdEmpty has already logged the warning, so returning leaves the ad
                    // SDK untouched.
                    if (CheckIsIdEmpty(BackgroundScreenID, placementID)) return;

                    MyDebug.Log(string.Format("IS AD READY:{0}", Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady(BackgroundScreenID)));
                    if (Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady(BackgroundScreenID))
                    {
                        Debug.Log("Ad Will Be Displayed Now..");
                        Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial(BackgroundScreenID);
                    } 
                    else
                    {
                        Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(BackgroundScreenID);
                    }
                }
                else if (placementID == "LAUNCHSCREEN")
                {
                    LaunchScreenID = AdIDManager.instance.admob.InterstitialLaunch;

                    if (CheckIsIdEmpty(LaunchScreenID, placementID)) return;

                    if (Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady(LaunchScreenID))
                    {
                        Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial(LaunchScreenID);
                    } 
                    else
                    {
                        Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(LaunchScreenID);
                    }

                }
                else if (placementID == "SHARESCREEN")
                {
                    ShareScreenID = AdIDManager.instance.admob.InterstitialShare;

                    if (CheckIsIdEmpty(ShareScreenID, placementID)) return;

                    MyDebug.Log(string.Format("IS AD READY:{0}", Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX")));
                    if (Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX"))
                    {
                        Debug.Log("Ad Will Be Displayed Now..");
                        Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
                    } 
                    else
                    {
                        Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
                    }
                }
                else if (placementID == "CANCELSCREEN")
                {
                    CancelScreenID = AdIDManager.instance.admob.InterstitialCancel;

                    if (CheckIsIdEmpty(CancelScreenID, placementID)) return;

                    if (Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady(CancelScreenID))
                    {
                        Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial(CancelScreenID);
                    } 
                    else
                    {
                        Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial(CancelScreenID);
                    }
                }
                else
                {
                    MyDebug.Log("ADMOB BUT PLACEMENT NOT FOUND");
                }

                break;
            //----------------------------------------------------------END-----------------------------------------------------

            //----------------------------------------------------------FACEBOOK----------------------------------------------------

            case "3":
                // Same ready-or-request pattern as the other branch, but through the auto-created
                // SingletonAuto<FacebookMobileAds>.
                if (placementID == "BGSCREEN")
                {
                    BackgroundScreenID = AdIDManager.instance.facebook.InterstitialLaunch;

                    if (CheckIsIdEmpty(BackgroundScreenID, placementID)) return;

                    if (SingletonAuto<FacebookMobileAds>.Me.IsInterstitialReady(BackgroundScreenID))
                    {
                        SingletonAuto<FacebookMobileAds>.Me.ShowInterstitial(BackgroundScreenID);
                    } 
                    else
                    {
                        SingletonAuto<FacebookMobileAds>.Me.RequestInterstitial(BackgroundScreenID);
                    }
                }
                else if (placementID == "LAUNCHSCREEN")
                {
                    LaunchScreenID = AdIDManager.instance.facebook.InterstitialLaunch;

                    if (CheckIsIdEmpty(LaunchScreenID, placementID)) return;

                    if (SingletonAuto<FacebookMobileAds>.Me.IsInterstitialReady(LaunchScreenID))
                    {
                        SingletonAuto<FacebookMobileAds>.Me.ShowInterstitial(LaunchScreenID);
                    } 
                    else
                    {
                        SingletonAuto<FacebookMobileAds>.Me.RequestInterstitial(LaunchScreenID);
                    }


                }
                else if (placementID == "SHARESCREEN")
                {
                    ShareScreenID = AdIDManager.instance.facebook.InterstitialShare;

                    if (CheckIsIdEmpty(ShareScreenID, placementID)) return;


                    if (SingletonAuto<FacebookMobileAds>.Me.IsInterstitialReady(ShareScreenID))
                    {
                        SingletonAuto<FacebookMobileAds>.Me.ShowInterstitial(ShareScreenID);
                    } 
                    else
                    {
                        SingletonAuto<FacebookMobileAds>.Me.RequestInterstitial(ShareScreenID);
                    }
                }
                else if (placementID == "CANCELSCREEN")
                {
                    CancelScreenID = AdIDManager.instance.facebook.InterstitialCancel;

                    if (CheckIsIdEmpty(CancelScreenID, placementID)) return;
                    MyDebug.Log("Cancel Screen For FB..");
                    if (SingletonAuto<FacebookMobileAds>.Me.IsInterstitialReady("YOUR_FACEBOOK_PLACEMENT_ID"))
                    {
                        SingletonAuto<FacebookMobileAds>.Me.ShowInterstitial("YOUR_FACEBOOK_PLACEMENT_ID");
                    } 
                    else
                    {
                        SingletonAuto<FacebookMobileAds>.Me.RequestInterstitial("YOUR_FACEBOOK_PLACEMENT_ID");
                    }
                }
                else
                {
                    MyDebug.Log("facebook BUT PLACEMENT NOT FOUND");
                }

                break;
            //-------------------------------------------END--------------------------------------------------

            //-----------------------------------------------------------APPLOVIN---------------------------------------------

            case "2":
                // ShowIntertialAD takes no ID, so these branches call it with no empty check and
                // no readiness test. The ID fields are only assigned here.
                if (placementID == "BGSCREEN")
                {
                    BackgroundScreenID = AdIDManager.instance.appLovin.InterstitialLaunch;
                    Singleton<AppLovinAdsScript>.Me.ShowIntertialAD();
                }
                else if (placementID == "LAUNCHSCREEN")
                {
                    LaunchScreenID = AdIDManager.instance.appLovin.InterstitialLaunch;

                    Singleton<AppLovinAdsScript>.Me.ShowIntertialAD();
                }
                else if (placementID == "SHARESCREEN")
                {
                    ShareScreenID = AdIDManager.instance.appLovin.InterstitialShare;

                    Singleton<AppLovinAdsScript>.Me.ShowIntertialAD();
                }
                else if (placementID == "CANCELSCREEN")
                {
                    CancelScreenID = AdIDManager.instance.appLovin.InterstitialCancel;

                    Singleton<AppLovinAdsScript>.Me.ShowIntertialAD();
                }
                else
                {
                    MyDebug.Log("appLovin BUT PLACEMENT NOT FOUND");
                }
                break;
            // Code "4" ends silently, whereas an unrecognised or null code reaches default and
            // logs.
            case "4":
                break;
            default:
                MyDebug.Log("NO Module Found For Placement" + placementID);
                break;
        }

    }

    /// <summary>
    /// Returns true for null or "", and logs the placement name. Example: CheckIsIdEmpty(null,
    /// "BGSCREEN") warns "AD MODULE FOUND BUT BGSCREEN id IS EMPTY!!" and returns true.
    /// </summary>
    bool CheckIsIdEmpty(string IDtoCheck, string IDNAME)
    {
        if (String.IsNullOrEmpty(IDtoCheck))
        {
            MyDebug.LogWarning(string.Format("AD MODULE FOUND BUT {0} id IS EMPTY!!", IDNAME));
            return true;
        }
        return false;
    }

    /// <summary>
    /// FanType "0" or "" skips any dialog and records progress at once. "1" shows a Yes/No alert
    /// and "2" shows a Yes/Later alert. Any other value, including null (which equals neither "0"
    /// nor string.Empty), does nothing. The reply arrives later through alertButtonClickedEvent
    /// into ManageAlertResponseonReview.
    /// </summary>
    public void ShowReviewScreen()
    {
        Debug.LogWarning("Main Review Method Called");
        if (AdIDManager.instance.fanData.FanType == "0" || AdIDManager.instance.fanData.FanType == string.Empty)
        {
            MyDebug.Log("Fantype is 0 or empty so no message will be displayed");
            levelCompletedWithAd = true;
            Debug.Log("On Press Y level unlocked:" + XMLParsingClass.PlayerSelection.UnLockLevel);
            levelNoofCompletedWithAd = XMLParsingClass.PlayerSelection.UnLockLevel;
            // Stores the current UnLockLevel under the key that Start initialises to 0.
            PlayerPrefs.SetInt("AdUnlockLevels", XMLParsingClass.PlayerSelection.UnLockLevel);
            Debug.Log("On Press Y level unlocked: after save" + XMLParsingClass.PlayerSelection.UnLockLevel);
            return;
        }
        if (AdIDManager.instance.fanData.FanType == "1")
        {
            // Kept in fields so the alert text outlives this call.
            reviewTitle = AdIDManager.instance.fanData.FanTitle;
            reviewMessage = AdIDManager.instance.fanData.FanMessage;

            Prime31.EtceteraAndroid.showAlert(reviewTitle, reviewMessage, "Yes", "No");
        }
        else if (AdIDManager.instance.fanData.FanType == "2")
        {
            reviewTitle = AdIDManager.instance.fanData.EmotionTitle;
            reviewMessage = AdIDManager.instance.fanData.EmotionMessage;

            Prime31.EtceteraAndroid.showAlert(reviewTitle, reviewMessage, "Yes", "Later");

        }




    }
    /// <summary>
    /// The reply is compared against three spellings of each button label passed to showAlert, and
    /// anything else is ignored. Yes and Later both set the flags and store UnLockLevel in
    /// "AdUnlockLevels". Yes also opens the rating page first. No records nothing and loads another
    /// scene.
    /// </summary>
    void ManageAlertResponseonReview(string response)
    {
        if (response == "YES" || response == "yes" || response == "Yes")
        {
            Debug.Log("Y pressed");
            // Opens the rating page before the level is recorded. The remaining lines still run
            // after this call in the same handler.
            Application.OpenURL("http://review.example/rate");
            levelCompletedWithAd = true;
            Debug.Log("On Press Y level unlocked:" + XMLParsingClass.PlayerSelection.UnLockLevel);
            levelNoofCompletedWithAd = XMLParsingClass.PlayerSelection.UnLockLevel;
            PlayerPrefs.SetInt("AdUnlockLevels", XMLParsingClass.PlayerSelection.UnLockLevel);
            Debug.Log("On Press Y level unlocked: after save" + XMLParsingClass.PlayerSelection.UnLockLevel);
            reviewscreenOn = false;
        }
        if (response == "Later" || response == "LATER" || response == "later")
        {
            levelCompletedWithAd = true;
            Debug.Log("On Press Y level unlocked:" + XMLParsingClass.PlayerSelection.UnLockLevel);
            levelNoofCompletedWithAd = XMLParsingClass.PlayerSelection.UnLockLevel;
            PlayerPrefs.SetInt("AdUnlockLevels", XMLParsingClass.PlayerSelection.UnLockLevel);
            Debug.Log("On Press Later level unlocked: after save" + XMLParsingClass.PlayerSelection.UnLockLevel);
            reviewscreenOn = false;
        }
        if (response == "NO" || response == "No" || response == "no")
        {
            MyDebug.Log("User clicked on NO!!");
            // Logs the current UnLockLevel next to the stored value, which this branch leaves
            // unchanged.
            MyDebug.Log("User clicked on NO!!" + XMLParsingClass.PlayerSelection.UnLockLevel + "->" + PlayerPrefs.GetInt("AdUnlockLevels"));
            // Loads the scene at build index 1. This manager survives because of DontDestroyOnLoad
            // in Awake.
            Application.LoadLevel(1);
        }
    }


}
