/*
 * Boot optionally writes a GameInfo.xml built by Progress, resets the static sound, zone and
 * sensitivity settings, and runs the "Splash" scene until "MainMenu" is loaded. Each test then
 * taps buttons by object name and checks the screen MainMenu reports as current, texts through
 * Program.TextOf, objects GameObject.Find still sees, PlayerPrefs, the saved file, the scenes
 * requested and the log. Slides and shakes get a few frames of EngineHost.Run before positions are
 * read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxlaVel.Gaming.Engine;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Boot and main menu: from "Splash" into "MainMenu", then taps on the
/// buttons' screen points as a player's.
/// </summary>
public class MenuTests : EngineTest
{
	string GameInfo { get { return Path.Combine(DataPath, "GameInfo.xml"); } }

	// Zone and level unlocked, coins; every level before that scored 100, 101, ... with 3 stars.
	static PlayerPrefeb Progress(int zone, int level, int coins)
	{
		var saved = new PlayerPrefeb { UnLockZone = zone, UnLockLevel = level, TotalCoins = coins };
		// Levels are six to a zone, so Progress(1, 2, 750) fills slots 0 to 7: zone 1 scores 100
		// to 105 (615 in all) and zone 2's levels 1 and 2 score 106 and 107 (213).
		for (int i = 0; i < zone * 6 + level; i++)
		{
			saved.Scores[i] = 100 + i;
			saved.Stars[i] = 3;
		}
		return saved;
	}

	// Starts the game (optionally over a saved GameInfo.xml) and runs until the main menu is up.
	void Boot(PlayerPrefeb saved = null)
	{
		if (saved != null)
			File.WriteAllText(GameInfo, XMLParsingClass.Serialize(typeof(PlayerPrefeb), saved));
		// Statics keep their values from earlier tests, so they are set back before each boot.
		SoundManager.IsGameSound = SoundManager.IsBGSound = SoundManager.IsSFXSound = true;
		LevelManager.SelectedZone = 0;
		MouseLook.dynamicSensivity = 0;
		Application.LoadLevel("Splash");
		EngineHost.Run(3);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static void Tap(string name)
	{
		Assert.True(Program.Tap(name), "no button " + name);
	}

	static string Shown()
	{
		return GameObject.Find("UICamera").GetComponent<MainMenu>().currObj.name;
	}

	static bool Visible(string path)
	{
		// As in Unity, GameObject.Find does not find inactive objects, so a hidden lock counts as
		// not visible.
		return GameObject.Find(path) != null;
	}

	[Fact]
	public void LaunchReadsTheConfigurationAndOpensTheMainMenu()
	{
		Boot();
		Assert.Equal(new[] { "Splash", "MainMenu" }, Requested);
		Assert.Equal("GunSlinger", _PGS.ApplicationName);
		Assert.Equal("gs.removeads", LoadXML.InAppInfo[5].ID_Android);
		Assert.Equal("AdMob", LoadXML.AdMobInfo.Name);
		Assert.Contains("[Flurry] session started", Log.ToString());
		Assert.Equal("MainMenuScreen", Shown());
		Assert.True(File.Exists(GameInfo));
		Assert.Equal("0", Program.TextOf("Coins"));
	}

	[Fact]
	public void SavedProgressShowsCoinsAndUnlockedZonesAndLevels()
	{
		Boot(Progress(1, 2, 750));
		Assert.Equal("750", Program.TextOf("Coins"));
		Tap("PlayGame");
		Assert.Equal("615", Program.TextOf("Zone1/Tag/ScoreText"));
		// Two of zone 2's six levels have 3 stars each, giving 6 of 18.
		Assert.Equal("6/18", Program.TextOf("Zone2/Tag/TotalStars"));
		Assert.False(Visible("Zone2/LockTag"));
		Assert.True(Visible("Zone3/LockTag"));
		Tap("Zone2");
		Assert.Equal("ZONE 2 LEVELS", Program.TextOf("Title"));
		Assert.Equal("107", Program.TextOf("Level2/ScoreText"));
		Assert.True(GameObject.Find("Level2/Stars/GStar3").GetComponent<Renderer>().enabled);
		Assert.False(Visible("Level3/Lock"));
		Assert.True(Visible("Level4/Lock"));
	}

	[Fact]
	public void ASaveFromABuildWithFewerLevelsIsCarriedOverToEveryLevelSlot()
	{
		PlayerPrefeb old = Progress(1, 2, 750);
		// The range copies keep only the first 30 slots, as a shorter save would hold.
		old.Scores = old.Scores[..30];
		old.Coins = old.Coins[..30];
		old.Stars = old.Stars[..30];
		Boot(old);
		XMLParsingClass.getGameInfo();
		// Loading widens the arrays to 36 slots and keeps slot 7, zone 2 level 2, as saved.
		Assert.Equal(36, XMLParsingClass.PlayerSelection.Scores.Length);
		Assert.Equal(107, XMLParsingClass.PlayerSelection.Scores[7]);
		Assert.Equal(3, XMLParsingClass.PlayerSelection.Stars[7]);
		Assert.Equal(1, LevelManager.ZoneNo);
		Assert.Equal("750", Program.TextOf("Coins"));
		Tap("PlayGame");
		Tap("ZoneNext");
		EngineHost.Run(10);
		Assert.Equal(-19f, GameObject.Find("ZoneSelectionScreen/Buttons").transform.localPosition.x, 2);
	}

	[Fact]
	public void MenuButtonsOpenScreensAndBackReturnsAlongTheStack()
	{
		Boot();
		// Pairs of button and expected screen; Shop opened from the level list leads back there,
		// not to the store.
		string[] steps = { "Options", "OptionsScreen", "Back", "MainMenuScreen", "HighScore", "HighScoreScreen",
			"Back", "MainMenuScreen", "Store", "StoreScreen", "Shop", "GunSelectionScreen", "Back", "StoreScreen",
			"Back", "MainMenuScreen", "PlayGame", "ZoneSelectionScreen", "Zone1", "LevelSelectionScreen",
			"Shop", "GunSelectionScreen", "Back", "LevelSelectionScreen", "Back", "ZoneSelectionScreen", "Back", "MainMenuScreen" };
		for (int i = 0; i < steps.Length; i += 2)
		{
			Tap(steps[i]);
			Assert.Equal(steps[i + 1], Shown());
		}
	}

	[Fact]
	public void LockedZonesStayShutAndZoneNextPagesToTheNightZones()
	{
		Boot();
		Tap("PlayGame");
		Tap("Zone2");
		Assert.Equal("ZoneSelectionScreen", Shown());
		Tap("ZoneNext");
		// While the zone buttons slide the layer is "Disable", and only after 10 frames is it
		// "Base" again, the layer on which buttons post.
		Assert.Equal("Disable", GameEngine.CurrentLayer);
		EngineHost.Run(10);
		Assert.Equal("Base", GameEngine.CurrentLayer);
		// -19 shows the second page of zones, and Back on that page slides to -0.4 instead of
		// leaving the screen.
		Assert.Equal(-19f, GameObject.Find("ZoneSelectionScreen/Buttons").transform.localPosition.x, 2);
		Tap("Zone6");
		Assert.Equal("ZoneSelectionScreen", Shown());
		Tap("Back");
		EngineHost.Run(10);
		Assert.Equal(-0.4f, GameObject.Find("ZoneSelectionScreen/Buttons").transform.localPosition.x, 2);
		Tap("ZoneNext");
		EngineHost.Run(10);
		// Zone 5 opens with no saved progress, and its first level loads the night scene with zone
		// index 4.
		Tap("Zone5");
		Assert.Equal("ZONE 5 LEVELS", Program.TextOf("Title"));
		Tap("Level1");
		Assert.Equal("NightGamePlay", Requested[Requested.Count - 1]);
		Assert.Equal(4, LevelManager.SelectedZone);
	}

	[Fact]
	public void LockedLevelsShakeAndLevel2WaitsForTheReviewGate()
	{
		Boot(Progress(0, 3, 0));
		Tap("PlayGame");
		Tap("Zone1");
		Vector3 lockAt = GameObject.Find("Level5/Lock").transform.localPosition;
		Tap("Level5");
		EngineHost.Run(2);
		// A locked level moves its lock within two frames instead of opening.
		Assert.NotEqual(lockAt, GameObject.Find("Level5/Lock").transform.localPosition);
		Tap("Level2");
		// Level 2 does not open before FanType is set; once it is "0", the next tap stores 3 in
		// AdUnlockLevels and still loads no scene, and the third tap loads "GamePlay".
		Assert.Equal("LevelSelectionScreen", Shown());
		AdIDManager.instance.fanData.FanType = "0";
		Tap("Level2");
		Assert.Equal(3, PlayerPrefs.GetInt("AdUnlockLevels"));
		Assert.Equal(new[] { "Splash", "MainMenu" }, Requested);
		Tap("Level2");
		Assert.Equal("GamePlay", Requested[Requested.Count - 1]);
		Assert.Equal(2, LevelManager.SelectedLevel);
	}

	[Fact]
	public void HighScoresPageThroughTheZoneBoards()
	{
		Boot(Progress(1, 2, 0));
		Tap("HighScore");
		Assert.Equal("ZONE 1 SCORES", Program.TextOf("ScoreBoardText/Title"));
		Assert.Equal("615", Program.TextOf("TotalScore"));
		Assert.False(Visible("LeftButton"));
		Tap("RightButton");
		EngineHost.Run(10);
		Assert.Equal("ZONE 2 SCORES", Program.TextOf("ScoreBoardText/Title"));
		// Zone 2 holds slots 6 and 7, and 106 + 107 = 213.
		Assert.Equal("213", Program.TextOf("TotalScore"));
		Assert.True(Visible("LeftButton"));
		Tap("GameCenter");
		Assert.Contains("[PlayGames] leaderboards shown", Log.ToString());
	}

	[Fact]
	public void OptionsToggleSoundMusicAlertsPagesAndSensitivity()
	{
		Boot();
		Tap("Options");
		Tap("BGSound");
		Assert.False(SoundManager.IsGameSound);
		Assert.True(GameObject.Find("BGSound/SoundOff").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("SFXController").GetComponent<AudioSource>().mute);
		Tap("SFXSound");
		Assert.True(SoundManager.GameASource[0].mute);
		Tap("AlertsOn");
		Assert.Equal("Alerts On", Program.TextOf("AlertsOn"));
		Assert.Equal(3, EtceteraAndroid.ScheduledNotifications.Count);
		// A second tap stores 1 in "Alert" and removes the three scheduled notifications.
		Tap("AlertsOn");
		Assert.Equal(1, PlayerPrefs.GetInt("Alert"));
		Assert.Empty(EtceteraAndroid.ScheduledNotifications);
		Tap("Credits");
		Assert.Equal("CreditsScreen", Shown());
		Tap("CreditBack");
		Tap("Tutorial");
		Tap("RightButton");
		Assert.True(Visible("TutorialScreen1"));
		Assert.False(Visible("TutorialScreen0"));
		Tap("Ok");
		Assert.Equal("OptionsScreen", Shown());
		// The sound-off icon is still shown when the options screen comes back.
		Assert.True(GameObject.Find("BGSound/SoundOff").GetComponent<Renderer>().enabled);

		Transform bar = GameObject.Find("Sensitivity").transform;
		Camera cam = GameObject.Find("UICamera").GetComponent<Camera>();
		// The drag runs from the bar's origin to 3 units along its own x axis, both projected
		// through the UI camera, and it sets the sensitivity to 0.4.
		Program.Drag(cam.WorldToScreenPoint(bar.position), cam.WorldToScreenPoint(bar.TransformPoint(new Vector3(3, 0, 0))), 5);
		Assert.Equal(0.4f, MouseLook.dynamicSensivity, 3);
	}

	[Fact]
	public void GunShopBuysWithCoinsAndSendsAShortPlayerToTheStore()
	{
		Boot(Progress(0, 1, 600));
		Tap("Shop");
		Tap("Gun1");
		Assert.Equal("Owned", Program.TextOf("Gun1"));
		// Gun 1 takes 500 of the 600 coins, and the purchase is in GameInfo.xml at once.
		Assert.Equal("100", Program.TextOf("Coins"));
		var saved = (PlayerPrefeb)XMLParsingClass.Deserialize(typeof(PlayerPrefeb), File.ReadAllText(GameInfo));
		Assert.Equal(100, saved.TotalCoins);
		Assert.Equal(1, saved.GunUpGrade[0]);
		Tap("Gun2");
		// 100 coins are short of Gun 2's 1000, so the store opens.
		Assert.Equal("StoreScreen", Shown());
		Tap("Back");
		Assert.Equal("Owned", Program.TextOf("Gun1"));
		Assert.Equal("1000", Program.TextOf("Gun2"));
	}

	[Fact]
	public void ShareOpensTheShareSheetAndCrashOnShareQuits()
	{
		Boot();
		Tap("Share");
		Assert.Contains("[Share] ShareWith..", Log.ToString());
		Assert.False(EngineHost.QuitRequested);
		AdIDManager.instance.crashData.crashOnShare = "1";
		Tap("Share");
		// With crashOnShare "1", Share asks the host to quit.
		Assert.True(EngineHost.QuitRequested);
	}
}
