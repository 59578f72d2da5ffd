/*
 * Runs the per-frame loop for a level as a state machine over GamePlayState. It drives aiming,
 * firing and the countdown while playing. Awake initialises the level through LevelManager, which
 * fills the static GamePlayTimer, minutes and TotalBullets used here; Start handles the first-run
 * tutorial and the restart countdown. Play moves to GameNextLevel when LevelManager reports
 * completion, and to GameOver when time or bullets run out. Both end states wait one second, show
 * a screen and settle in GameIdle. setContinueGameValues resumes a lost level with five extra
 * seconds.
 */
using UnityEngine;
using Prime31;
using ex2D.Detail;
using IxlaVel.Gaming.Engine;

public class MainClass : MonoBehaviour {
	
	/// <summary>
	/// Bullets left for the level, set by LevelManager; play stops when both this and
	/// PurchasedBullets are zero.
	/// </summary>
	public static int TotalBullets = 0;
	
	public static int PurchasedBullets = 0;
	
	public enum GamePlayState { GameInit,GameTutorial, GamePlay, GamePause,GameResume, GameContinue,GameNextLevel,GameOver,GameWin,GameHelp,GameIdle}
	
	/// <summary>
	/// Static, so it is shared across components; Awake sets it to GamePlay and Start may override
	/// it.
	/// </summary>
	public static GamePlayState gamePStateObj = GamePlayState.GameInit;
	
	public BulletFire BulletFireObj;
	public LevelManager LevelMangObj;
	public InGameUIHandler gameUIObj;
	
	public MouseLook MouseLookObj;
		
	public exSpriteFont timerText;
	private GameObject timerLabel;
	public float startTimer;
	public GameObject resumeTimer;
	public float resumeTime;
	/// <summary>
	/// Static count of finished games, so it keeps growing across level loads until the review
	/// prompt fires.
	/// </summary>
	private static int GamePlayCount;
	private float currTime;	
	
	
	public static int minutes;
	private int seconds;
	/// <summary>
	/// Hundredths left in the current second; timerDisplay counts it down from 99 and steps the
	/// clock by one second whenever it reaches zero.
	/// </summary>
	private float mSeconds = 99;
	public static float GamePlayTimer;
	
	#region Snow Background And Forest Particle
	public GameObject SkyPlane;
	public GameObject GroundPlane;
	public Transform ParticalObj;
	#endregion

	
	
	void Awake () {
		
		// Zones above 3 use the snow sky, ground and particles.
		if(LevelManager.SelectedZone > 3)
		setSnowBG ();
		
		Singleton<AdsManager>.Me.DestroyBannerAd();
		GameEngine.CurrentLayer = "HUD";
		BulletFireObj = GetComponent<BulletFire>();
		LevelMangObj = GetComponent<LevelManager>();
		gameUIObj = GetComponent<InGameUIHandler>();
		MouseLookObj = GetComponent<MouseLook>();
		
		// Must run before the timer text is formatted, since it sets GamePlayTimer and minutes.
		LevelMangObj.InitLevelSelection();
		seconds = (int)GamePlayTimer  % 60;
		timerText.text = string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00"));
	
		gamePStateObj = GamePlayState.GamePlay;
		EtceteraAndroid.hideProgressDialog();
	}
	// Use this for initialization
	void Start () {
		
		
		timerLabel = timerText.transform.parent.FindChild("Label").gameObject;
		// The game-over path and setContinueGameValues set timeScale to 0, and it persists across
		// scene loads, so it is restored here.
		Time.timeScale = 1;
		startTimer = Time.time;
		HighScoreManager.setMaxNoOfRecords(5);
		
        // The tutorial shows only on the first run: the key is written at once, and time is frozen
        // with the right touch pad hidden.
        if (!PlayerPrefs.HasKey("LiveTutorial"))
        {
			gamePStateObj = GamePlayState.GameTutorial;
			gameUIObj.createNextScreen(9); 
			PlayerPrefs.SetInt("LiveTutorial", 1);
			BulletFireObj.RightTouchPad.SetActive(false);
            Time.timeScale = 0;
        }
		// After a restart, play is held on a countdown; realtimeSinceStartup is used because
		// Time.time does not advance at timeScale 0.
		if(InGameUIHandler.isRestart)
		{	
			GameEngine.CurrentLayer = "Disable";
			Time.timeScale = 0;
			resumeTimer.GetComponent<Renderer>().enabled = true;
			resumeTime = Time.realtimeSinceStartup;
			gamePStateObj = GamePlayState.GameResume;
			InGameUIHandler.isRestart = false;
        }
		
	}
	
