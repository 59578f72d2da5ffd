/*
 * Runs the main menu scene by swapping screen prefabs in and out. Awake copies saved progress from
 * XMLParsingClass into LevelManager's static fields. When a save exists, it also splits the flat
 * score and star arrays into per-zone lists that the zone, level and high score screens read.
 * Start registers handlers with NotificationCentre under event names that match its methods.
 * Forward navigation pushes the index of the screen being left onto UIScreenFlow before
 * createNextScreen builds the next screen, and Back pops that index. Slides set
 * GameEngine.CurrentLayer to "Disable" until an iTween callback restores "Base".
 */
using IxlaVel.Gaming.Engine;
using Prime31;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class MainMenu : MonoBehaviour
{
    #region Public Declarations..
    /// <summary>
    /// Set in Awake from whether the "RemoveAdds" PlayerPrefs key exists at all; the stored value
    /// is never read. The RemoveAds and Restore store buttons check it before starting an inventory
    /// query.
    /// </summary>
    public static bool isRemoveAddsPurchased;
    /// <summary>
    /// Reset to false in Start and set to true only by the Restore button, just before its
    /// inventory query; the RemoveAds button leaves it false.
    /// </summary>
    public static bool isRestoreEvent;
    public GameObject MainMenuScreen, HighScoreScreen, OptionsScreen, ZoneScoreScreen, ZoneSelectionScreen;
    /// <summary>
    /// Screen prefabs indexed by the numbers passed to createNextScreen. Judging by the handlers, 0
    /// holds the main menu buttons and 1 opens from Options. 2 opens from HighScore, 3 from Store
    /// and 4 from PlayGame (zone selection). 5 opens from a zone button (level selection), 6 from
    /// Shop (gun shop), 7 from Tutorial and 8 from Credits.
    /// </summary>
    public GameObject[] MenuScreenArr;
    /// <summary>
    /// currObj is the live screen instance that the UI lookups search; createNextScreen destroys it
    /// and replaces it with nextObj. Awake expects it to already point at the starting screen,
    /// because Awake reads that screen's SetCoinValue component after a successful load.
    /// </summary>
    public GameObject currObj, nextObj;
    public static string[] GameCenteId;
    /// <summary>
    /// True when alerts are on. Start reads it from StoreScript.getAlertType only when IsAdsEnable
    /// passes, so otherwise it keeps its default of false; OptionsClickEvent flips it and
    /// setSoundValues displays it.
    /// </summary>
    private bool isAlert;
    #endregion
    /// <summary>
    /// Runs before Start. GunUpGrade starts as four zeros so the shop has an array to index even
    /// when no save loads; a successful load replaces it with the saved array.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("RemoveAdds"))
        { 
            isRemoveAddsPurchased = true; 
        }
        else
        { 
            isRemoveAddsPurchased = false;
        }
        GameCenteId = new string[] {"YOUR_PLAY_GAMES_ID_1", "YOUR_PLAY_GAMES_ID_2", "YOUR_PLAY_GAMES_ID_3", "YOUR_PLAY_GAMES_ID_4", "YOUR_PLAY_GAMES_ID_5", "YOUR_PLAY_GAMES_ID_6" };
        LevelManager.GunUpGrade = new int[4];
        XMLParsingClass.UpdateDataBase();
        if (XMLParsingClass.getGameInfo())
        {
            LevelManager.ZoneNo = XMLParsingClass.PlayerSelection.UnLockZone;
            LevelManager.CurrLevel = XMLParsingClass.PlayerSelection.UnLockLevel;
            LevelManager.NewZoneNo = XMLParsingClass.PlayerSelection.NewZone;
            LevelManager.NewCompletedLevel = XMLParsingClass.PlayerSelection.NewLevel;
            LevelManager.TotalCoins = XMLParsingClass.PlayerSelection.TotalCoins;
            LevelManager.GunUpGrade = XMLParsingClass.PlayerSelection.GunUpGrade;
            // A save at zone 0, level 0 is treated as level 1 of zone 0, so CompletedLevel below
            // becomes 1, which turns on the high score button and the zone labels.
            if (LevelManager.ZoneNo == 0 && LevelManager.CurrLevel == 0)
            {
                LevelManager.CurrLevel = 1;
            }
            // Six levels per zone: zone 2, level 3 gives 2 * 6 + 3 = 15.
            LevelManager.CompletedLevel = LevelManager.ZoneNo * 6 + LevelManager.CurrLevel;
            // The zone count comes from the flat score array at six entries per zone, so 36 saved
            // scores give 6 zones.
            LevelManager.TotalZone = XMLParsingClass.PlayerSelection.Scores.Length / 6;  
            // Must run after TotalZone is set, because it sizes the per-zone dictionaries from
            // that value.
            getLevelInfo();
            currObj.GetComponent<SetCoinValue>().setCointValue();
        }
        else
        {
            // No saved game: start at zone 1, level 0 with nothing completed. getLevelInfo is only
            // called in the branch above, so scoreData and starData stay empty on this path.
            LevelManager.CompletedLevel = 0;
            LevelManager.ZoneNo = 1;
            LevelManager.CurrLevel = 0;
        }
    }

    /// <summary>
    /// Allows the main menu first-time ad at most once per 24 hours. "LastDay" is rewritten only
    /// when the ad is allowed, so the window runs from the last allowed showing. If the stored time
    /// is 10:00 yesterday and it is now 11:00, 25 hours have passed, so the flag is set and the new
    /// time is stored. After 23 hours the flag is cleared and the old time is kept.
    /// </summary>
    private void showFirstTimeAds()
    {
        if (PlayerPrefs.HasKey("LastDay"))
        {
            // The stored string uses the "dd-MMM-yyyy HH:mm:ss" format written below and is read
            // back with DateTime.Parse under the current culture.
            DateTime _oldDate = DateTime.Parse(PlayerPrefs.GetString("LastDay"));
            TimeSpan _span = DateTime.Now - _oldDate;
            if (_span.TotalHours > 24)
            {
                Singleton<AdsManager>.Me.MainMenuAd.IsShowFirstTimeAd = true;
                PlayerPrefs.SetString("LastDay", DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
            }
            else
            {
                Singleton<AdsManager>.Me.MainMenuAd.IsShowFirstTimeAd = false;
            }
        }
        else
        {
            // No stored time means this is the first check, so the ad is allowed and the window
            // starts now.
            Singleton<AdsManager>.Me.MainMenuAd.IsShowFirstTimeAd = true;
            PlayerPrefs.SetString("LastDay", DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
        }
    }

    /// <summary>
    ///The function to check that player is eligible to show ads or not for that we multiple completed and current zone.
    /// </summary>
    public static bool IsAdsEnable()
    {
        // Static progress measure read straight from PlayerSelection rather than LevelManager:
        // unlocked zone times six, plus unlocked level, plus NewLevel. For example, zone 1, level
        // 4 and NewLevel 2 give 6 + 4 + 2 = 12.
        int adsValue = (XMLParsingClass.PlayerSelection.UnLockZone * 6) + XMLParsingClass.PlayerSelection.UnLockLevel + XMLParsingClass.PlayerSelection.NewLevel;
        print("IsAdsEnable=============>" + adsValue);
        // At 12 or more, ads are enabled. Either way the result is also written to
        // _PGS.CurrentProfile.isShowAds, so every call updates that flag as a side effect.
        if (adsValue >= 12)
        {
            _PGS.CurrentProfile.isShowAds = true;
            return true;
        }
        else
        {
            _PGS.CurrentProfile.isShowAds = false;
            return false;
        }
    }

    /// <summary>
    /// The function for make scoring data structure for level and zone based.
    /// </summary>
    private void getLevelInfo()
    {
        print(LevelManager.CompletedLevel + "LevelManager.TotalZone====================>" + LevelManager.TotalZone);
        // One empty list per zone, keyed 0 to TotalZone - 1. Dictionary.Add throws on an existing
        // key, so this must run only once per MainMenu instance.
        for (int i = 0; i < LevelManager.TotalZone; i++)
        {
            scoreData.Add(i, new List<int>());
            starData.Add(i, new List<int>());
        }
        int zoneIndex = -1;
        // Walks the flat Scores and Stars arrays and moves to the next zone every sixth entry;
        // zoneIndex starts at -1 so entry 0 bumps it to zone 0. The bound is TotalZone squared: 6
        // zones give 36 entries, six per zone, and entries 6 to 11 land in zone 1.
        for (int i = 0; i < (LevelManager.TotalZone * LevelManager.TotalZone); i++)
        {
            if (i % 6 == 0)
            {
                zoneIndex++;
            }
            scoreData[zoneIndex].Add(XMLParsingClass.PlayerSelection.Scores[i]);
            starData[zoneIndex].Add(XMLParsingClass.PlayerSelection.Stars[i]);
        }
    }

    /// <summary>
    /// Runs after Awake has loaded progress, so IsAdsEnable and the navigation handlers see the
    /// loaded values.
    /// </summary>
    void Start()
    {
        if (IsAdsEnable())
        {
            isAlert = StoreScript.getAlertType();
        }
        // The back-stack starts empty; the first forward navigation from the main menu pushes 0.
        UIScreenFlow = new List<int>();
        SoundManager.PlayBGSound((int)SoundType.StorySelection);
        isRestoreEvent = false;
        // Enables input on the base layer; transitions switch it to "Disable" until their
        // callbacks restore it.
        GameEngine.CurrentLayer = "Base";
        // The registered names match handler methods in this class, such as mainMenuClickEvent and
        // GunShopEvent, each taking ButtonEventArgs.
        NotificationCentre.AddObserver(this, "gotFocusEvent");
        NotificationCentre.AddObserver(this, "lostFocusEvent");
        NotificationCentre.AddObserver(this, "mainMenuClickEvent");
        NotificationCentre.AddObserver(this, "highScoreClickEvent");
        NotificationCentre.AddObserver(this, "OptionsClickEvent");
        NotificationCentre.AddObserver(this, "zoneHScoreClickEvent");
        NotificationCentre.AddObserver(this, "zoneSelectionClickEvent");
        NotificationCentre.AddObserver(this, "LevelSelectionClickEvent");
        NotificationCentre.AddObserver(this, "GunShopEvent");
        NotificationCentre.AddObserver(this, "StoreUIClickEvent");
        // On the very first run the key is created as 0 and the launch ad block is skipped. Every
        // later run finds 1, because Start always writes 1 at its end.
        if (!PlayerPrefs.HasKey("firstTimeLaunch"))
        {
            PlayerPrefs.SetInt("firstTimeLaunch", 0);

        }
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("firstTimeLaunch") == 1)
        {
            Debug.Log("Launch screen Ad for game Launch called here..");
            // IsFromSplash is cleared before the ad call, so coming back to the menu later does
            // not request the launch ad again.
            if (Splash.IsFromSplash)
            {
                Splash.IsFromSplash = false;
                MyDebug.Log("Ad will Be calledIS AD READY::" + Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady("YOUR_ADMOB_INTERSTITIAL_ID"));
                AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforLaunchScreen, AdCallManager.instance.launchPlacementID);
            }
        }
        PlayerPrefs.SetInt("firstTimeLaunch", 1);
    }

    #region Base Methods.

    /// <summary>
    /// Gives the focused button, found as the parent of the event's container, hover feedback
    /// chosen by name. Back, ZoneNext and CreditBack recolor their Text material, and GameCenter
    /// shrinks to 0.9 over 0.15 s. The arrow buttons swap to a hover texture, and any other button
    /// gets a fixed gradient color after its current one is saved.
    /// </summary>
    private void gotFocusEvent(ButtonEventArgs arg)
    {
        GameObject _btn = arg.Container.transform.parent.gameObject;
        if (_btn.name == "Back" || _btn.name == "ZoneNext" || _btn.name == "CreditBack")
        {
            _btn.transform.FindChild("Text").GetComponent<Renderer>().material.color = new Color(0.341176480f, 0.145098045f, 0.0313725508f, 1f); ;
        }
        else if (_btn.name == "GameCenter")
        {
            Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
            iTween.ScaleTo(_btn, _scale, 0.15f);
        }
        else if (_btn.name == "LeftButton" || _btn.name == "RightButton")
        {
            // Both arrow buttons use the RightArrow hover texture; lostFocusEvent swaps back to
            // the matching Normal texture.
            _btn.transform.FindChild("Button").GetComponent<Renderer>().material.mainTexture = Resources.Load("TouchPad/RightArrow_Hover") as Texture;
        }
        else
        {
            // Saves the current gradient so lostFocusEvent can restore it. Only one pair is kept,
            // holding the colors of the last button focused through this branch.
            lastTopColor = _btn.transform.FindChild("Text").GetComponent<exSpriteFont>().topColor;
            lastBotColor = _btn.transform.FindChild("Text").GetComponent<exSpriteFont>().botColor;
            _btn.transform.FindChild("Text").GetComponent<exSpriteFont>().topColor = new Color(0.341176480f, 0.145098045f, 0.0313725508f, 1f);
            _btn.transform.FindChild("Text").GetComponent<exSpriteFont>().botColor = new Color(0.341176480f, 0.145098045f, 0.0313725508f, 1f);
        }
    }

    /// <summary>
    /// Undoes gotFocusEvent for the same button groups: Back, ZoneNext and CreditBack get a fixed
    /// resting color, GameCenter scales back to 1, and the arrows get their normal texture.
    /// </summary>
    private void lostFocusEvent(ButtonEventArgs arg)
    {
        GameObject _btn = arg.Container.transform.parent.gameObject;
        if (_btn.name == "Back" || _btn.name == "ZoneNext" || _btn.name == "CreditBack")
        {
            _btn.transform.FindChild("Text").GetComponent<Renderer>().material.color = new Color(0.0823529437f, 0.07843137f, 0.0705882385f, 1f);
        }
        else if (_btn.name == "GameCenter")
        {
            Vector3 _scale = new Vector3(1f, 1f, 1f);
            iTween.ScaleTo(_btn, _scale, 0.15f);
        }
        else if (_btn.name == "LeftButton" || _btn.name == "RightButton")
        {
            _btn.transform.FindChild("Button").GetComponent<Renderer>().material.mainTexture = Resources.Load("TouchPad/RightArrow_Normal") as Texture;
        }
        else
        {
            // lastTopColor and lastBotColor default to colors with alpha 0, so nothing is restored
            // until gotFocusEvent has saved colors whose alphas are both nonzero.
            if (lastTopColor.a != 0 && lastBotColor.a != 0)
            {
                _btn.transform.FindChild("Text").GetComponent<exSpriteFont>().topColor = lastTopColor;
                _btn.transform.FindChild("Text").GetComponent<exSpriteFont>().botColor = lastBotColor;
            }
        }
    }

    private void gotBackBFocusEvent(ButtonEventArgs arg)
    {

    }

    private void lostBackBFocusEvent(ButtonEventArgs arg)
    {

    }

    #endregion

    #region Main Menu Variables and Methods.

    /// <summary>
    /// Each navigating case pushes 0, the main menu's slot, so Back on the next screen returns
    /// here. High scores open only once CompletedLevel is above 0.
    /// </summary>
    private void mainMenuClickEvent(ButtonEventArgs arg)
    {
        switch (arg.Container.transform.parent.gameObject.name)
        {
            case "PlayGame":
                UIScreenFlow.Add(0);
                createNextScreen(4);
                // Must follow createNextScreen, because setZoneSelectionUI writes into the new
                // currObj.
                setZoneSelectionUI();
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Share":
                string _share = "Get your guns ready to experience the ultimate western shooting challenge. Checkout Gunslinger.";
                // When AdIDManager's crashData.crashOnShare equals "1", Application.Quit is
                // requested before the share intent is sent.
                if (AdIDManager.instance.crashData.crashOnShare == "1")
                {
                    Application.Quit();
                }
                EtceteraAndroid.shareWithNativeShareIntent(_share + "http://share.example/gunslinger", " GunSlinger ", "ShareWith..");
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "HighScore":
                if (LevelManager.CompletedLevel > 0)
                {
                    UIScreenFlow.Add(0);
                    createNextScreen(2);
                    // Paging starts at the first high score page. getHSScreens must run before
                    // setZoneScoreValues, which indexes hsScreenList with ZoneHScore.
                    ZoneHScore = 0;
                    getHSScreens();
                    setZoneScoreValues(0);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Options":
                UIScreenFlow.Add(0);
                createNextScreen(1);
                setSoundValues();
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Store":
                UIScreenFlow.Add(0);
                createNextScreen(3);
                // Counts store visits from the main menu only; the Back case in StoreUIClickEvent
                // compares this count with InAppCloseCount to decide when to show an ad.
                iapClickCount++;
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Shop":
                UIScreenFlow.Add(0);
                createNextScreen(6);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
        }
    }

    /// <summary>
    /// Zone buttons open level selection for their zone after a lock check. Zone1 and Zone5 always
    /// open, and Zone2 to Zone4 need LevelManager.ZoneNo above 0, 1 and 2 respectively. Zone6 needs
    /// NewZoneNo of at least 2. A locked zone only logs. Opening a zone pushes 4 and records the
    /// entry time.
    /// </summary>
    private void zoneSelectionClickEvent(ButtonEventArgs arg)
    {
        switch (arg.Container.transform.parent.gameObject.name)
        {
            case "Zone1":
                // The empty branch still runs IsAdsEnable, which updates
                // _PGS.CurrentProfile.isShowAds.
                if (IsAdsEnable())
                {
                }
                // SelectedZone is zero-based and must be set before setLevelUI, which reads that
                // zone's score and star lists.
                LevelManager.SelectedZone = 0;
                UIScreenFlow.Add(4);
                createNextScreen(5);
                setLevelUI();
                // Stores Time.time, seconds since the app started, in the "ZonePTime" pref.
                PlayerPrefs.SetFloat("ZonePTime", Time.time);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Zone2":
                if (LevelManager.ZoneNo > 0)
                {
                    if (IsAdsEnable())
                    {
                    }
                    LevelManager.SelectedZone = 1;
                    UIScreenFlow.Add(4);
                    createNextScreen(5);
                    setLevelUI();
                    PlayerPrefs.SetFloat("ZonePTime", Time.time);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Zone3":
                if (LevelManager.ZoneNo > 1)
                {
                    if (IsAdsEnable())
                    {
                    }
                    LevelManager.SelectedZone = 2;
                    UIScreenFlow.Add(4);
                    createNextScreen(5);
                    setLevelUI();
                    PlayerPrefs.SetFloat("ZonePTime", Time.time);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Zone4":
                if (LevelManager.ZoneNo > 2)
                {
                    if (IsAdsEnable())
                    {
                    }
                    LevelManager.SelectedZone = 3;
                    UIScreenFlow.Add(4);
                    createNextScreen(5);
                    setLevelUI();
                    PlayerPrefs.SetFloat("ZonePTime", Time.time);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Zone5":
                Debug.Log("ZOne 5 selected from main menu");
                if (IsAdsEnable())
                {
                }
                LevelManager.SelectedZone = 4;
                UIScreenFlow.Add(4);
                createNextScreen(5);
                setLevelUI();
                PlayerPrefs.SetFloat("ZonePTime", Time.time);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Zone6":
                if (LevelManager.NewZoneNo >= 2)
                {
                    if (IsAdsEnable())
                    {
                    }
                    LevelManager.SelectedZone = 5;
                    UIScreenFlow.Add(4);
                    createNextScreen(5);
                    setLevelUI();
                    PlayerPrefs.SetFloat("ZonePTime", Time.time);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Shop":
                UIScreenFlow.Add(4);
                createNextScreen(6);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Store":
                UIScreenFlow.Add(4);
                createNextScreen(3);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            // Zone buttons sit on two pages. When isNextZone is true, the page with zones 1 to 4
            // is showing and Back leaves the screen. When it is false, zones 5 and 6 are showing,
            // so Back slides the button holder to x -0.4 and brings back the first page's title,
            // ZoneNext and star total.
            case "Back":
                if (isNextZone)
                {
                    int _back = UIScreenFlow[(UIScreenFlow.Count - 1)];
                    UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1)); ;
                    createNextScreen(_back);
                }
                else
                {
                    // The header shows the star total for keys 0 to 3, the first page's zones;
                    // ZoneNext shows the total for keys 4 and 5 instead.
                    arg.Container.transform.root.FindChild("StaticButtons").transform.FindChild("TotalStars").FindChild("Text").GetComponent<exSpriteFont>().text = ((starData[0].Sum() + starData[1].Sum() + starData[2].Sum() + starData[3].Sum())).ToString();
                    arg.Container.transform.root.FindChild("SnowTextures").gameObject.SetActive(false);
                    // Input stays disabled until the slide completes and iTween calls nextZone on
                    // this object.
                    GameEngine.CurrentLayer = "Disable";
                    isNextZone = true;
                    iTween.MoveTo(arg.Container.transform.root.FindChild("Buttons").gameObject, iTween.Hash("x", -0.4f, "islocal", true, "ignoretimescale", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "nextZone", "oncompletetarget", this.gameObject));
                    arg.Container.transform.root.FindChild("StaticButtons").FindChild("ZoneNext").gameObject.SetActive(true);
                    arg.Container.transform.root.FindChild("Title").gameObject.SetActive(true);
                    print(arg.Container.transform.root.FindChild("StaticButtons").FindChild("ZoneNext").gameObject.name);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            // Hides the ZoneNext button itself and slides the holder to x -19 to show zones 5 and
            // 6, turning on the snow textures and hiding the title; nextZone re-enables input.
            case "ZoneNext":
                GameEngine.CurrentLayer = "Disable";
                isNextZone = false;
                arg.Container.transform.parent.gameObject.SetActive(false);
                GameObject btnHolder = arg.Container.transform.root.FindChild("Buttons").gameObject;
                iTween.MoveTo(btnHolder, iTween.Hash("x", -19f, "islocal", true, "ignoretimescale", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "nextZone", "oncompletetarget", this.gameObject));
                print(arg.Container.transform.root.name + "     <==========>" + isNextZone + " " + arg.Container.transform.root.FindChild("Buttons").name);
                arg.Container.transform.root.FindChild("SnowTextures").gameObject.SetActive(true);
                arg.Container.transform.root.FindChild("StaticButtons").transform.FindChild("TotalStars").FindChild("Text").GetComponent<exSpriteFont>().text = ((starData[4].Sum() + starData[5].Sum())).ToString();
                arg.Container.transform.root.FindChild("Title").gameObject.SetActive(false);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This function is for re-enable touch events for touch screen 
    /// </summary>
    private void nextZone()
    {
        // Called by name as the iTween oncomplete target of the zone page slides, returning input
        // to the base layer.
        GameEngine.CurrentLayer = "Base";
    }



    /// <summary>
    /// Fills a freshly created zone selection screen. It starts on the first page and moves to the
    /// second if the selected zone is 5 or 6. It writes score and star tags for the zones reached,
    /// unlocks Zone5 every time, and unlocks Zone6 when enough zone 5 stars and new-zone levels
    /// exist.
    /// </summary>
    private void setZoneSelectionUI()
    {
        isNextZone = true;
        GameObject _zoneSelection = currObj.transform.FindChild("Buttons").gameObject;
        List<int> _stars = new List<int>();
        List<int> _score = new List<int>();
        int _zonesToLabel = 0;
        // With no completed level, the per-zone labels and the page choice are skipped.
        if (LevelManager.CompletedLevel > 0)
        {
            foreach (int i in scoreData.Keys)
            {
                _score.Add(scoreData[i].Sum());
                _stars.Add(starData[i].Sum());
            }
            // Zones reached are ZoneNo, plus one if a level of the next zone has been started.
            // ZoneNo 2 with CurrLevel 3 labels Zone1 to Zone3; ZoneNo 2 with CurrLevel 0 labels
            // Zone1 and Zone2.
            _zonesToLabel = LevelManager.ZoneNo;
            if (LevelManager.CurrLevel > 0)
            {
                _zonesToLabel++;
            }
            // The header total covers the first four zones, the ones on the first page.
            currObj.transform.FindChild("StaticButtons").transform.FindChild("TotalStars").FindChild("Text").GetComponent<exSpriteFont>().text = ((_stars[0] + _stars[1] + _stars[2] + _stars[3])).ToString();
            _zoneSelection = currObj.transform.FindChild("Buttons").gameObject;
            // SelectedZone 4 or 5 belongs to the second page. The holder is placed directly at x
            // -19, where the ZoneNext slide ends, and the header shows the zone 5 and 6 star
            // total.
            if (LevelManager.SelectedZone >= 4)
            {
                _zoneSelection.transform.localPosition = new Vector3(-19, _zoneSelection.transform.localPosition.y, _zoneSelection.transform.localPosition.z);
                currObj.transform.FindChild("StaticButtons").transform.FindChild("ZoneNext").gameObject.SetActive(false);
                isNextZone = false;
                currObj.transform.FindChild("SnowTextures").gameObject.SetActive(true);
                currObj.transform.FindChild("StaticButtons").transform.FindChild("TotalStars").FindChild("Text").GetComponent<exSpriteFont>().text = ((starData[4].Sum() + starData[5].Sum())).ToString();
                currObj.transform.FindChild("Title").gameObject.SetActive(false);
            }
            for (int i = 0; i < _zonesToLabel; i++)
            {
                Transform _Tag = _zoneSelection.transform.FindChild("Zone" + (i + 1)).FindChild("Tag");
                // Zone1's tag and lock are left as the prefab has them; other reached zones show
                // their tag and hide their lock.
                if (i != 0)
                {
                    _Tag.gameObject.SetActive(true);
                    _zoneSelection.transform.FindChild("Zone" + (i + 1)).FindChild("LockTag").gameObject.SetActive(false);
                }
                _Tag.FindChild("ScoreText").GetComponent<exSpriteFont>().text = _score[i].ToString();
                // Out of 18: six levels, each with up to three stars.
                _Tag.FindChild("TotalStars").GetComponent<exSpriteFont>().text = _stars[i].ToString() + "/18";
            }
        }
        print("setZoneSelectionUI=======>" + scoreData[4].Sum().ToString());
        _zoneSelection = currObj.transform.FindChild("Buttons").gameObject;
        // Zone5 is unlocked and labeled regardless of ZoneNo, matching zoneSelectionClickEvent,
        // which opens Zone5 without a check.
        Transform _Tag1 = _zoneSelection.transform.FindChild("Zone5").FindChild("Tag");
        _Tag1.gameObject.SetActive(true);
        _zoneSelection.transform.FindChild("Zone5").FindChild("LockTag").gameObject.SetActive(false);
        _Tag1.FindChild("ScoreText").GetComponent<exSpriteFont>().text = scoreData[4].Sum().ToString();
        _Tag1.FindChild("TotalStars").GetComponent<exSpriteFont>().text = starData[4].Sum().ToString() + "/18";
        // Zone6 is shown unlocked when zone 5 has at least LevelManager.MinStarInZone stars and
        // NewCompletedLevel is 6 or more. Opening it is gated separately, on NewZoneNo, in
        // zoneSelectionClickEvent.
        if (starData[4].Sum() >= LevelManager.MinStarInZone && LevelManager.NewCompletedLevel >= 6)
        {
            Transform _Tag6 = _zoneSelection.transform.FindChild("Zone6").FindChild("Tag");
            _Tag6.gameObject.SetActive(true);
            _zoneSelection.transform.FindChild("Zone6").FindChild("LockTag").gameObject.SetActive(false);
            _Tag6.FindChild("ScoreText").GetComponent<exSpriteFont>().text = scoreData[5].Sum().ToString();
            _Tag6.FindChild("TotalStars").GetComponent<exSpriteFont>().text = starData[5].Sum().ToString() + "/18";
        }
    }



    #endregion

    #region High Score Variables and Methods.
    //////////////////// High score Screen /////////////////////////////
    private Dictionary<int, List<int>> scoreData = new Dictionary<int, List<int>>();
    /// <summary>
    /// Per-zone lists keyed by zero-based zone index, in level order: scoreData holds each level's
    /// score and starData its star count. Both are filled once by getLevelInfo.
    /// </summary>
    private Dictionary<int, List<int>> starData = new Dictionary<int, List<int>>();
    /// <summary>
    /// The number of level buttons setLevelUI unlocked in the shown zone; LevelSelectionClickEvent
    /// compares against it before loading a level.
    /// </summary>
    private int LevelInZone;
    /// <summary>
    /// ZoneHScore is the current page index into hsScreenList, not a zone number. TotalZScore is
    /// the sum shown on that page, which Share quotes.
    /// </summary>
    private int ZoneHScore, TotalZScore;
    /// <summary>
    /// Index of the last high score page, equal to hsScreenList.Count - 1.
    /// </summary>
    private int totalHSScreen;
    private List<int> hsScreenList;

    /// <summary>
    /// Handles the buttons of the high score screen.
    /// </summary>
    /// <param name="arg"></param>
    private void highScoreClickEvent(ButtonEventArgs arg)
    {
        // Left and Right page through hsScreenList and pass the direction so the board slides.
        // Left is hidden on page 0 and Right on the last page.
        switch (arg.Container.transform.parent.gameObject.name)
        {
            case "LeftButton":
                if (ZoneHScore > 0)
                {
                    ZoneHScore--;
                    setZoneScoreValues(-1);
                    if (ZoneHScore == 0)
                    {
                        arg.Container.transform.parent.parent.FindChild("LeftButton").gameObject.SetActive(false);
                    }
                    arg.Container.transform.parent.parent.FindChild("RightButton").gameObject.SetActive(true);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "RightButton":
                // Right moves only while pages remain; on the last page it only logs.
                if (totalHSScreen > ZoneHScore)
                {
                    ZoneHScore++;
                    setZoneScoreValues(1);
                    arg.Container.transform.parent.parent.FindChild("LeftButton").gameObject.SetActive(true);
                    if (ZoneHScore == totalHSScreen)
                    {
                        arg.Container.transform.parent.parent.FindChild("RightButton").gameObject.SetActive(false);
                    }
                }
                else
                {
                    print("Play Game And Make Score");
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "GameCenter":
                // Opens the leaderboards UI through PlayGameServices; the current page entry is
                // only printed.
                print(hsScreenList[ZoneHScore]);
                PlayGameServices.showLeaderboards();
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Share":
                // Share runs only when the current page has a nonzero total.
                if (TotalZScore > 0)
                {
                    string _share = "Can you hit the bullseye and beat my highscore of " + TotalZScore.ToString() + "? ";
                    EtceteraAndroid.shareWithNativeShareIntent(_share + "http://share.example/gunslinger", " GunSlinger ", "ShareWith..");
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            // Pops the screen that opened high scores and rebuilds it.
            case "Back":
                int _back = UIScreenFlow[(UIScreenFlow.Count - 1)];
                UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1)); ;
                createNextScreen(_back);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Achievements":
                Prime31.PlayGameServices.showAchievements();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The function for show total highscore of zone.
    /// </summary>
    private void getHSScreens()
    {
        // Builds the page list. Page 0 is zone 0, followed by each later zone with any score; zone
        // index 4 is added if missing, so zone 5 always has a page. With scores only in zones 0
        // and 1, the list is [0, 1, 4] and totalHSScreen is 2.
        hsScreenList = new List<int>();
        hsScreenList.Add(0);
        for (int i = 0; i < scoreData.Count; i++)
        {
            if ((i != 0) && (scoreData[i].Sum() > 0))
            {
                hsScreenList.Add(i);
                print(i + " <======> " + scoreData[i].Sum());
            }
        }
        if (!hsScreenList.Contains(4))
        {
            hsScreenList.Add(4);
        }
        totalHSScreen = hsScreenList.Count - 1;
    }
    /// <summary>
    /// Puts the board for hsScreenList[ZoneHScore] on screen. A direction of 0 updates in place; +1
    /// or -1 slides a copy in from the right or left.
    /// </summary>
    private void setZoneScoreValues(int direction)
    {
        int _zone = hsScreenList[ZoneHScore];
        List<int> _scores = scoreData[_zone];
        string _text = string.Empty;
        string _number = string.Empty;
        for (int j = 0; j < _scores.Count; j++)
        {
            _text = _text + _scores[j].ToString() + "\n";
            _number = _number + (j + 1).ToString() + "\n";
        }
        GameObject _ScoreText = currObj.transform.FindChild("ScoreBoardText").gameObject;
        // With a single page there is no page to the right, so Right is hidden.
        if (totalHSScreen == 0)
        {
            currObj.transform.FindChild("Buttons").FindChild("RightButton").gameObject.SetActive(false);
        }
        // Share is offered only for a page with a nonzero total, matching the check in
        // highScoreClickEvent.
        if (_scores.Sum() > 0)
        {
            currObj.transform.FindChild("Buttons").FindChild("Share").gameObject.SetActive(true);
        }
        else
        {
            currObj.transform.FindChild("Buttons").FindChild("Share").gameObject.SetActive(false);
        }
        if (direction == 0)
        {
            _ScoreText.transform.FindChild("SNumber").GetComponent<exSpriteFont>().text = _number;
            _ScoreText.transform.FindChild("Score").GetComponent<exSpriteFont>().text = _text;
            TotalZScore = _scores.Sum();
            _ScoreText.transform.FindChild("TotalScore").GetComponent<exSpriteFont>().text = TotalZScore.ToString();
            _ScoreText.transform.FindChild("Title").FindChild("Text").GetComponent<exSpriteFont>().text = "ZONE " + (_zone + 1).ToString() + " SCORES";
        }
        else
        {
            // The new board enters from the side matching the direction. With +1 it starts at x 40
            // while the old board leaves toward x -40; -1 is the mirror. The new board moves to
            // world x 20 over 0.2 s.
            float _startX = -40;
            if (direction > 0)
            {
                _startX = 40;
            }
            // The copy takes the original's name, so FindChild("ScoreBoardText") finds it once the
            // old board is destroyed 0.1 s later.
            GameObject _newBoard = Instantiate(_ScoreText);
            _newBoard.name = "ScoreBoardText";
            _newBoard.transform.parent = currObj.transform;
            _newBoard.transform.position = new Vector3(_startX, 22.5f, 22f);
            _newBoard.transform.FindChild("SNumber").GetComponent<exSpriteFont>().text = _number;
            _newBoard.transform.FindChild("Score").GetComponent<exSpriteFont>().text = _text;
            TotalZScore = _scores.Sum();
            _newBoard.transform.FindChild("TotalScore").GetComponent<exSpriteFont>().text = TotalZScore.ToString();
            _newBoard.transform.FindChild("Title").FindChild("Text").GetComponent<exSpriteFont>().text = "ZONE " + (_zone + 1).ToString() + " SCORES";
            iTween.MoveTo(_newBoard, iTween.Hash("x", 20f, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "nextSBoard", "oncompletetarget", this.gameObject));
            iTween.MoveTo(_ScoreText, iTween.Hash("x", -_startX, "time", 0.1f, "easetype", iTween.EaseType.linear));
            Destroy(_ScoreText, 0.1f);
            // Input stays disabled until the new board arrives and iTween calls nextSBoard.
            GameEngine.CurrentLayer = "Disable";
        }
    }

    private void nextSBoard()
    {
        // iTween oncomplete target of the score board slide; returns input to the base layer.
        GameEngine.CurrentLayer = "Base";
    }
    #endregion

    #region Options Variables and Methods.

    /// <summary>
    /// This function is for option screen setting for sound and tutorial and credit.
    /// </summary>
    private void setSoundValues()
    {
        // Syncs a freshly created options screen with the current state. The BGSound row shows
        // SoundManager.IsGameSound and the SFXSound row shows SoundManager.IsBGSound, the same
        // flags OptionsClickEvent flips for each row. The alerts label shows isAlert.
        Transform _soundOption = currObj.transform.FindChild("Buttons").FindChild("BGSound");
        if (SoundManager.IsGameSound)
        {
            _soundOption.FindChild("SoundOff").GetComponent<Renderer>().enabled = false;
            _soundOption.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
        }
        else
        {
            _soundOption.FindChild("SoundOff").GetComponent<Renderer>().enabled = true;
            _soundOption.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
        }
        _soundOption = currObj.transform.FindChild("Buttons").FindChild("SFXSound");
        if (SoundManager.IsBGSound)
        {
            _soundOption.FindChild("SoundOff").GetComponent<Renderer>().enabled = false;
            _soundOption.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
        }
        else
        {
            _soundOption.FindChild("SoundOff").GetComponent<Renderer>().enabled = true;
            _soundOption.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
        }
        _soundOption = currObj.transform.FindChild("Buttons").FindChild("AlertsOn");
        if (isAlert)
        {
            _soundOption.FindChild("Text").GetComponent<exSpriteFont>().text = "Alerts On";
        }
        else
        {
            _soundOption.FindChild("Text").GetComponent<exSpriteFont>().text = "Alerts Off";
        }
    }

    private void OptionsClickEvent(ButtonEventArgs arg)
    {
        // Handles options, credits, tutorial and their Back buttons. Credits and Tutorial push 1,
        // so their Back or Ok returns to options.
        switch (arg.Container.transform.parent.gameObject.name)
        {
            case "AlertsOn":
                Transform _toggleParent = arg.Container.transform.parent;

                if (isAlert)
                {
                    // The "Alert" pref stores 1 for alerts off and 0 for alerts on. Turning alerts
                    // off cancels notifications through StoreScript; turning them on calls
                    // StoreScript.LocalNotificationCenter.
                    PlayerPrefs.SetInt("Alert", 1);
                    _toggleParent.FindChild("Text").GetComponent<exSpriteFont>().text = "Alerts Off";
                    isAlert = false;
                    StoreScript.CancelNotification();
                }
                else
                {
                    _toggleParent.FindChild("Text").GetComponent<exSpriteFont>().text = "Alerts On";
                    isAlert = true;
                    PlayerPrefs.SetInt("Alert", 0);
                    StoreScript.LocalNotificationCenter();
                }

                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "BGSound":
                Transform _soundParent = arg.Container.transform.parent;

                // The BGSound row acts as a master toggle: it pauses or resumes sound, sets
                // IsSFXSound to match and mutes or unmutes _SFXController.
                if (SoundManager.IsGameSound)
                {
                    _soundParent.FindChild("SoundOff").GetComponent<Renderer>().enabled = true;
                    _soundParent.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
                    SoundManager.IsGameSound = false;
                    SoundManager.PauseSound();
                    SoundManager.IsSFXSound = false;
                    _SFXController.Mute(true);
                }
                else
                {
                    _soundParent.FindChild("SoundOff").GetComponent<Renderer>().enabled = false;
                    _soundParent.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
                    SoundManager.IsGameSound = true;
                    SoundManager.ResumeSound();
                    SoundManager.IsSFXSound = true;
                    _SFXController.Mute(false);
                }

                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Credits":
                UIScreenFlow.Add(1);
                createNextScreen(8);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Profile":
                ProfileMainMenu.Instance.OnProfile();
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "SFXSound":
                Transform _sfxParent = arg.Container.transform.parent;

                // The SFXSound row flips IsBGSound and lets SoundManager.setBGSound apply the
                // change.
                if (SoundManager.IsBGSound)
                {
                    _sfxParent.FindChild("SoundOff").GetComponent<Renderer>().enabled = true;
                    _sfxParent.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
                    SoundManager.IsBGSound = false;
                    SoundManager.setBGSound();
                }
                else
                {
                    _sfxParent.FindChild("SoundOff").GetComponent<Renderer>().enabled = false;
                    _sfxParent.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
                    SoundManager.IsBGSound = true;
                    SoundManager.setBGSound();
                }

                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Tutorial":
                // Tutorial pages are named TutorialScreen0 to TutorialScreen3. The page index
                // restarts at 0 each time the tutorial opens.
                tutorialIndex = 0;
                UIScreenFlow.Add(1);
                createNextScreen(7);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Back":
                int _previous = UIScreenFlow[(UIScreenFlow.Count - 1)];
                UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1)); ;
                createNextScreen(_previous);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "CreditBack":
                _previous = UIScreenFlow[(UIScreenFlow.Count - 1)];
                UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1)); ;
                createNextScreen(_previous);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "LeftButton":
                Transform parentObj = arg.Container.transform.parent.parent;
                // Left steps back one page by hiding the current TutorialScreen and showing the
                // previous one. Left hides itself at page 0 and Right reappears. parentObj is the
                // arrows' holder, whose parent contains the pages.
                if (tutorialIndex > 0)
                {
                    parentObj.parent.FindChild("TutorialScreen" + tutorialIndex).gameObject.SetActive(false);
                    tutorialIndex--;
                    parentObj.parent.FindChild("TutorialScreen" + tutorialIndex).gameObject.SetActive(true);
                    if (tutorialIndex == 0)
                    {
                        parentObj.FindChild("LeftButton").gameObject.SetActive(false);
                    }
                    parentObj.FindChild("RightButton").gameObject.SetActive(true);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "RightButton":
                parentObj = arg.Container.transform.parent.parent;
                // Right stops at page 3 and hides itself when it gets there.
                if (3 > tutorialIndex)
                {
                    parentObj.parent.FindChild("TutorialScreen" + tutorialIndex).gameObject.SetActive(false);
                    tutorialIndex++;
                    parentObj.parent.FindChild("TutorialScreen" + tutorialIndex).gameObject.SetActive(true);
                    parentObj.FindChild("LeftButton").gameObject.SetActive(true);
                    if (tutorialIndex == 3)
                    {
                        parentObj.FindChild("RightButton").gameObject.SetActive(false);
                    }
                }
                else
                {
                    print("Play Game And Make Score");
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Next":
                // Next switches from TutorialScreen1 to TutorialScreen2 without changing
                // tutorialIndex; the pages sit three levels above the button's container.
                parentObj = arg.Container.transform.parent.parent.parent;
                parentObj.FindChild("TutorialScreen1").gameObject.SetActive(false);
                parentObj.FindChild("TutorialScreen2").gameObject.SetActive(true);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Ok":
                // Ok pops back to options, then re-applies the toggle state to the new options
                // instance.
                int _back = UIScreenFlow[(UIScreenFlow.Count - 1)];
                UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1)); ;
                createNextScreen(_back);
                setSoundValues();
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
        }
    }

    /// <summary>
    /// This function is for set gun shop ui after purchasing.
    /// </summary>
    /// <param name="ParentObj"></param>
    private void setShopText(Transform ParentObj)
    {
        // Marks a gun button as owned: the label reads "Owned" and moves left, and the coin icon
        // is hidden. It also copies GunUpGrade and TotalCoins into PlayerSelection, saves, and
        // refreshes the coin label on the gun screen, found two levels above the button.
        // setGunShopValues calls it for each owned gun while building the screen, so each build
        // saves again.
        Transform _textObj = ParentObj.FindChild("Text");
        _textObj.GetComponent<exSpriteFont>().text = "Owned";
        _textObj.localPosition = new Vector3(-0.05f, _textObj.localPosition.y, _textObj.localPosition.z);
        ParentObj.FindChild("Coin").gameObject.SetActive(false);
        XMLParsingClass.PlayerSelection.GunUpGrade = LevelManager.GunUpGrade;
        XMLParsingClass.PlayerSelection.TotalCoins = LevelManager.TotalCoins;
        XMLParsingClass.SavePlayerPrefabs();
        ParentObj.parent.parent.GetComponent<SetCoinValue>().setCointValue();
    }

    /// <summary>
    /// For set gun upgradation values.
    /// </summary>
    private void checkGunUpdate()
    {
        // Sets "FirstTimeGO" to 1 only when all upgrades are owned; the first zero entry returns
        // early.
        for (int i = 0; i < LevelManager.GunUpGrade.Length; i++)
        {
            if (LevelManager.GunUpGrade[i] == 0)
            {
                return;
            }
        }
        PlayerPrefs.SetInt("FirstTimeGO", 1);
    }

    /// <summary>
    /// For Handle all event for gun up gradation.
    /// </summary>
    /// <param name="arg"></param>
    private void GunShopEvent(ButtonEventArgs arg)
    {
        // Each Gun button buys its upgrade once. An owned slot does nothing. With enough coins,
        // the price is deducted and the slot set to 1; the purchase is saved and logged. With too
        // few coins the store opens, pushing 6 so Back returns here. For example, 500 coins and a
        // 300 price leave 200.
        Transform _button = arg.Container.transform.parent;
        // A new dictionary is made per click, so each case adds its single "Purchased" key without
        // clashing with an earlier one.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        switch (_button.name)
        {
            case "Gun1":
                if (LevelManager.GunUpGrade[0] == 0)
                {
                    if (LevelManager.TotalCoins >= InGameUIHandler.GunPrice[0])
                    {
                        LevelManager.TotalCoins -= InGameUIHandler.GunPrice[0];
                        LevelManager.GunUpGrade[0] = 1;
                        // setShopText runs after TotalCoins and GunUpGrade change, so it saves the
                        // new values.
                        setShopText(_button);
                        checkGunUpdate();
                        dict.Add("Purchased", "40% More Stability");
                        FlurryAnalytics.logEvent("Shop Purchase", dict);
                    }
                    else
                    {
                        UIScreenFlow.Add(6);
                        createNextScreen(3);
                    }
                }
                Debug.Log(_button.name);
                break;
            case "Gun2":
                if (LevelManager.GunUpGrade[1] == 0)
                {
                    if (LevelManager.TotalCoins >= InGameUIHandler.GunPrice[1])
                    {
                        LevelManager.TotalCoins -= InGameUIHandler.GunPrice[1];
                        LevelManager.GunUpGrade[1] = 1;
                        setShopText(_button);
                        checkGunUpdate();
                        dict.Add("Purchased", "35% More Accuracy");
                        FlurryAnalytics.logEvent("Shop Purchase", dict);
                    }
                    else
                    {
                        UIScreenFlow.Add(6);
                        createNextScreen(3);
                    }
                }
                Debug.Log(_button.name);
                break;
            case "Gun3":
                if (LevelManager.GunUpGrade[2] == 0)
                {
                    if (LevelManager.TotalCoins >= InGameUIHandler.GunPrice[2])
                    {
                        LevelManager.TotalCoins -= InGameUIHandler.GunPrice[2];
                        LevelManager.GunUpGrade[2] = 1;
                        setShopText(_button);
                        checkGunUpdate();
                        dict.Add("Purchased", "25% More Recoil");
                        FlurryAnalytics.logEvent("Shop Purchase", dict);
                    }
                    else
                    {
                        UIScreenFlow.Add(6);
                        createNextScreen(3);
                    }
                }
                Debug.Log(_button.name);
                break;
            case "Gun4":
                if (LevelManager.GunUpGrade[3] == 0)
                {
                    if (LevelManager.TotalCoins >= InGameUIHandler.GunPrice[3])
                    {
                        LevelManager.TotalCoins -= InGameUIHandler.GunPrice[3];
                        LevelManager.GunUpGrade[3] = 1;
                        setShopText(_button);
                        checkGunUpdate();
                        dict.Add("Purchased", "50% More Fire Rate");
                        FlurryAnalytics.logEvent("Shop Purchase", dict);
                    }
                    else
                    {
                        UIScreenFlow.Add(6);
                        createNextScreen(3);
                    }
                }
                Debug.Log(_button.name);
                break;
            case "Shop":
                Debug.Log(_button.name);
                break;

            case "Store":
                UIScreenFlow.Add(6);
                createNextScreen(3);
                Debug.Log(_button.name);
                break;
            case "Back":
                // Pops the screen that opened the shop and re-fills zone or level selection, which
                // come back with prefab defaults. Every Back from the shop then requests the
                // cancel-screen ad.
                int _back = UIScreenFlow[(UIScreenFlow.Count - 1)];
                UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1));
                createNextScreen(_back);
                if (_back == 4)
                {
                    setZoneSelectionUI();
                }
                else if (_back == 5)
                {
                    setLevelUI();
                }
                Debug.Log(_button.name);
                AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforCancelScreen, AdCallManager.instance.cancelPlacementID);
                break;
            default:
                break;
        }
    }

    #endregion

    #region Level Selection Variables and Methods.

    private void LevelSelectionClickEvent(ButtonEventArgs arg)
    {
        // Level1 always opens; a higher level N needs LevelInZone greater than N - 1, as set by
        // setLevelUI. Levels 1 to 5 load "NightGamePlay" when SelectedZone is above 3 and
        // "GamePlay" otherwise, while Level6 loads "NightGamePlay" every time. A refused level
        // shakes its lock.
        switch (arg.Container.transform.parent.gameObject.name)
        {
            case "Level1":
                if (LevelInZone >= 0)
                {
                    LevelManager.SelectedLevel = 1;
                    if (LevelManager.SelectedZone > 3)
                    {
                        Application.LoadLevel("NightGamePlay");
                    }
                    else
                    {
                        Application.LoadLevel("GamePlay");
                    }
                    EtceteraAndroid.showProgressDialog(string.Empty, "Loading......");
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Level2":
                Debug.Log("On level2 Selection:" + PlayerPrefs.GetInt("AdUnlockLevels"));
                // Level2 also needs the "AdUnlockLevels" pref above 1, apart from progress. When
                // refused, it shakes the lock, and it calls into AdCallManager if fanData.FanType
                // is non-empty and UnLockLevel is above 1.
                if ((LevelInZone > 1) && (PlayerPrefs.GetInt("AdUnlockLevels") > 1))
                {
                    LevelManager.SelectedLevel = 2;
                    if (LevelManager.SelectedZone > 3)
                    {
                        Application.LoadLevel("NightGamePlay");
                    }
                    else
                    {
                        Application.LoadLevel("GamePlay");
                    }
                    EtceteraAndroid.showProgressDialog(string.Empty, "Loading......");

                }
                else
                {
                    Debug.Log("IN else level unlock:" + XMLParsingClass.PlayerSelection.UnLockLevel);
                    VibrateButton(arg.Container.transform.parent);
                    if ((AdIDManager.instance.fanData.FanType != string.Empty) && (XMLParsingClass.PlayerSelection.UnLockLevel > 1))
                    {
                        AdCallManager.instance.ShowReviewScreen();
                    }
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Level3":
                if (LevelInZone > 2)
                {
                    LevelManager.SelectedLevel = 3;
                    if (LevelManager.SelectedZone > 3)
                    {
                        Application.LoadLevel("NightGamePlay");
                    }
                    else
                    {
                        Application.LoadLevel("GamePlay");
                    }
                    EtceteraAndroid.showProgressDialog(string.Empty, "Loading......");
                }
                else
                {
                    VibrateButton(arg.Container.transform.parent);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Level4":
                if (LevelInZone > 3)
                {
                    LevelManager.SelectedLevel = 4;
                    if (LevelManager.SelectedZone > 3)
                    {
                        Application.LoadLevel("NightGamePlay");
                    }
                    else
                    {
                        Application.LoadLevel("GamePlay");
                    }
                    EtceteraAndroid.showProgressDialog(string.Empty, "Loading......");
                }
                else
                {
                    VibrateButton(arg.Container.transform.parent);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Level5":
                if (LevelInZone > 4)
                {
                    LevelManager.SelectedLevel = 5;
                    if (LevelManager.SelectedZone > 3)
                    {
                        Application.LoadLevel("NightGamePlay");
                    }
                    else
                    {
                        Application.LoadLevel("GamePlay");
                    }
                    EtceteraAndroid.showProgressDialog(string.Empty, "Loading......");
                }
                else
                {
                    VibrateButton(arg.Container.transform.parent);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Level6":
                if (LevelInZone > 5)
                {
                    LevelManager.SelectedLevel = 6;
                    Application.LoadLevel("NightGamePlay");
                    EtceteraAndroid.showProgressDialog(string.Empty, "Loading......");
                }
                else
                {
                    VibrateButton(arg.Container.transform.parent);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Shop":
                UIScreenFlow.Add(5);
                createNextScreen(6);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Store":
                UIScreenFlow.Add(5);
                createNextScreen(3);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Back":
                // Pops the previous screen and, when returning to zone selection, rebuilds its
                // labels.
                int _back = UIScreenFlow[(UIScreenFlow.Count - 1)];
                UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1)); ;
                createNextScreen(_back);
                if (_back == 4)
                {
                    setZoneSelectionUI();
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shakes the lock of a locked level button.
    /// </summary>
    /// <param name="parentObj"></param>
    private void VibrateButton(Transform parentObj)
    {
        Debug.Log("MAin Menu");
        // Shakes the button's Lock child on x for 0.5 s and stops the tween at 0.55 s through
        // StopVibrate. Only the most recent lock is remembered in vibrateButton.
        GameObject _lockObj = parentObj.FindChild("Lock").gameObject;
        vibrateButton = _lockObj;
        iTween.ShakePosition(_lockObj, iTween.Hash("x", 0.2f, "time", 0.5f));
        Invoke("StopVibrate", 0.55f);
    }

    private void StopVibrate()
    {
        Debug.Log("Stop in main maenu");
        // Unity's null check is also true for an object destroyed with its screen, so a lock
        // removed by a screen change is skipped.
        if (vibrateButton == null)
        {
            return;
        }
        Debug.Log("In Stop Itween main menu");
        iTween.Stop(vibrateButton);

    }

    /// <summary>
    /// For Level Selection Screen UI
    /// </summary>
    void setLevelUI()
    {
        // Fills level selection for SelectedZone and sets LevelInZone to the number of level
        // buttons it unlocks. Levels are walked in order; each one after the first is unlocked and
        // shows its score and up to three stars. The walk stops after the first level with score
        // 0. Scores [500, 300, 0, 0, 0, 0] unlock Levels 1 to 3 and leave LevelInZone at 3, so
        // Level3 can be played and Level4 cannot.
        List<int> _stars = starData[LevelManager.SelectedZone];
        List<int> _scores = scoreData[LevelManager.SelectedZone];
        LevelManager.TotalScore = _scores.Sum();
        currObj.transform.FindChild("Title").FindChild("Text").GetComponent<exSpriteFont>().text = "ZONE " + (LevelManager.SelectedZone + 1).ToString() + " LEVELS";
        Transform _level = currObj.transform.FindChild("Buttons");
        for (int i = 0; i < _scores.Count; i++)
        {
            LevelInZone = i + 1;
            Transform _starObj = _level.FindChild("Level" + (i + 1)).FindChild("Stars");
            if (i != 0)
            {
                _level.FindChild("Level" + (i + 1)).FindChild("Lock").gameObject.SetActive(false);
            }
            Transform _scoreText = _level.FindChild("Level" + (i + 1)).FindChild("ScoreText");
            _scoreText.gameObject.SetActive(true);
            _scoreText.GetComponent<exSpriteFont>().text = _scores[i].ToString();
            // All three stars are cleared first so only the earned count is lit; counts above 3
            // light all three.
            for (int j = 0; j < 3; j++)
            {
                _starObj.FindChild("GStar" + (j + 1)).gameObject.GetComponent<Renderer>().enabled = false;
            }
            for (int j = 0; j < _stars[i]; j++)
            {
                if (j < 3)
                {
                    _starObj.FindChild("GStar" + (j + 1)).gameObject.GetComponent<Renderer>().enabled = true;
                }
            }
            // A zero score marks the first unplayed level; the loop stops after showing it, so
            // later levels keep their locks.
            if (_scores[i] == 0)
            {
                break;
            }
        }
    }

    #endregion

    #region Store Variables and Methods.

    private void StoreUIClickEvent(ButtonEventArgs arg)
    {
        // Store buttons need an internet connection; without one an alert is shown. Store1 to
        // Store5 set StoreScript.product to productIDs[0] to productIDs[4] and query inventory
        // behind a processing dialog.
        switch (arg.Container.transform.parent.gameObject.name)
        {
            case "Store1":
                if (!GameEngine.IsInternetConnection())
                {
                    EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
                }
                else
                {
                    EtceteraAndroid.showProgressDialog(string.Empty, "Processing......");
                    StoreScript.product = StoreScript.productIDs[0];
                    // queryInventory receives the full ID list, while StoreScript.product marks
                    // which one this click is for.
                    GoogleIAB.queryInventory(StoreScript.productIDs);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Store2":
                if (!GameEngine.IsInternetConnection())
                {
                    EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
                }
                else
                {
                    EtceteraAndroid.showProgressDialog(string.Empty, "Processing......");
                    StoreScript.product = StoreScript.productIDs[1];
                    GoogleIAB.queryInventory(StoreScript.productIDs);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Store3":
                if (!GameEngine.IsInternetConnection())
                {
                    EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
                }
                else
                {
                    EtceteraAndroid.showProgressDialog(string.Empty, "Processing......");
                    StoreScript.product = StoreScript.productIDs[2];
                    GoogleIAB.queryInventory(StoreScript.productIDs);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Store4":
                if (!GameEngine.IsInternetConnection())
                {
                    EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
                }
                else
                {
                    EtceteraAndroid.showProgressDialog(string.Empty, "Processing......");
                    StoreScript.product = StoreScript.productIDs[3];
                    GoogleIAB.queryInventory(StoreScript.productIDs);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Store5":
                if (!GameEngine.IsInternetConnection())
                {
                    EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
                }
                else
                {
                    EtceteraAndroid.showProgressDialog(string.Empty, "Processing......");
                    StoreScript.product = StoreScript.productIDs[4];
                    GoogleIAB.queryInventory(StoreScript.productIDs);
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "RemoveAds":
                if (!GameEngine.IsInternetConnection())
                {
                    EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
                }
                else
                {
                    // RemoveAds and Restore both target productIDs[5] and set
                    // StoreScript.isClickOnAds. Each refuses with an alert once
                    // isRemoveAddsPurchased is true.
                    if (!isRemoveAddsPurchased)
                    {
                        EtceteraAndroid.showProgressDialog(string.Empty, "Processing......");
                        StoreScript.product = StoreScript.productIDs[5];
                        StoreScript.isClickOnAds = true;
                        GoogleIAB.queryInventory(StoreScript.productIDs);
                    }
                    else
                    {
                        EtceteraAndroid.showAlert("Alert...!!!", "Already Purchased.", "OK");
                    }
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Restore":
                if (!GameEngine.IsInternetConnection())
                {
                    EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
                }
                else
                {
                    if (!isRemoveAddsPurchased)
                    {

                        EtceteraAndroid.showProgressDialog(string.Empty, "Processing......");
                        // Only Restore sets isRestoreEvent; RemoveAds leaves it as Start reset it.
                        isRestoreEvent = true;
                        StoreScript.isClickOnAds = true;
                        StoreScript.product = StoreScript.productIDs[5];
                        GoogleIAB.queryInventory(StoreScript.productIDs);
                    }
                    else
                    {
                        EtceteraAndroid.showAlert("Alert...!!!", "Nothing to Restore!.", "OK");
                    }
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Shop":
                UIScreenFlow.Add(3);
                createNextScreen(6);
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                break;
            case "Back":
                // Pops and rebuilds zone or level selection labels. The cancel-screen ad shows
                // when iapClickCount, as text, equals InAppCloseCount. With "2", the ad appears on
                // leaving the store after the second main-menu visit, and the count restarts at 0.
                // Visits from other screens do not count.
                int _back = UIScreenFlow[(UIScreenFlow.Count - 1)];
                UIScreenFlow.RemoveAt((UIScreenFlow.Count - 1)); ;
                createNextScreen(_back);
                if (_back == 4)
                {
                    setZoneSelectionUI();
                }
                else if (_back == 5)
                {
                    setLevelUI();
                }
                Debug.Log(arg.Container.transform.parent.gameObject.name);
                Debug.Log("iapclickCount=" + iapClickCount);
                if (AdIDManager.instance.adsettings.InAppCloseCount == iapClickCount.ToString())
                {
                    Debug.Log("Ad will call this time");
                    iapClickCount = 0;
                    AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforCancelScreen, AdCallManager.instance.cancelPlacementID);
                }
                break;
            default:
                break;
        }
    }

    #endregion
    #region Screen Creation Methods.

    /// <summary>
    /// Back-stack of MenuScreenArr indices. Forward handlers push the index of the screen being
    /// left; Back handlers pop the last entry and rebuild that screen, so they rely on it being
    /// non-empty.
    /// </summary>
    public List<int> UIScreenFlow;
    public int IsFirstTimeLaunch;

    /// <summary>
    /// Refreshes the coin label on the screen that is showing; does nothing when no screen is live
    /// or the screen has no SetCoinValue.
    /// </summary>
    public void setPurchasedCoins()
    {
        if (currObj != null)
        {
            if ((currObj.GetComponents(typeof(SetCoinValue)).Length > 0))
            {
                currObj.GetComponent<SetCoinValue>().setCointValue();
            }
        }
    }

    /// <summary>
    /// Replaces the live screen with a new instance of MenuScreenArr[Index]. Index is removed from
    /// UIScreenFlow first so a screen never sits in the stack below itself. From zone selection,
    /// Shop makes the stack [0, 4], and Store from the shop makes [0, 4, 6]. Shop from the store
    /// pushes 3 and then removes 6, leaving [0, 4, 3], so Back leads to the store, then to zone
    /// selection.
    /// </summary>
    private void createNextScreen(int Index)
    {
        if (UIScreenFlow.Contains(Index))
        {
            UIScreenFlow.Remove(Index);
        }
        GameEngine.CurrentLayer = "Disable";
        nextObj = Instantiate(MenuScreenArr[Index]);
        // Drops the "(Clone)" suffix Unity adds to instantiated objects so the name checks below
        // match the prefab name.
        nextObj.name = nextObj.name.Split('(')[0];

        if (nextObj.name == "GunSelectionScreen")
        {
            // Owned guns are marked before the screen becomes currObj; setShopText reaches the
            // coin label through the button's own parents, so it does not need currObj.
            setGunShopValues(nextObj.transform);
        }
        else if (nextObj.name == "StoreScreen")
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Visits", "From Main Menu");
            FlurryAnalytics.logEvent("Store Visits", dict);
        }

        if (nextObj.GetComponents(typeof(SetCoinValue)).Length > 0)
        {
            nextObj.GetComponent<SetCoinValue>().setCointValue();
        }
        // The old screen is destroyed only after the new one is set up; from here on, lookups
        // through currObj reach the new screen.
        Destroy(currObj);
        currObj = nextObj;
        GameEngine.CurrentLayer = "Base";
    }

    private void setGunShopValues(Transform gunScreen)
    {
        for (int i = 0; i < LevelManager.GunUpGrade.Length; i++)
        {
            if (LevelManager.GunUpGrade[i] == 1)
            {
                setShopText(gunScreen.FindChild("Buttons").FindChild("Gun" + (i + 1)));
            }
        }
    }
    private void createNextScreen(GameObject currPref)
    {
    }

    private void nextScreenCreated()
    {
    }

    private int iapClickCount;

    #endregion
    #region Public Variables and Methods.

    /// <summary>
    /// Gradient colors saved by gotFocusEvent in its generic button branch and restored by
    /// lostFocusEvent.
    /// </summary>
    private Color lastTopColor, lastBotColor;
    /// <summary>
    /// The lock object last shaken by VibrateButton, stopped by StopVibrate.
    /// </summary>
    private GameObject vibrateButton;
    /// <summary>
    /// Current tutorial page, from 0 to 3.
    /// </summary>
    private int tutorialIndex;
    /// <summary>
    /// True while zone selection shows its first page (zones 1 to 4); false on the second page
    /// (zones 5 and 6).
    /// </summary>
    private bool isNextZone;
    #endregion
}
