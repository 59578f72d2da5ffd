/*
 * Runs the in-game menus of a play scene: pause, game over, win, level and zone selection, gun
 * shop, coin store and tutorial. Each menu is a prefab in UIScreenArr chosen by index;
 * createNextScreen instantiates one, sets it up by its name, destroys the previous currObj and
 * makes the new one current. UIScreenFlow works as a back stack: Shop and Store buttons push the
 * index of the screen they came from, and the Back handlers pop it to rebuild that screen. Button
 * presses reach the handlers registered in Start, which each switch on the name of the pressed
 * button's parent object. Progress data is copied from XMLParsingClass.PlayerSelection into
 * per-zone score and star lists by getNextLevelInfo before any screen reads it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using IxlaVel.Gaming.Engine;
using System.Linq;
using System.Runtime.InteropServices;

public class InGameUIHandler : MonoBehaviour
{
	public GameObject GameOverPrefab;
	public GameObject PausePrefab;
	public GameObject StoreScreenPrefab;
	public GameObject GameLockScreenprefab;
	public GameObject ContinueScreenPrefab;
	/// <summary>
	/// The screen now on display, and the one being built by createNextScreen before it replaces
	/// currObj.
	/// </summary>
	GameObject currObj, nextObj;
	public exBitmapFont brownFont = null;
	public exBitmapFont yellowFont = null;
	public GameObject RightTouchPad;
	/// <summary>
	/// Screen prefabs by index; the handlers use 0 and 1 for the two game-over variants, 2 pause, 3
	/// store, 4 win, 5 level selection, 6 gun shop, 7 game-over popup, 8 zone selection and 10 the
	/// game-completed popup.
	/// </summary>
	public GameObject[] UIScreenArr;
	bool isCurrScreenAvailabel;
	/// <summary>
	/// Back stack of screen indices; the last entry is the screen a Back button returns to.
	/// </summary>
	public List<int> UIScreenFlow;
	public GameObject textPrefab;
	public exBitmapFont BoldFont;
	public exBitmapFont NormalFont;
	/// <summary>
	/// Text colours saved by gotFocusEvent so lostFocusEvent can put them back.
	/// </summary>
	Color lastTopColor, lastBotColor;
	/// <summary>
	/// Number of levels shown unlocked in the selected zone, set by setLevelUI; level N can be
	/// started only when this is greater than N-1.
	/// </summary>
	int LevelInZone;
	/// <summary>
	/// Coin price of each gun upgrade, indexed like LevelManager.GunUpGrade.
	/// </summary>
	public static int[] GunPrice = new int[] {
		500,
		1000,
		1500,
		2000
	};
	/// <summary>
	/// Per-zone lists of level scores and stars, keyed by zone index from 0; rebuilt from saved
	/// progress by getNextLevelInfo.
	/// </summary>
	Dictionary<int,List<int>> scoreData;
	Dictionary<int,List<int>> starData;
	public static int GunSelection = 0;
	int totalStars;
	bool isTimeKeyBoard, isBulletKeyBoard;
	/// <summary>
	/// True while the zone screen shows its first page of zones; Back then leaves to the main menu
	/// instead of sliding back.
	/// </summary>
	private bool isNextZone;
	/// <summary>
	/// Bullet purchases made on the current game-over screen, shown as "N X" labels; gameOverScreen
	/// resets them.
	/// </summary>
	int purchaseCount3;
	int purchaseCont1 = 0;
	int purchaseCont2 = 0;
	/// <summary>
	/// Index of the visible tutorial page, from 0 to 4.
	/// </summary>
	int tutorialIndex;
	/// <summary>
	/// Static, so it keeps its value across the scene reload that a replay starts.
	/// </summary>
	public static bool isRestart;
	/// <summary>
	/// Set to 1 while a rewarded interstitial is pending; AdsAward grants the reward only in that
	/// case.
	/// </summary>
	public static int AdTypeNo = 0;
	public static bool IsFreeAds = false;
	GameObject vibrateButton;
	/// <summary>
	/// Which game-over screen index (0 or 1) is showing, pushed on the back stack so Shop and Store
	/// return to the same variant.
	/// </summary>
	int GOScreenNo;
	/// <summary>
	/// Remembers whether the game-over popup came from a win, so Cancel can open the win screen
	/// instead.
	/// </summary>
	private bool isGameWin;
	/// <summary>
	/// Lock chain object taken out of a zone's lock tag to play the unlock animation.
	/// </summary>
	GameObject chainObj;
	/// <summary>
	/// Set before the zone screen is opened after a new zone unlocks; setZoneSelectionUI plays the
	/// chain animation once and clears it.
	/// </summary>
	public static bool isUnlockNewLevel = false;
	
	/// <summary>
	/// Subscribes to interstitial close events for as long as the component is enabled; OnDisable
	/// removes the same handler so a disabled handler gets no callbacks.
	/// </summary>
	void OnEnable()
	{
		Singleton<GoogleMobileAdsScript>.Me.InterstitialClosed += Me_InterstitialClosed;
	}
	void OnDisable()
	{
		Singleton<GoogleMobileAdsScript>.Me.InterstitialClosed -= Me_InterstitialClosed;
	}
	/// <summary>
	/// Forwards the ad unit id as the network argument of AdsAward.
	/// </summary>
	void Me_InterstitialClosed (string adUnitId)
	{
		AdsAward(adUnitId);
	}
	// Use this for initialization
	void Start () 
	{
		// Zones above index 3 use the night music; all others use the day music.
		if(LevelManager.SelectedZone > 3)
			SoundManager.PlayBGSound((int)SoundType.nightPlatform);
		else
			SoundManager.PlayBGSound((int)SoundType.gamePlatform);
		
		// Starts with an empty back stack for the first screen.
		UIScreenFlow = new List<int>();
		
		isTimeKeyBoard = false;
		isBulletKeyBoard = false;
		
		// Registers this component for each named event; every name matches a method of this class
		// with the same name.
		NotificationCentre.AddObserver(this,"gotFocusEvent");
		NotificationCentre.AddObserver(this,"lostFocusEvent");
		NotificationCentre.AddObserver(this,"GameOverClickEvent");
		NotificationCentre.AddObserver(this,"PauseScreenClickEvent");
		NotificationCentre.AddObserver(this,"StoreUIClickEvent");
		NotificationCentre.AddObserver(this,"LevelSelectionClickEvent");
		NotificationCentre.AddObserver(this,"GameWinScreenEvent");
		NotificationCentre.AddObserver(this,"GunShopEvent");
		NotificationCentre.AddObserver(this,"GameOverPopUpEvent");
		NotificationCentre.AddObserver (this, "zoneSelectionClickEvent");
		NotificationCentre.AddObserver(this,"TutorialClickEvent");
		NotificationCentre.AddObserver(this,"AdsAward");
		NotificationCentre.AddObserver(this,"FreeCoinsFail");
		// Loads an interstitial early so the later IsInterstitialReady check can succeed when the
		// player asks for a rewarded ad.
		Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial("ca-app-pub-0000000000000000/0000000000");
		
	}
	
	/// <summary>
	/// Highlights a button on focus; the event's container is a child of the button object, so the
	/// button is its parent.
	/// </summary>
	void gotFocusEvent(ButtonEventArgs arg)
	{
		GameObject Obj = arg.Container.transform.parent.gameObject;
		if(Obj.name == "Back" || Obj.name == "ZoneNext")
		{
			// Back and ZoneNext tint the renderer material of their Text child instead of using
			// sprite-font colours.
			Obj.transform.FindChild("Text").GetComponent<Renderer>().material.color = new Color(0.34117648f,0.14509805f,0.03137255f,1f);
		}
		else if(Obj.name == "LeftButton" || Obj.name == "RightButton")
		{
			// Both arrow buttons swap in the hover texture loaded from Resources.
			Obj.transform.FindChild("Button").GetComponent<Renderer>().material.mainTexture = Resources.Load("TouchPad/RightArrow_Hover") as Texture;
		}
		else
		{
			// Both gradient colours are saved before the highlight so the next lostFocusEvent can
			// restore them.
			lastTopColor = Obj.transform.FindChild("Text").GetComponent<exSpriteFont>().topColor;
			lastBotColor = Obj.transform.FindChild("Text").GetComponent<exSpriteFont>().botColor;
			Obj.transform.FindChild("Text").GetComponent<exSpriteFont>().topColor = new Color(0.34117648f,0.14509805f,0.03137255f,1f);
			Obj.transform.FindChild("Text").GetComponent<exSpriteFont>().botColor = new Color(0.34117648f,0.14509805f,0.03137255f,1f);
		}
		
	}
	/// <summary>
	/// Undoes the highlight of gotFocusEvent, with the same three button groups.
	/// </summary>
	void lostFocusEvent(ButtonEventArgs arg)
	{
		GameObject Obj = arg.Container.transform.parent.gameObject;
		if(Obj.name == "Back" || Obj.name == "ZoneNext")	
		{
			Obj.transform.FindChild("Text").GetComponent<Renderer>().material.color = new Color(0.08235294f,0.078431375f,0.07058824f,1f);
		}
		else if(Obj.name == "LeftButton" || Obj.name == "RightButton"){
			Obj.transform.FindChild("Button").GetComponent<Renderer>().material.mainTexture = 
				Resources.Load("TouchPad/RightArrow_Normal") as Texture;
		}
		else
		{
			
			// A Color field starts as all zeros, so a zero alpha means no colours were saved yet
			// and the text is left as it is.
			if(lastTopColor.a!=0 && lastBotColor.a != 0)
			{
				Obj.transform.FindChild("Text").GetComponent<exSpriteFont>().topColor = lastTopColor;
				Obj.transform.FindChild("Text").GetComponent<exSpriteFont>().botColor = lastBotColor;
			}
		}
	}
	
	/// <summary>
	/// Buttons of the game-over popup (index 7).
	/// </summary>
	void GameOverPopUpEvent(ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "Shop":
			// Pushing 7 makes the gun shop's Back call setGameOverScreen instead of rebuilding the
			// popup.
			UIScreenFlow.Add(7);
			createNextScreen(6);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Cancel":
			setGameOverScreen();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	/// <summary>
	/// Opens the result screen after the popup: the win screen if the popup came from a win,
	/// otherwise game-over variant 2 when time was left on the play timer and variant 1 when it ran
	/// out.
	/// </summary>
	void setGameOverScreen()
	{
		if(isGameWin)
		{
			gameWinScreen();
			// Cleared after use so a later popup starts as a loss unless GameOverPopUp sets it
			// again.
			isGameWin = false;
		}
		else if(MainClass.GamePlayTimer > 0)
		{
			gameOverScreen(2);
		}
		else
		{
			gameOverScreen(1);
		}
	}
	
	
	/// <summary>
	/// Buttons of the game-over screens (indices 0 and 1).
	/// </summary>
	void GameOverClickEvent(ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "PlayAgain":
			
			isRestart = true;
			// Level 6 of any zone and every zone above index 3 play in the night scene.
			if (LevelManager.SelectedLevel == 6 || LevelManager.SelectedZone > 3) 
			{
				Application.LoadLevel ("NightGamePlay");
			}
			else
			{
				Application.LoadLevel ("GamePlay");
			}
			EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			
			// Slides the game-over screen away while the scene loads.
			backCurrScreen();
			
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "SelectLevel":
			// Pushes the variant on display so Back from level selection returns to it.
			UIScreenFlow.Add(GOScreenNo);
			createNextScreen(5);
			// Must follow createNextScreen, because setLevelUI fills in the new currObj.
			setLevelUI();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Shop":
			UIScreenFlow.Add(GOScreenNo);
			createNextScreen(6);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store":
			UIScreenFlow.Add(GOScreenNo);
			createNextScreen(3);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Continue":
			SoundManager.PlayBGSound((int)SoundType.gamePlatform);
			GetComponent<MainClass>().setContinueGameValues();
			RightTouchPad.SetActive(true);
			destroyCurrObj();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// One bullet costs 20 coins: with 35 coins the player ends with 15, PurchasedBullets grows
		// by 1 and the label reads "1 X". Without enough coins the store opens instead.
		case "BuyOneBullet":
			if(LevelManager.TotalCoins >= 20)
			{
				MainClass.PurchasedBullets ++;
				// The bullet count is saved in PlayerPrefs and the coins through XMLParsingClass,
				// so both survive a restart.
				PlayerPrefs.SetInt("PurchasedBullets",MainClass.PurchasedBullets);
				LevelManager.TotalCoins -= 20;
				XMLParsingClass.PlayerSelection.TotalCoins = LevelManager.TotalCoins;
				XMLParsingClass.SavePlayerPrefabs();
				// The pressed button sits under the Buttons group, whose parent holds the
				// SetCoinValue display.
				Transform parentObj = arg.Container.transform.parent.parent;
				parentObj.parent.GetComponent<SetCoinValue>().setCointValue();
				
				// Owning bullets makes Continue usable; createNextScreen disables it when none are
				// owned.
				parentObj.FindChild("Continue").FindChild("Button").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
				parentObj.FindChild("Continue").FindChild("Button").GetComponent<Button>().IsDisabled = false;
				
				purchaseCont1++;
				parentObj.FindChild("BuyOneBullet").FindChild("Bullets").GetComponent<exSpriteFont>().text = purchaseCont1+" X";
			}
			else
			{
				UIScreenFlow.Add(GOScreenNo);
				createNextScreen(3);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// Bulk purchase: 24 bullets for 480 coins, the same 20 coins per bullet.
		case "BuyBullets24":
			if(LevelManager.TotalCoins >= 480)
			{
				MainClass.PurchasedBullets += 24;
				PlayerPrefs.SetInt("PurchasedBullets",MainClass.PurchasedBullets);
				LevelManager.TotalCoins -= 480;
				XMLParsingClass.PlayerSelection.TotalCoins = LevelManager.TotalCoins;
				XMLParsingClass.SavePlayerPrefabs();
				Transform parentObj = arg.Container.transform.parent.parent;
				parentObj.parent.GetComponent<SetCoinValue>().setCointValue();
				
				parentObj.FindChild("Continue").FindChild("Button").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
				parentObj.FindChild("Continue").FindChild("Button").GetComponent<Button>().IsDisabled = false;
				
				purchaseCont2++;
				parentObj.FindChild("BuyBullets24").FindChild("Bullets").GetComponent<exSpriteFont>().text = purchaseCont2+" X";
			}
			else
			{
				UIScreenFlow.Add(GOScreenNo);
				createNextScreen(3);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// Free bullets through an interstitial: AdTypeNo 1 marks the ad as rewarded, so AdsAward
		// calls gameContinue when it closes.
		case "Buy24Bullets":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				Debug.Log("free coins : ShowAds called");
				IsFreeAds = true;
				AdTypeNo = 1;
				if(Singleton<GoogleMobileAdsScript>.Me.IsInterstitialReady("ca-app-pub-0000000000000000/0000000000")){
					Singleton<GoogleMobileAdsScript>.Me.ShowInterstitial("ca-app-pub-0000000000000000/0000000000");			
				}
				else{
					// With no ad loaded, a new one is requested for next time and AdTypeNo goes
					// back to 0 so no reward is pending.
					EtceteraAndroid.showAlert("Sorry!"," Ad Not Avilable Right Now..Please try Later","Ok!");
					Singleton<GoogleMobileAdsScript>.Me.RequestInterstitial("ca-app-pub-0000000000000000/0000000000");
					AdTypeNo = 0;
				}
				Debug.Log("free coins : ShowAds showed");
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		default:
			break;
		}	
	}
	/// <summary>
	/// Tutorial pages are children of the screen named TutorialScreen0 to TutorialScreen4; the
	/// arrows step tutorialIndex and swap the visible page.
	/// </summary>
	void TutorialClickEvent(ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "LeftButton":
			{
				Transform parentObj = arg.Container.transform.parent.parent;
				// At page 0 Left does nothing; on reaching page 0 the Left arrow is hidden.
				if(tutorialIndex > 0)
				{
					parentObj.parent.FindChild("TutorialScreen"+tutorialIndex).gameObject.SetActive(false);
					tutorialIndex--;
					parentObj.parent.FindChild("TutorialScreen"+tutorialIndex).gameObject.SetActive(true);
					if(tutorialIndex == 0)
					{
						parentObj.FindChild("LeftButton").gameObject.SetActive(false);
					}
					parentObj.FindChild("RightButton").gameObject.SetActive(true);
				}
				Debug.Log(arg.Container.transform.parent.gameObject.name);
				break;
			}
		case "RightButton":
			{
				Transform parentObj = arg.Container.transform.parent.parent;
				// Right stops at page 4. Reaching it hides the whole arrow group and shows the
				// fire touch pad at partial alpha.
				if(4 > tutorialIndex)
				{
					parentObj.parent.FindChild("TutorialScreen"+tutorialIndex).gameObject.SetActive(false);
					tutorialIndex++;
					parentObj.parent.FindChild("TutorialScreen"+tutorialIndex).gameObject.SetActive(true);
					parentObj.FindChild("LeftButton").gameObject.SetActive(true);
					if(tutorialIndex == 4)
					{
						parentObj.gameObject.SetActive(false);
						GetComponent<BulletFire>().RightTouchPad.SetActive(true);
						GetComponent<BulletFire>().RightTouchPad.GetComponent<GUITexture>().color = new Color(0.5019608f,0.5019608f,0.5019608f,0.27450982f);
					}
				}
				Debug.Log(arg.Container.transform.parent.gameObject.name);
				break;
			}
		case "Play":
			{
				// Play hides the touch pad by setting its alpha to 0 and then closes the tutorial;
				// destroyCurrObj starts the resume countdown for this screen.
				GetComponent<BulletFire>().RightTouchPad.GetComponent<GUITexture>().color = new Color(0.5019608f,0.5019608f,0.5019608f,0f);
				destroyCurrObj();	
				Debug.Log(arg.Container.transform.parent.gameObject.name);
				break;
			}
		}
	}
	
	
	//Game Win Screen Events
	void GameWinScreenEvent(ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "PlayAgain":
			
			isRestart = true;
			if (LevelManager.SelectedLevel == 6 || LevelManager.SelectedZone > 3) 
			{
				Application.LoadLevel ("NightGamePlay");
			}
			else
			{
				Application.LoadLevel ("GamePlay");
			}
			EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "SelectLevel":
			// 4 is the win screen index, so Back from level selection returns here.
			UIScreenFlow.Add (4);
			createNextScreen(5);
			setLevelUI();
			GameEngine.CurrentLayer = "Base";
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "NextLevel":
			// Reloads progress first; getTotalScore and getCurrZoneStars read the refreshed lists.
			getNextLevelInfo();
			LevelManager.TotalScore = getTotalScore();
			
			// After the last level of a zone the zone screen opens; a message is added to it when
			// the stars do not unlock the next zone.
			if(LevelManager.SelectedLevel == 6)
			{
				createNextScreen(8);
				setZoneSelectionUI();
				if(LevelManager.SelectedZone == 4)
				{
					// Zone index 4 is judged by its own stars against MinStarInZone.
					if(starData[4].Sum() < LevelManager.MinStarInZone)
					{
						var textobj = Instantiate(textPrefab);
						textobj.GetComponent<exSpriteFont>().text = "You have not earned enough stars to unlock Zone " +
							(LevelManager.SelectedZone+2)+"."
								+ "\n Try Zone " + (LevelManager.SelectedZone+1) +" levels again to earn more stars.";
						textobj.transform.parent = currObj.transform;
					}
				}
				else
				{
					// Other zones use the running star total from zone 0 up to the current one
					// against RequireStars of the next zone. For zone index 1 the stars of zones 0
					// and 1 are compared with RequireStars[2].
					if(getCurrZoneStars(LevelManager.SelectedZone) < LevelManager.RequireStars[LevelManager.SelectedZone+1])
					{
						var textobj = Instantiate(textPrefab);
						// Zone numbers in the text are 1-based: with SelectedZone 1 it reads
						// "unlock Zone 3" and "Try Zone 2".
						textobj.GetComponent<exSpriteFont>().text = "You have not earned enough stars to unlock Zone " +
							(LevelManager.SelectedZone+2)+"."
								+ "\n Try Zone " + (LevelManager.SelectedZone+1) +" levels again to earn more stars.";
						// Parented to currObj, the zone screen just created, so it is destroyed
						// with that screen.
						textobj.transform.parent = currObj.transform;
					}
				}
			}
			else
			{
				// Within a zone, NextLevel plays the following level; level 6 switches to the
				// night scene.
				LevelManager.SelectedLevel++;
				if(LevelManager.SelectedLevel == 6 || LevelManager.SelectedZone > 3) 
				{
					Application.LoadLevel ("NightGamePlay");
				}
				else
				{
					Application.LoadLevel ("GamePlay");
				}
				EtceteraAndroid.showProgressDialog (string.Empty, "Loading......");
			}
			Debug.Log (arg.Container.transform.parent.gameObject.name);
			break;
		case "MainMenu":
			Application.LoadLevel("MainMenu");
			break;
		case "Share":
			{
				// Builds the share message around the score of the level just played.
				string text = "Howdy, i just scored "+LevelManager.CurrLevelScores +" in this ultimate western shooting game. ";
				Debug.Log(arg.Container.transform.parent.gameObject.name);
				EtceteraAndroid.shareWithNativeShareIntent(text+" http://gunslinger.example/share", " GunSlinger ", "ShareWith..", null);
				break;
			}
		}	
	}
	
	/// <summary>
	/// Sets the two sound rows of a new pause screen to match SoundManager: the BGSound row follows
	/// IsGameSound and the SFXSound row follows IsBGSound, the same flags the toggle handlers below
	/// change.
	/// </summary>
	void setSoundValues(Transform soundObj)
	{
		Transform buttonsObj = soundObj.FindChild("Buttons").FindChild("BGSound");
		if(SoundManager.IsGameSound)
		{
			buttonsObj.FindChild("SoundOff").GetComponent<Renderer>().enabled =false;
			buttonsObj.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
		}
		else
		{
			buttonsObj.FindChild("SoundOff").GetComponent<Renderer>().enabled =true;
			buttonsObj.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
		}
		
		buttonsObj = soundObj.FindChild("Buttons").FindChild("SFXSound");
		if(SoundManager.IsBGSound)
		{
			buttonsObj.FindChild("SoundOff").GetComponent<Renderer>().enabled =false;
			buttonsObj.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
		}
		else
		{
			buttonsObj.FindChild("SoundOff").GetComponent<Renderer>().enabled =true;
			buttonsObj.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Opens the pause screen on a fresh back stack. Setting timeScale to 0 freezes scaled time;
	/// the iTween calls in this class pass ignoretimescale so their animations still run while
	/// paused.
	/// </summary>
	public void setGamePause()
	{
		SoundManager.PlayBGSound((int)SoundType.StorySelection);
		MainClass.gamePStateObj = MainClass.GamePlayState.GamePause;
		UIScreenFlow = null;
		UIScreenFlow = new List<int>();
		createNextScreen(2);
		GameEngine.CurrentLayer = "Base";
		Time.timeScale = 0;
		RightTouchPad.SetActive(false);
	}
	
	/// <summary>
	/// Buttons of the pause screen (index 2), plus the in-game Pause button.
	/// </summary>
	void PauseScreenClickEvent(ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "Pause":
			setGamePause();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforLaunchScreen,AdCallManager.instance.launchPlacementID);
			break;
		case "Resume":
			SoundManager.PlayBGSound((int)SoundType.gamePlatform);
			RightTouchPad.SetActive(true);
			destroyCurrObj();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Restart":
			isRestart = true;
			// Restart reloads whichever play scene is loaded now.
			if (Application.loadedLevelName == "GamePlay") 
			{
				Application.LoadLevel ("GamePlay");
			}
			else
			{
				Application.LoadLevel ("NightGamePlay");
			}
			EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Reload":
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "SelectLevel":
			// 2 is the pause screen index, the target of Back from level selection.
			UIScreenFlow.Add(2);
			createNextScreen(5);
			setLevelUI();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// The BGSound row switches music and sound effects together: SoundManager flags, playback
		// and the effects mute all change at once.
		case "BGSound":
		{
			Transform soundButton = arg.Container.transform.parent;
			if(SoundManager.IsGameSound)
			{
				soundButton.FindChild("SoundOff").GetComponent<Renderer>().enabled = true;
				soundButton.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
				SoundManager.IsGameSound = false;
				SoundManager.PauseSound();
				SoundManager.IsSFXSound = false;
				_SFXController.Mute(true);
			}
			else
			{
				soundButton.FindChild("SoundOff").GetComponent<Renderer>().enabled =false;
				soundButton.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
				SoundManager.IsGameSound = true;
				SoundManager.ResumeSound();
				SoundManager.IsSFXSound = true;
				_SFXController.Mute(false);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
		// The SFXSound row toggles IsBGSound and hands the new value to SoundManager.setBGSound.
		case "SFXSound":
		{
			Transform soundButton = arg.Container.transform.parent;
			if(SoundManager.IsBGSound)
			{
				soundButton.FindChild("SoundOff").GetComponent<Renderer>().enabled = true;
				soundButton.FindChild("SoundOn").GetComponent<Renderer>().enabled = false;
				SoundManager.IsBGSound = false;
				SoundManager.setBGSound();
			}
			else
			{
				soundButton.FindChild("SoundOff").GetComponent<Renderer>().enabled =false;
				soundButton.FindChild("SoundOn").GetComponent<Renderer>().enabled = true;
				SoundManager.IsBGSound = true;
				SoundManager.setBGSound();
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
		case "MainMenu":
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Buttons of the zone selection screen (index 8). Zone 1 and Zone 5 are always open; Zones 2
	/// to 4 need LevelManager.ZoneNo above their index minus one, and Zone 6 needs NewZoneNo of at
	/// least 2.
	/// </summary>
	void zoneSelectionClickEvent (ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "Zone1":
			if(MainMenu.IsAdsEnable()){
			}
			// Called before SelectedZone changes, because gamePlayTime compares the new zone with
			// the previous one.
			gamePlayTime(0);
			LevelManager.SelectedZone = 0;
			// Each opened zone pushes 8 so Back from level selection returns to the zone screen.
			UIScreenFlow.Add( 8);
			createNextScreen(5);
			setLevelUI();
			Debug.Log( arg.Container.transform.parent.gameObject.name);
			break;
		case "Zone2":
			if(LevelManager.ZoneNo>0)
			{
				if(MainMenu.IsAdsEnable()){
				}
				gamePlayTime(1);
				LevelManager.SelectedZone = 1;
				UIScreenFlow.Add(8);
				createNextScreen(5);
				setLevelUI();
			}
			Debug.Log( arg.Container.transform.parent.gameObject.name);
			break;
		case "Zone3":
			if(LevelManager.ZoneNo>1)
			{
				if(MainMenu.IsAdsEnable()){
				}
				gamePlayTime(2);
				LevelManager.SelectedZone = 2;
				UIScreenFlow.Add( 8);
				createNextScreen(5);
				setLevelUI();
			}
			Debug.Log( arg.Container.transform.parent.gameObject.name);
			break;
		case "Zone4":
			if(LevelManager.ZoneNo>2)
			{
				if(MainMenu.IsAdsEnable()){
				}
				gamePlayTime(3);
				LevelManager.SelectedZone = 3;
				UIScreenFlow.Add(8);
				createNextScreen(5);
				setLevelUI();
			}
			Debug.Log( arg.Container.transform.parent.gameObject.name);
			break;
		case "Zone5":
			if(MainMenu.IsAdsEnable()){
			}
			gamePlayTime(4);
			LevelManager.SelectedZone = 4;
			UIScreenFlow.Add(8);
			createNextScreen(5);
			setLevelUI();
			Debug.Log( arg.Container.transform.parent.gameObject.name);
			break;
		case "Zone6":
			if(LevelManager.NewZoneNo >= 2)
			{
				if(MainMenu.IsAdsEnable()){
				}
				gamePlayTime(5);
				LevelManager.SelectedZone = 5;
				UIScreenFlow.Add(8);
				createNextScreen(5);
				setLevelUI();
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Shop":
			UIScreenFlow.Add (8);
			createNextScreen (6);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store":
			UIScreenFlow.Add(8);
			createNextScreen(3);
			Debug.Log( arg.Container.transform.parent.gameObject.name);
			break;
		// The zone screen has two pages. Back on the first page leaves to the main menu; on the
		// second page it slides the buttons back and shows the star total of zones 0 to 3.
		case "Back":
			if(isNextZone)
			{
				Application.LoadLevel("MainMenu");
			}
			else
			{
				arg.Container.transform.root.FindChild("StaticButtons").transform.FindChild("TotalStars").
					FindChild("Text").GetComponent<exSpriteFont>().text = (starData[0].Sum() + starData[1].Sum() + starData[2].Sum() + starData[3].Sum()).ToString();
				arg.Container.transform.root.FindChild("SnowTextures").gameObject.SetActive(false);
				// Input is blocked during the 0.2 second slide; nextZone restores the Base layer
				// when iTween completes.
				GameEngine.CurrentLayer = "Disable";
				isNextZone = true;
				iTween.MoveTo(arg.Container.transform.root.FindChild("Buttons").gameObject,
				              iTween.Hash("x",-0.4f,"islocal",true,
				            			"ignoretimescale",true,
				            			"time",0.2f,
				            			"easetype",iTween.EaseType.linear,
				            			"oncomplete","nextZone","oncompletetarget",gameObject));
				arg.Container.transform.root.FindChild("StaticButtons").FindChild("ZoneNext").gameObject.SetActive(true);
				arg.Container.transform.root.FindChild("Title").gameObject.SetActive(true);
				print(arg.Container.transform.root.FindChild("StaticButtons").FindChild("ZoneNext").gameObject.name);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// Slides the buttons to the second page at x -19 and shows the star total of zones 4 and
		// 5.
		case "ZoneNext":
			GameEngine.CurrentLayer = "Disable";
			isNextZone = false;
			arg.Container.transform.parent.gameObject.SetActive(false);
			GameObject zoneButtons =  arg.Container.transform.root.FindChild("Buttons").gameObject;
			iTween.MoveTo (zoneButtons, iTween.Hash ("x",-19f,"islocal",true, 
			                                "ignoretimescale",true,
			                                     "time",0.2f,
			                                     "easetype",iTween.EaseType.linear,
			                                     "oncomplete","nextZone","oncompletetarget",gameObject));
			print(arg.Container.transform.root.name+"     <==========>"+isNextZone 
			      +" "+arg.Container.transform.root.FindChild("Buttons").name);
			arg.Container.transform.root.FindChild("SnowTextures").gameObject.SetActive(true);
			arg.Container.transform.root.FindChild("StaticButtons").transform.FindChild("TotalStars")
				.FindChild("Text").GetComponent<exSpriteFont>().text = (starData[4].Sum() + starData[5].Sum()).ToString();
			arg.Container.transform.root.FindChild("Title").gameObject.SetActive(false);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
			
		default:
			break;
		}	
	}
	/// <summary>
	/// iTween completion callback that lets input back in after a page slide.
	/// </summary>
	void nextZone ()
	{
		GameEngine.CurrentLayer = "Base";
	}
	/// <summary>
	/// Shakes the Lock child of a locked level button for 0.5 seconds and keeps it in vibrateButton
	/// so StopVibrateLock can stop the tween after 0.55 seconds, just after the shake ends.
	/// </summary>
	void VibrateButton(Transform parentObj){

		Debug.Log("BEfore INvoke");
		GameObject lockObj = parentObj.FindChild("Lock").gameObject;
		vibrateButton = lockObj;
		iTween.ShakePosition (lockObj, iTween.Hash("x",0.2f,
		                                        "time",0.5f,
		                                        "ignoretimescale",true));
		StartCoroutine(StopVibrateLock(0.55f));
		
	}
	
	IEnumerator StopVibrateLock(float time){
		yield return StartCoroutine(GameEngine.Wait(time));
		// Checked after the wait: leaving the screen meanwhile destroys the lock.
		if(vibrateButton ==null)
			yield break;
		Debug.Log("In Stop Itween");
		iTween.Stop(vibrateButton);
	}
	
	/// <summary>
	/// Buttons of the level selection screen (index 5).
	/// </summary>
	void LevelSelectionClickEvent(ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "Level1":
			if(LevelInZone>0){	
				LevelManager.SelectedLevel = 1;
				if(LevelManager.SelectedZone>3)
				{
					Application.LoadLevel ("NightGamePlay");
				}
				else{
					Application.LoadLevel ("GamePlay");
				}
				EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			}			
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Level2":
			// Level 2 also needs AdUnlockLevels above 1, which CallGameWinAd saves; otherwise the
			// lock shakes and a review screen may be shown.
			if(LevelInZone>1 && PlayerPrefs.GetInt("AdUnlockLevels") > 1){
				LevelManager.SelectedLevel = 2;
				if(LevelManager.SelectedZone>3)
				{
					Application.LoadLevel ("NightGamePlay");
				}
				else{
					Application.LoadLevel ("GamePlay");
				}
				EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			}else{
				VibrateButton(arg.Container.transform.parent);
				if(AdIDManager.instance.fanData.FanType!=string.Empty && XMLParsingClass.PlayerSelection.UnLockLevel > 1){
					AdCallManager.instance.ShowReviewScreen();
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Level3":
			if(LevelInZone>2){
				LevelManager.SelectedLevel = 3;
				if(LevelManager.SelectedZone>3)
				{
					Application.LoadLevel ("NightGamePlay");
				}
				else{
					Application.LoadLevel ("GamePlay");
				}
				EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			}else{
				VibrateButton(arg.Container.transform.parent);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Level4":
			if(LevelInZone>3){	
				LevelManager.SelectedLevel = 4;
				if(LevelManager.SelectedZone>3)
				{
					Application.LoadLevel ("NightGamePlay");
				}
				else
				{
					Application.LoadLevel ("GamePlay");
				}
				EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			}else{
				VibrateButton(arg.Container.transform.parent);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Level5":
			if(LevelInZone>4){	
				LevelManager.SelectedLevel = 5;
				if(LevelManager.SelectedZone>3)
				{
					Application.LoadLevel ("NightGamePlay");
				}
				else{
					Application.LoadLevel ("GamePlay");
				}
				EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			}else{
				VibrateButton(arg.Container.transform.parent);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Level6":
			if(LevelInZone>5){				
				// Level 6 always plays in the night scene, whatever the zone.
				LevelManager.SelectedLevel = 6;
				Application.LoadLevel ("NightGamePlay");
				EtceteraAndroid.showProgressDialog (string.Empty,"Loading......");
			}else{
				VibrateButton(arg.Container.transform.parent);
				
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Shop":
			// 5 is this screen's index, so Back from the shop or store rebuilds level selection.
			UIScreenFlow.Add(5);
			createNextScreen(6);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store":
			UIScreenFlow.Add(5);
			createNextScreen(3);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// Back rebuilds the zone screen on a fresh back stack.
		case "Back":
			UIScreenFlow = null;
			UIScreenFlow = new List<int>();
			createNextScreen (8);
			setZoneSelectionUI ();
			Debug.Log (arg.Container.transform.parent.gameObject.name);
			break;
		default:
			break;
		}	
	}
	/// <summary>
	/// Marks one gun button as owned: the label reads "Owned", shifted left into the place of the
	/// hidden coin icon. It also saves the upgrade flags and coins, and refreshes the coin display
	/// two levels up.
	/// </summary>
	void setShopText(Transform ParentObj)
	{
		Transform textObj = ParentObj.FindChild("Text");
		textObj.GetComponent<exSpriteFont>().text = "Owned";
		textObj.localPosition = new Vector3(-0.05f,
		                                             textObj.localPosition.y,textObj.localPosition.z);
		ParentObj.FindChild("Coin").gameObject.SetActive(false);
		XMLParsingClass.PlayerSelection.GunUpGrade = LevelManager.GunUpGrade;
		XMLParsingClass.PlayerSelection.TotalCoins = LevelManager.TotalCoins;
		XMLParsingClass.SavePlayerPrefabs();
		ParentObj.parent.parent.GetComponent<SetCoinValue>().setCointValue ();
	}
	/// <summary>
	/// Stores the FirstTimeGO flag only once every gun upgrade is owned; the first upgrade still at
	/// 0 returns early.
	/// </summary>
	void checkGunUpdate()
	{
		for (int i = 0; i < LevelManager.GunUpGrade.Length; i++) {
			if(LevelManager.GunUpGrade[i] == 0)
			{
				return;
			}
		}
		PlayerPrefs.SetInt("FirstTimeGO",1);
	}
	/// <summary>
	/// Buttons of the gun shop (index 6). A gun already owned (flag 1) ignores presses.
	/// </summary>
	void GunShopEvent(ButtonEventArgs arg)
	{
		Transform GunObj = arg.Container.transform.parent;
		Dictionary<string,string> GunDict = new Dictionary<string, string>();
		switch (GunObj.name) {
		case "Gun1":
			if(LevelManager.GunUpGrade[0] == 0)
			{
				// Gun3 costs GunPrice[2] = 1500: with 1800 coins the player keeps 300, the flag
				// becomes 1 and the button shows "Owned". Without enough coins the store opens
				// with 6 pushed for the way back.
				if(LevelManager.TotalCoins >= GunPrice[0])
				{
					LevelManager.TotalCoins -= GunPrice[0];
					LevelManager.GunUpGrade[0] = 1;
					setShopText(GunObj);
					checkGunUpdate();
					GunDict.Add("Purchased","40% More Stability");
					FlurryAnalytics.logEvent("Shop Purchase",GunDict);
				}
				else
				{
					UIScreenFlow.Add(6);
					createNextScreen(3);
				}
			}
			Debug.Log(GunObj.name);
			break;
		case "Gun2":
			if(LevelManager.GunUpGrade[1] == 0)
			{
				if(LevelManager.TotalCoins >= GunPrice[1])
				{
					LevelManager.TotalCoins -= GunPrice[1];
					LevelManager.GunUpGrade[1] = 1;
					setShopText(GunObj);
					checkGunUpdate();
					GunDict.Add("Purchased","35% More Accuracy");
					FlurryAnalytics.logEvent("Shop Purchase",GunDict);
				}
				else
				{
					UIScreenFlow.Add(6);
					createNextScreen(3);
				}
			}
			Debug.Log(GunObj.name);
			break;
		case "Gun3":
			if(LevelManager.GunUpGrade[2] == 0)
			{
				if(LevelManager.TotalCoins >= GunPrice[2])
				{
					LevelManager.TotalCoins -= GunPrice[2];
					LevelManager.GunUpGrade[2] = 1;
					setShopText(GunObj);
					checkGunUpdate();
					GunDict.Add("Purchased","25% More Recoil");
					FlurryAnalytics.logEvent("Shop Purchase",GunDict);
				}
				else
				{
					UIScreenFlow.Add(6);
					createNextScreen(3);
				}
			}
			Debug.Log(GunObj.name);
			break;
		case "Gun4":
			if(LevelManager.GunUpGrade[3] == 0)
			{
				if(LevelManager.TotalCoins >= GunPrice[3])
				{
					LevelManager.TotalCoins -= GunPrice[3];
					LevelManager.GunUpGrade[3] = 1;
					setShopText(GunObj);
					checkGunUpdate();
					GunDict.Add("Purchased","50% More Fire Rate");
					FlurryAnalytics.logEvent("Shop Purchase",GunDict);
				}
				else
				{
					UIScreenFlow.Add(6);
					createNextScreen(3);
				}
			}
			Debug.Log(GunObj.name);
			break;
		case "Shop":
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store":
			UIScreenFlow.Add(6);
			createNextScreen(3);
			Debug.Log(GunObj.name);
			break;
		// Pops the screen that opened the shop, so a caller must have pushed an index before
		// opening it.
		case "Back":
		{
			int previousScreen =  UIScreenFlow[UIScreenFlow.Count-1];
			UIScreenFlow.RemoveAt(UIScreenFlow.Count-1);
			// Index 7 leads back to the game-over or win screen through setGameOverScreen instead
			// of to the popup.
			if(previousScreen == 7)
			{
				setGameOverScreen();
			}
			else
			{
				createNextScreen(previousScreen);
			}
			// The zone and level screens need their data filled in after createNextScreen builds
			// them.
			if(previousScreen == 8)
			{
				setZoneSelectionUI();
			}
			else if(previousScreen == 5)
			{
				setLevelUI();
			}
			
			Debug.Log(GunObj.name);
			AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforCancelScreen,AdCallManager.instance.cancelPlacementID);
			break;
		}
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// Buttons of the coin store (index 3). Every purchase first needs a connection; Store1 to
	/// Store5 select product ids 0 to 4.
	/// </summary>
	void StoreUIClickEvent(ButtonEventArgs arg)
	{
		switch (arg.Container.transform.parent.gameObject.name) {
		case "Store1":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				// The chosen product is stored in StoreScript.product before the inventory query
				// starts the purchase.
				StoreScript.product = StoreScript.productIDs[0];
				GoogleIAB.queryInventory( StoreScript.productIDs );
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store2":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				StoreScript.product = StoreScript.productIDs[1];
				GoogleIAB.queryInventory( StoreScript.productIDs );
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store3":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				StoreScript.product = StoreScript.productIDs[2];
				GoogleIAB.queryInventory( StoreScript.productIDs );
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store4":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				StoreScript.product = StoreScript.productIDs[3];
				GoogleIAB.queryInventory( StoreScript.productIDs );
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Store5":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				StoreScript.product = StoreScript.productIDs[4];
				GoogleIAB.queryInventory( StoreScript.productIDs );
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// Remove-ads uses product id 5 and is refused if it is already owned.
		case "RemoveAds":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				if(!MainMenu.isRemoveAddsPurchased){
					StoreScript.isClickOnAds = true;
					StoreScript.product= StoreScript.productIDs[5] ;	
					GoogleIAB.queryInventory(StoreScript.productIDs);		
				}
				else{
					EtceteraAndroid.showAlert("Alert...!!!","Already Purchased.","OK");		
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Restore":
			if(!GameEngine.IsInternetConnection()){
				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");		
			}
			else{
				// Restore asks for the remove-ads product and marks the event as a restore for the
				// purchase handler.
				string str = StoreScript.productIDs[5];
				if(!MainMenu.isRemoveAddsPurchased){
					MainMenu.isRestoreEvent = true;
					StoreScript.isClickOnAds = true; 
					StoreScript.product= str ;	
					GoogleIAB.queryInventory(StoreScript.productIDs);		
				}
				else{
					EtceteraAndroid.showAlert("Alert...!!!","Nothing to Restore!.","OK");		
				}
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Shop":
			UIScreenFlow.Add(3);
			createNextScreen(6);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		// Same pop-and-rebuild as the gun shop's Back, without the special case for index 7.
		case "Back":
			int previousScreen =  UIScreenFlow[UIScreenFlow.Count-1];
			UIScreenFlow.RemoveAt(UIScreenFlow.Count-1);
			createNextScreen(previousScreen);
			if(previousScreen == 8)
			{
				setZoneSelectionUI();
			}
			else if(previousScreen == 5)
			{
				setLevelUI();
			}
			
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforCancelScreen,AdCallManager.instance.cancelPlacementID);
			break;
		}	
	}
	
	/// <summary>
	/// Returns input to the HUD layer and restarts scaled time after a pause.
	/// </summary>
	public void resumeGame()
	{
		GameEngine.CurrentLayer = "HUD";
		MainClass.gamePStateObj = MainClass.GamePlayState.GamePlay;
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Shows a game-over screen: ScreenNo 2 picks index 0, any other value index 1, and GOScreenNo
	/// records which. The per-screen purchase counters restart at 0, and the run total TotalScore
	/// plus CurrLevelScores goes to the leaderboard of the selected zone.
	/// </summary>
	public void gameOverScreen(int ScreenNo)
	{
		StoreScript.isFreeCoinsEvent = false;
		purchaseCont1 = purchaseCont2 = purchaseCount3 = 0;
		
		// The ad call is delayed half a second through Invoke.
		Invoke("GameOverAdCall",0.5f);
		if(MainMenu.IsAdsEnable())
		{
		}
		
		int totalScore = LevelManager.TotalScore + LevelManager.CurrLevelScores;
		Debug.Log("IN Game ui Handler"+LevelManager.SelectedZone);
		PlayGameServices.submitScore(MainMenu.GameCenteId[LevelManager.SelectedZone],totalScore);
		SoundManager.PlayBGSound((int)SoundType.gameOver);
		RightTouchPad.SetActive(false);
		UIScreenFlow = null;
		UIScreenFlow = new List<int>();
		if(ScreenNo == 2)
		{
			GOScreenNo = 0;
			createNextScreen(0);
		}
		else
		{
			createNextScreen(1);
			GOScreenNo = 1;
		}
		GameEngine.CurrentLayer ="Base";
	}
	/// <summary>
	/// Opens the game-over popup (index 7) on a fresh back stack and records whether it ended in a
	/// win for the Cancel path.
	/// </summary>
	public void GameOverPopUp(bool isResult)
	{
		isGameWin = false;
		if(isResult)
		{
			isGameWin = true;
		}
		RightTouchPad.SetActive(false);
		UIScreenFlow = null;
		UIScreenFlow = new List<int>();
		createNextScreen (7);
	}
	/// <summary>
	/// Shows the completed popup (index 10) for 3 seconds, then opens the win screen at the same
	/// moment it is destroyed.
	/// </summary>
	public void GameCompletedPopUp ()
	{
		var goPopUp = Instantiate(UIScreenArr[10]);
		Destroy(goPopUp,3.0f);
		Invoke("gameWinScreen", 3.0f);
	}
	
	void GameOverAdCall(){
		AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforLaunchScreen,AdCallManager.instance.launchPlacementID);
	}
	
	/// <summary>
	/// Opens the win screen (index 4) after submitting the score, as gameOverScreen does.
	/// </summary>
	public void gameWinScreen()
	{
		Invoke("CallGameWinAd",0.5f);
		
		if(MainMenu.IsAdsEnable())
		{
		}
		int totalScore = LevelManager.TotalScore + LevelManager.CurrLevelScores;
		PlayGameServices.submitScore(MainMenu.GameCenteId[LevelManager.SelectedZone],totalScore);
		
		SoundManager.PlayBGSound((int)SoundType.complete);
		RightTouchPad.SetActive(false);
		UIScreenFlow = null;
		UIScreenFlow = new List<int>();
		
		createNextScreen(4);
		GameEngine.CurrentLayer ="Base";
		// currObj is now the new win screen; its animation script gets this object as its holder.
		currObj.GetComponent<GameWinAnim>().scriptHolder = gameObject;
	}
	/// <summary>
	/// When UnLockLevel is 2, saves AdUnlockLevels (which unlocks Level2 in level selection) if
	/// FanType is empty, or shows the review screen otherwise; an ad call follows in both cases.
	/// </summary>
	void CallGameWinAd(){
		if(XMLParsingClass.PlayerSelection.UnLockLevel == 2){
			if(AdIDManager.instance.fanData.FanType == string.Empty){
				PlayerPrefs.SetInt("AdUnlockLevels",XMLParsingClass.PlayerSelection.UnLockLevel);
			}else{
				AdCallManager.instance.ShowReviewScreen();
			}
		}
		AdCallManager.instance.CallAd(AdCallManager.instance.adNetworkNoforLaunchScreen,AdCallManager.instance.launchPlacementID);
		
	}
	/// <summary>
	/// Buckets the minutes since the time stored under ZonePTime, only when the chosen zone differs
	/// from the current one and the key exists. Stored 100 s and now 520 s gives 7 minutes, so "5
	/// to 10 minutes"; the stored time then moves to now.
	/// </summary>
	void gamePlayTime (int currZone)
	{
		if(currZone != LevelManager.SelectedZone)
		{
			if(PlayerPrefs.HasKey("ZonePTime"))
			{
				Dictionary<String, String> zonePTime = new Dictionary<string, string> ();
				float GTime = PlayerPrefs.GetFloat ("ZonePTime");
				if (((Time.time - GTime) / 60) < 5) {
					zonePTime.Add ("Time", "1 to 5 minutes");
				}
				else if (((Time.time - GTime) / 60) < 10) {
					zonePTime.Add ("Time", "5 to 10 minutes");
				}
				else if (((Time.time - GTime) / 60) < 20) {
					zonePTime.Add ("Time", "10 to 20 minutes");
				}
				else {
					zonePTime.Add ("Time", "20+ minutes");
				}
				PlayerPrefs.SetFloat ("ZonePTime", Time.time);
				print ("gamePlayTime===============>"+((Time.time - GTime) / 60));
			}
		}
	}
	
	
	/// <summary>
	/// Fills in the zone screen in currObj from scoreData and starData, which must already be
	/// loaded. Zones 1 to 5 show when any level is completed, Zone 5 is always unlocked, and Zone 6
	/// needs enough Zone 5 stars.
	/// </summary>
	void setZoneSelectionUI()
	{
		isNextZone = true;
		GameObject zoneButtons;
		List<int> zoneScores = new List<int>();
		List<int> zoneStars = new List<int>();
		if (LevelManager.CompletedLevel > 0) 
		{
			for (int i=0; i < scoreData.Count; i++) {
				zoneScores.Add (scoreData [i].Sum ());
				zoneStars.Add (starData [i].Sum ());
			}
			
			// Zones up to ZoneNo are open, plus the next one once a level in it is unlocked:
			// ZoneNo 1 with CurrLevel 3 gives 2.
			int ZonesToOpen = LevelManager.ZoneNo; 
			if(LevelManager.CurrLevel > 0)
				ZonesToOpen++;
			
			currObj.transform.FindChild ("StaticButtons").transform.FindChild ("TotalStars")
				.FindChild ("Text").GetComponent<exSpriteFont> ().text = (zoneStars[0] + zoneStars[1] + zoneStars[2] + zoneStars[3]).ToString ();
			zoneButtons =  currObj.transform.FindChild ("Buttons").gameObject;
			// Coming from zone index 4 or 5, the screen starts on its second page with the
			// matching star total.
			if(LevelManager.SelectedZone >= 4)
			{
				zoneButtons.transform.localPosition = new Vector3 (-19, zoneButtons.transform.localPosition.y, zoneButtons.transform.localPosition.z);
				currObj.transform.FindChild ("StaticButtons").transform.FindChild ("ZoneNext").gameObject.SetActive (false);
				isNextZone = false;
				currObj.transform.FindChild ("SnowTextures").gameObject.SetActive (true);			
				currObj.transform.FindChild ("StaticButtons").transform.FindChild ("TotalStars")
					.FindChild ("Text").GetComponent<exSpriteFont> ().text = (starData [4].Sum () + starData [5].Sum ()).ToString ();
				currObj.transform.FindChild ("Title").gameObject.SetActive (false);
			}
			
			if (isUnlockNewLevel && LevelManager.SelectedZone < 3) {
				// Found before the loop below hides that zone's LockTag, because the chain is a
				// child of it.
				chainObj = zoneButtons.transform.FindChild ("Zone" + (LevelManager.ZoneNo + 1)).FindChild ("LockTag").FindChild ("LockChain").gameObject;
			}
			for (int j=0; j<ZonesToOpen; j++) {
				Transform tag;
				tag = zoneButtons.transform.FindChild ("Zone" + (j + 1).ToString ()).FindChild ("Tag");
				if(j != 0)
				{
					tag.gameObject.SetActive (true);
					zoneButtons.transform.FindChild ("Zone" + (j + 1).ToString ()).FindChild ("LockTag").gameObject.SetActive (false);
				}
				tag.FindChild ("ScoreText").GetComponent<exSpriteFont> ().text = zoneScores[j].ToString();
				// 18 is six levels of up to three stars each.
				tag.FindChild ("TotalStars").GetComponent<exSpriteFont> ().text = zoneStars[j].ToString () + "/18";
			}
			if (LevelManager.SelectedZone < 3) {
				if (isUnlockNewLevel) {
					// Unparenting keeps the chain visible after its LockTag parent is switched
					// off, so the break animation can play.
					chainObj.transform.parent = null;
					chainObj.SetActive (true);
					StartCoroutine (chainBrakeAnim ());
				}
				isUnlockNewLevel = false;
			}
		}
		
		{//		always remaining part
			zoneButtons =  currObj.transform.FindChild ("Buttons").gameObject;
			Transform tag1;
			tag1 = zoneButtons.transform.FindChild ("Zone" + (5).ToString ()).FindChild ("Tag");
			tag1.gameObject.SetActive (true);
			zoneButtons.transform.FindChild ("Zone" + (5).ToString ()).FindChild ("LockTag").gameObject.SetActive (false);
			tag1.FindChild ("ScoreText").GetComponent<exSpriteFont> ().text = scoreData[4].Sum().ToString();
			tag1.FindChild ("TotalStars").GetComponent<exSpriteFont> ().text = starData[4].Sum().ToString () + "/18";
			// Zone 6 opens when Zone 5 has MinStarInZone stars or more and at least six of its
			// levels are done.
			if(starData[4].Sum () >= LevelManager.MinStarInZone && LevelManager.NewCompletedLevel >= 6)
			{
				Transform tag;
				tag = zoneButtons.transform.FindChild ("Zone" + (6).ToString ()).FindChild ("Tag");
				tag.gameObject.SetActive (true);
				zoneButtons.transform.FindChild ("Zone" + (6).ToString ()).FindChild ("LockTag").gameObject.SetActive (false);
				tag.FindChild ("ScoreText").GetComponent<exSpriteFont> ().text = scoreData[5].Sum().ToString();
				tag.FindChild ("TotalStars").GetComponent<exSpriteFont> ().text = starData[5].Sum().ToString () + "/18";
			}
			if (LevelManager.SelectedZone == 4 && isUnlockNewLevel) {
				chainObj = zoneButtons.transform.FindChild ("Zone" + (6)).FindChild ("LockTag").FindChild ("LockChain").gameObject;
				chainObj.transform.parent = null;
				chainObj.SetActive (true);
				StartCoroutine (chainBrakeAnim ());
				isUnlockNewLevel = false;
			}
		}
	}
	/// <summary>
	/// Waits 0.2 seconds, plays the break sound, sends Explode to the chain and its children, and
	/// then destroys it.
	/// </summary>
	IEnumerator chainBrakeAnim ()
	{
		yield return StartCoroutine (GameEngine.Wait (0.2f));
		SoundManager.PlaySound (15);
		chainObj.BroadcastMessage ("Explode");
		Destroy (chainObj);
	}
	
	/// <summary>
	/// Fills in the level screen in currObj for the selected zone after reloading progress, and
	/// sets TotalScore to that zone's score sum.
	/// </summary>
	void setLevelUI()
	{
		getNextLevelInfo();
		List<int> stars = new List<int>();
		List<int> scores = new List<int>();
		stars = starData[LevelManager.SelectedZone]; 
		scores = scoreData[LevelManager.SelectedZone];
		LevelManager.TotalScore = scores.Sum();
		currObj.transform.FindChild("Title").FindChild("Text").GetComponent<exSpriteFont>().text = "ZONE "+(LevelManager.SelectedZone+1)+" LEVELS";
		Transform levelObj = currObj.transform.FindChild("Buttons");
		// Levels are unlocked up to and including the first with score 0. Scores [500, 300, 0, 0,
		// 0, 0] stop the loop at i = 2, leaving levels 1 to 3 open and LevelInZone at 3.
		for (int i=0; i < scores.Count; i++) {
			LevelInZone = i + 1;
			Transform starObj = levelObj.FindChild ("Level" + (i + 1).ToString ()).FindChild ("Stars");
			if(i!=0)
			{
				levelObj.FindChild ("Level"+ (i + 1).ToString ()).FindChild ("Lock").gameObject.SetActive(false);
			}
			Transform scoreText = levelObj.FindChild ("Level" + (i + 1).ToString ()).FindChild ("ScoreText");
			scoreText.gameObject.SetActive (true);
			scoreText.GetComponent<exSpriteFont>().text = scores[i].ToString();
			
			// All three stars are hidden first, then up to three are shown for the level's star
			// count.
			for (int j=0; j<3; j++) {
				starObj.FindChild ("GStar" + (j + 1).ToString ()).gameObject.GetComponent<Renderer> ().enabled = false;
			}
			
			for (int j=0; j < stars[i]; j++) {
				if (j < 3) {
					starObj.FindChild ("GStar" + (j + 1).ToString ()).gameObject.GetComponent<Renderer> ().enabled = true;
				}
			}
			if(scores[i] == 0)
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// Makes a new empty score list and star list for each zone from 0 to TotalZone - 1.
	/// </summary>
	void resetDictionary ()
	{
		scoreData = null;
		starData = null;
		scoreData = new Dictionary<int,List<int>> ();
		starData = new Dictionary<int,List<int>> ();
		for (int i=0; i < LevelManager.TotalZone; i++) {
			scoreData.Add (i, new List<int> ());
			starData.Add (i, new List<int> ());
		}
	}
	/// <summary>
	/// Copies unlock progress from PlayerSelection into LevelManager and splits the flat score and
	/// star arrays into zone lists.
	/// </summary>
	void getNextLevelInfo()
	{
		resetDictionary ();
		LevelManager.ZoneNo = XMLParsingClass.PlayerSelection.UnLockZone;
		LevelManager.CurrLevel = XMLParsingClass.PlayerSelection.UnLockLevel;
		LevelManager.NewZoneNo = XMLParsingClass.PlayerSelection.NewZone;
		LevelManager.NewCompletedLevel = XMLParsingClass.PlayerSelection.NewLevel;
		// A fresh save with nothing unlocked counts level 1 as open.
		if(LevelManager.ZoneNo == 0 && LevelManager.CurrLevel == 0)
		{
			LevelManager.CurrLevel = 1;
		}
		// ZoneNo 2 with CurrLevel 4 gives 2 * 6 + 4 = 16.
		LevelManager.CompletedLevel = (LevelManager.ZoneNo) * 6 + LevelManager.CurrLevel;
		int zone = -1;
		// Each run of six entries goes to the next zone: entries 0 to 5 to zone 0, 6 to 11 to zone
		// 1, and so on, for TotalZone * TotalZone entries.
		for (int i=0; i<LevelManager.TotalZone*LevelManager.TotalZone; i++) {
			if (i % 6 == 0) {
				zone++;
			}
			scoreData [zone].Add (XMLParsingClass.PlayerSelection.Scores [i]);
			starData [zone].Add (XMLParsingClass.PlayerSelection.Stars [i]);
		}
	}
	/// <summary>
	/// Star total of zones 0 through ZoneNo, inclusive, after reloading progress.
	/// </summary>
	public int getCurrZoneStars(int ZoneNo)
	{
		getNextLevelInfo ();
		totalStars = 0;
		for(int i=0; i <= ZoneNo; i++)
		{
			totalStars += starData [i].Sum();
		}
		return totalStars;
	}
	/// <summary>
	/// Star total of one zone after reloading progress.
	/// </summary>
	public int getZoneStars(int ZoneNo)
	{
		getNextLevelInfo ();
		totalStars = 0;
		totalStars += starData [ZoneNo].Sum();
		return totalStars;
	}
	/// <summary>
	/// True only when UnLockZone is at least 3, every level of zone index 3 has a nonzero score,
	/// and NewLevel is at least 12.
	/// </summary>
	public bool IsGameWin()
	{
		getNextLevelInfo ();
		if (XMLParsingClass.PlayerSelection.UnLockZone >= 3) {
			for (int i=0; i<scoreData[3].Count; i++) {
				if(scoreData[3][i] == 0)
				{
					return false;
				}
			}
			if(XMLParsingClass.PlayerSelection.NewLevel >= 12)
			{
				return true;
			}
		} 
		return false;
	}
	/// <summary>
	/// Unlocks the next zone in PlayerSelection when the running star total reaches RequireStars of
	/// that zone and CurrLevel is 6. With ZoneNo 1 the stars of zones 0 and 1 are compared with
	/// RequireStars[2]. Nothing happens from zone index 3 upward.
	/// </summary>
	public void checkForNextZone()
	{
		getNextLevelInfo ();
		if (LevelManager.ZoneNo < 3) {
			int TotalStars = 0;
			for (int i=0; i <= LevelManager.ZoneNo; i++) {
				TotalStars += starData [i].Sum ();
			}
			if (TotalStars >= LevelManager.RequireStars [LevelManager.ZoneNo+1] && LevelManager.CurrLevel == 6) {
				XMLParsingClass.PlayerSelection.UnLockZone = LevelManager.ZoneNo + 1;
				XMLParsingClass.PlayerSelection.UnLockLevel = 1;
			}
		}
	}
	/// <summary>
	/// Sum of the scores of zones 0 through ZoneNo; it reads the lists as last loaded, without
	/// reloading them.
	/// </summary>
	public int getTotalScore(){
		int TotalScore = 0;
		for (int i=0; i <= LevelManager.ZoneNo; i++) {
			TotalScore += scoreData [i].Sum ();
		}
		return TotalScore;
	}
	
	/// <summary>
	/// Removing Index from the back stack first keeps a screen from becoming its own Back target.
	/// </summary>
	public void createNextScreen(int Index)
	{
		if(UIScreenFlow.Contains(Index))
		{
			UIScreenFlow.Remove(Index);
		}
		// Input is off while the screen is built and back on the Base layer at the end.
		GameEngine.CurrentLayer = "Disable";
		nextObj = Instantiate(UIScreenArr[Index]);
		// Instantiate adds "(Clone)" to the name; cutting at '(' keeps the prefab name that the
		// checks here and elsewhere compare against.
		nextObj.name = nextObj.name.Split('(')[0];
		nextObj.transform.position = new Vector3(20f,20f,-10f);
		if(nextObj.name == "GunSelectionScreen"){
			setGunShopValues(nextObj.transform);
		}
		else if (nextObj.name == "PauseScreen") {
			setSoundValues(nextObj.transform);
		}
		else if(nextObj.name == "GameOver1Screen")
		{
			SoundManager.PlayBGSound((int)SoundType.gameOver);
			// The free-bullets label shows the LevelManager TargetCount that gameContinue would
			// grant.
			nextObj.transform.FindChild("Buttons").FindChild("Buy24Bullets").FindChild("Bullet Text").GetComponent<exSpriteFont>().text = GetComponent<LevelManager>().TargetCount+" Bullets";
			if (purchaseCont1 > 0) {
				nextObj.transform.FindChild ("Buttons").FindChild ("BuyOneBullet").FindChild ("Bullets").GetComponent<exSpriteFont> ().text = purchaseCont1 + " X";
			}
			if (purchaseCont2 > 0) {
				nextObj.transform.FindChild ("Buttons").FindChild ("BuyBullets24").FindChild ("Bullets").GetComponent<exSpriteFont> ().text = purchaseCont2 + " X";
			}
			if(MainClass.PurchasedBullets > 0)
			{
				nextObj.transform.FindChild("Buttons").FindChild("Continue").FindChild("Button").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
			}
			else
			{
				// Continue stays disabled until the player owns bullets.
				nextObj.transform.FindChild("Buttons").FindChild("Continue").FindChild("Button").GetComponent<Button>().IsDisabled = true;
			}
		}	
		else if(nextObj.name == "GameOver2Screen")
		{
			SoundManager.PlayBGSound((int)SoundType.gameOver);
		}
		else if(nextObj.name == "StoreScreen")
		{
			Dictionary<String,String> countData = new Dictionary<string, string>();
			countData.Add("Visits","From Game Play");
			FlurryAnalytics.logEvent("Store Visits",countData);
		}
		if(nextObj.GetComponents(typeof(SetCoinValue)).Length>0)
		{
			nextObj.GetComponent<SetCoinValue>().setCointValue();
		}
		// Leaving the win screen or either game-over screen switches back to the menu music.
		if(currObj!=null){
			if(currObj.name == "WinningScreen")
			{
				SoundManager.PlayBGSound((int)SoundType.StorySelection);
			}
			else if(currObj.name == "GameOver1Screen" || currObj.name == "GameOver2Screen")
			{
				SoundManager.PlayBGSound((int)SoundType.StorySelection);
			}
		}
		
		Destroy(currObj);
		currObj = nextObj;
		GameEngine.CurrentLayer ="Base";
	}
	
	/// <summary>
	/// Refreshes the coin display of the current screen, if it has one, once coins change.
	/// </summary>
	public void setPurchasedCoins()
	{
		if(currObj!=null) {
			if(currObj.GetComponents(typeof(SetCoinValue)).Length>0)
			{
				currObj.GetComponent<SetCoinValue>().setCointValue();
			}
		}
	}
	/// <summary>
	/// Runs when an interstitial closes. Only a pending rewarded ad (AdTypeNo 1) grants bullets,
	/// and both flags are cleared so a later close grants nothing.
	/// </summary>
	void AdsAward(string network) {
		if(AdTypeNo == 1){
			gameContinue();
		}else{
			MyDebug.Log("AD IS NOT REWARDABLE!");
		}
		IsFreeAds = false;
		AdTypeNo = 0;
	}
	/// <summary>
	/// Shows the failure alert only for a pending rewarded ad, then clears the flags just as
	/// AdsAward does.
	/// </summary>
	void FreeCoinsFail()
	{	
		if(AdTypeNo == 1){
			EtceteraAndroid.showAlert("Sorry","Ad Not Available Try Later !!!","OK");		
		}
		IsFreeAds = false;
		AdTypeNo = 0;
	}
	
	/// <summary>
	/// Adds the TargetCount bullets, saves them, and sets TargetCount to 0 so a repeat adds
	/// nothing. An open GameOver1Screen gets its label and Continue button updated.
	/// </summary>
	public void gameContinue()
	{
		MainClass.PurchasedBullets += GetComponent<LevelManager>().TargetCount;
		PlayerPrefs.SetInt("PurchasedBullets",MainClass.PurchasedBullets);
		GetComponent<LevelManager>().TargetCount = 0;
		if(currObj!=null){
			if(currObj.name == "GameOver1Screen"){
				currObj.transform.FindChild("Buttons").FindChild("Buy24Bullets").FindChild("Bullet Text").GetComponent<exSpriteFont>().text = GetComponent<LevelManager>().TargetCount+" Bullets";
				currObj.transform.FindChild("Buttons").FindChild("Continue").FindChild("Button").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
				
				currObj.transform.FindChild("Buttons").FindChild("Continue").FindChild("Button").GetComponent<Button>().IsDisabled = false;
			}
		}
	}
	
	/// <summary>
	/// Marks every gun already owned on a new gun shop screen.
	/// </summary>
	void setGunShopValues(Transform gunScreen)
	{
		for(int i=0;i<LevelManager.GunUpGrade.Length;i++)
		{
			if(LevelManager.GunUpGrade[i] == 1)
			{
				setShopText(gunScreen.FindChild("Buttons").FindChild("Gun"+(i+1)));
			}
		}
	}
	/// <summary>
	/// Slides the current screen up to y 40 over 0.2 seconds, even while paused, and then destroys
	/// it through destroyCurrObj.
	/// </summary>
	void backCurrScreen ()
	{
		iTween.MoveTo(currObj,iTween.Hash("y",40f,
		                                           "time",0.2f,
		                                           "easetype",iTween.EaseType.linear,
		                                           "ignoretimescale",true,
		                                           "oncomplete","destroyCurrObj","oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Leaving the pause or tutorial screen starts the resume countdown: its renderer is shown, and
	/// the start time uses realtimeSinceStartup, which keeps counting while timeScale is 0.
	/// </summary>
	void destroyCurrObj()
	{
		if(currObj.name == "PauseScreen" || currObj.name == "InGameTutorialScreen")
		{
			GetComponent<MainClass>().resumeTimer.GetComponent<Renderer>().enabled = true;
			GetComponent<MainClass>().resumeTime = Time.realtimeSinceStartup;
			MainClass.gamePStateObj = MainClass.GamePlayState.GameResume;
		}
		Destroy(currObj);
		GameEngine.CurrentLayer = "HUD";
	}
	
	/// <summary>
	/// Picks between the two callbacks below based on isCurrScreenAvailabel.
	/// </summary>
	void nextScreenCreated()
	{
		
		if(isCurrScreenAvailabel)
		{
			nextObjectCreated();
		}
		else
		{
			currObjectCreated();
		}
	}
	
	/// <summary>
	/// Sets the input layer by the name of the current screen.
	/// </summary>
	void currObjectCreated()
	{
		if(currObj.name == "PauseScreen")
		{
			GameEngine.CurrentLayer = "Pause";
		}
		else if(currObj.name == "GameOver")
		{
			GameEngine.CurrentLayer = "GameOver";
		}
	}
	
	/// <summary>
	/// Destroys the current screen and makes nextObj current, as createNextScreen does at its end.
	/// </summary>
	void nextObjectCreated()
	{
		if(currObj.name == string.Empty)
		{
			GameEngine.CurrentLayer = string.Empty;
		}
		Destroy(currObj);
		currObj = nextObj;
	}
	
}