	/// <summary>
	/// Counts finished games while no "Review" key exists and asks for a review on the tenth, then
	/// starts over; nothing here writes that key.
	/// </summary>
	void RateAndReview()
	{
		if(!PlayerPrefs.HasKey("Review"))
		{
			GamePlayCount += 1;
			if(GamePlayCount >= 10)
			{
			    EtceteraAndroid.askForReviewNow("Gun Slinger", "Howdy! Hope you are enjoying this game. How about giving us some feedback?",false);
				GamePlayCount = 0;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {			
		
		
		switch (gamePStateObj)
		{
		
		case GamePlayState.GamePlay:
			
			// Play needs time left and at least one normal or purchased bullet; running out of
			// either goes to GameOver, stamping currTime for the one-second delay.
			if(GamePlayTimer > 0)
			{			
			if(TotalBullets>0 || PurchasedBullets>0)
			{
			MouseLookObj.MouseUpdate();
			timerDisplay();
			BulletFireObj.BulletFireUpdate();
			
			
				// On completion the low-time pulse is stopped, and the timer text returns to
				// normal size and a color chosen by scene name.
				if(LevelMangObj.isLevelComplete)
				{
					iTween.Stop(timerLabel);
					iTween.Stop(timerText.gameObject);
					timerText.transform.localScale = new Vector3(1,1,1);
					if(Application.loadedLevelName == "GamePlay")
					{
						timerText.topColor = new Color(0.39215687f, 0.19607843f, 0.047058824f);
						timerText.botColor = new Color(0.39215687f, 0.19607843f, 0.047058824f);
					}
					else
					{
						timerText.topColor = new Color(254/255.0f, 241/255.0f,218/255.0f);
						timerText.botColor = new Color(254/255.0f, 241/255.0f,218/255.0f);
					}
					currTime = Time.time;
					gamePStateObj = GamePlayState.GameNextLevel;
				}
			}
			else
			{
				currTime = Time.time;
				gamePStateObj = GamePlayState.GameOver;
			}
			}
			else
			{
				currTime = Time.time;
				gamePStateObj = GamePlayState.GameOver;
			}
			
			break;
		case GamePlayState.GamePause:

			break;
		case GamePlayState.GameResume:
			// Shows 3, 2, 1 from real time; for example, 1.2 s elapsed gives 4 - 2 = 2. After 3
			// seconds, time restarts and the label is reset and hidden.
			resumeTimer.GetComponent<exSpriteFont>().text = (4 - Mathf.CeilToInt(Time.realtimeSinceStartup - resumeTime)).ToString();
			if(Time.realtimeSinceStartup - resumeTime >= 3)
			{
				Time.timeScale = 1;
			    GameEngine.CurrentLayer = "HUD";
				gamePStateObj = GamePlayState.GamePlay;
				resumeTimer.GetComponent<exSpriteFont>().text = "3";
				resumeTimer.GetComponent<Renderer>().enabled = false;
			}
			
			break;
        case GamePlayState.GameContinue:
            break;
        case GamePlayState.GameNextLevel:
			// The game-completed popup appears only the first time IsGameWin holds; after that,
			// wins take the one-second delay path.
			if(PlayerPrefs.HasKey("GameWin") == false && GetComponent<InGameUIHandler>().IsGameWin())
			{
				gamePStateObj = GamePlayState.GameIdle;
				gameUIObj.GameCompletedPopUp();
				PlayerPrefs.SetInt("GameWin", 1);
			}
			else
			{
					if(Time.time > (currTime + 1))
					{
						// The first end screen reached with at least 500 coins is the special
						// popup (true for a win), shown once via "FirstTimeGO".
						if(PlayerPrefs.HasKey("FirstTimeGO") == false && LevelManager.TotalCoins >= 500)
						{
							gameUIObj.GameOverPopUp(true);
							PlayerPrefs.SetInt("FirstTimeGO", 1);
						}
						else
						{
							gameUIObj.gameWinScreen();
						}
					gamePStateObj = GamePlayState.GameIdle;
				    RateAndReview();
					}
			}
            break;
        case GamePlayState.GameWin:

            break;
        case GamePlayState.GameOver:
		// After one second the game freezes. The screen code separates time left (bullets ran out,
		// 2) from time up (1).
		if(Time.time > (currTime + 1))
		{
			Time.timeScale = 0;
			
			if(PlayerPrefs.HasKey("FirstTimeGO") == false && LevelManager.TotalCoins >= 500)
			{
				
				gameUIObj.GameOverPopUp(false);
				PlayerPrefs.SetInt("FirstTimeGO", 1);
			}
			else
			{
						if(GamePlayTimer > 0)
						{
							gameUIObj.gameOverScreen(2);
						}
						else
						{
							iTween.Stop(timerText.gameObject);
							timerText.transform.localScale = new Vector3(1,1,1);
							gameUIObj.gameOverScreen(1);
						}
			}
			gamePStateObj = GamePlayState.GameIdle;
			RateAndReview();
		}
            break;
        case GamePlayState.GameHelp:

            break;
        case GamePlayState.GameIdle:
           
            break;
		
		default:
			break;
		}
	}
	

	
	
    /// <summary>
    /// Continues a lost level: it freezes time, resets bullets, adds five seconds and enters the
    /// resume countdown. For example, 0 seconds left becomes 0:05.
    /// </summary>
    public void setContinueGameValues()
    {
			Time.timeScale = 0;
			BulletFireObj.resetBullets();
			resumeTimer.GetComponent<Renderer>().enabled = true;
			resumeTime = Time.realtimeSinceStartup;
        	gamePStateObj = GamePlayState.GameResume;
        	GamePlayTimer = GamePlayTimer + 5;
			
			minutes = (int)(GamePlayTimer) / 60;
			
			seconds = (int)GamePlayTimer % 60;
			timerText.text = string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00"));
			// Above 10 seconds, the low-time pulse and warning color set by timerDisplay are
			// undone.
			if(GamePlayTimer>10 )
			{				
				iTween.Stop(timerLabel);
				iTween.Stop(timerText.gameObject);
				timerText.transform.localScale = new Vector3(1,1,1);
				if(Application.loadedLevelName == "GamePlay")
				{
					timerText.topColor = new Color(0.39215687f, 0.19607843f, 0.047058824f);
					timerText.botColor = new Color(0.39215687f, 0.19607843f, 0.047058824f);
				}
				else
				{
					timerText.topColor = new Color(254/255.0f, 241/255.0f,218/255.0f);
					timerText.botColor = new Color(254/255.0f, 241/255.0f,218/255.0f);
				}
			}
			
    }
	
	/// <summary>
	/// mSeconds drops by 100 per second of game time, so a clock step happens about every 0.99 s;
	/// each step lowers GamePlayTimer by one.
	/// </summary>
	void timerDisplay()
	{
			mSeconds -= Time.deltaTime * 100;
	
			if(mSeconds <= 0)
			{
				// At 0 seconds, the minute rolls over to 59 seconds, and GamePlayTimer still loses
				// one second.
				if(seconds <= 0)
				{
					minutes--;
					
					GamePlayTimer = GamePlayTimer - 1;
					seconds = 59; 	
				}
				else
				if(seconds >= 0 )
				{
					seconds--;
					GamePlayTimer = GamePlayTimer - 1;
					
					// In the last ten seconds a tick plays each step if sound is on; at exactly
					// 10, the label starts pulsing and the text changes color.
					if(GamePlayTimer <= 10)
					{
					    
						if (SoundManager.IsGameSound)
					    timerText.GetComponent<AudioSource>().Play();
						
						if(GamePlayTimer == 10)
						{
							
							iTween.ColorTo(timerLabel, iTween.Hash("r",233.0f/255.0f,"g",76.0f/255.0f, "b", 14.0f/255.0f, "time", 0.5f, "islocal", true,  "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
							iTween.ScaleTo(timerText.gameObject, iTween.Hash("scale", new Vector3(1.1f,1.1f,1.1f),"time", 0.2f, "islocal", true, "looptype", iTween.LoopType.pingPong,"easetype", iTween.EaseType.linear));
							timerText.topColor = new Color(101/255.0f, 25/255.0f, 10/255.0f);
							timerText.botColor = new Color(101/255.0f, 25/255.0f, 10/255.0f);
						}
					}
				
				}
				 mSeconds = 99;
				
			}	
		
		// Clamps the display at 00:00 once time runs out.
		if(GamePlayTimer <= 0)
		{
			
			minutes = 0;
			seconds = 0;
			
		}
				
		timerText.text = string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00"));
		
	}
	
	/// <summary>
	/// Loads snow textures from Resources for the sky and each ground child, and swaps the star
	/// particles for snow.
	/// </summary>
	void setSnowBG()
	{
		SkyPlane.GetComponent<Renderer>().material.mainTexture = Resources.Load("Snow/NightSkyBox") as Texture;
		
		foreach(Transform child in GroundPlane.transform)
		{
			child.GetComponent<Renderer>().material.mainTexture = Resources.Load("Snow/SnowGroundTex") as Texture;
		}
		
		ParticalObj.FindChild("StarParticle").gameObject.SetActive(false);
	    ParticalObj.FindChild("SnowParticle").gameObject.SetActive(true);
	}
}
