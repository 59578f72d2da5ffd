/*
 * Play boots from "Splash" to the menu with the wanted coins and tutorial flag saved, then loads a
 * day or night level scene. Time passes only through EngineHost.Run and Step, so every wait is a
 * count of frames, and results are read from MainClass, LevelManager, GameInfo.xml and the scene's
 * objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level scenes: the player aims and fires with the touch pads and taps
/// the screens' buttons (host's Player and Program.Tap).
/// </summary>
public class GamePlayTests : EngineTest
{
	// As from the level screen: progress loaded by the menu, then the level's scene.
	void Play(int zone, int level, int coins = 0, bool tutorialSeen = true)
	{
		// These statics outlive each test's fresh engine, so they are reset before every level.
		MainClass.PurchasedBullets = 0;
		BulletFire.FireTimer = 0;
		MouseLook.dynamicSensivity = 0;
		InGameUIHandler.isRestart = false;
		// With the flag set the level starts without the in-game tutorial; the night-scene test
		// leaves it unset so that it appears.
		if (tutorialSeen)
			PlayerPrefs.SetInt("LiveTutorial", 1);
		XMLParsingClass.getGameInfo();
		XMLParsingClass.PlayerSelection.TotalCoins = coins;
		XMLParsingClass.SavePlayerPrefabs();
		Application.LoadLevel("Splash");
		EngineHost.Run(3);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		LevelManager.SelectedZone = zone;
		LevelManager.SelectedLevel = level;
		// Zones count from 0: zones 4 and 5 (the fifth and sixth) and level 6 of any zone use the
		// night scene, so Play(4, 1) loads "NightGamePlay" and Play(0, 1) loads "GamePlay".
		Application.LoadLevel(zone > 3 || level == 6 ? "NightGamePlay" : "GamePlay");
		EngineHost.Run(2);
	}

	static void Tap(string name)
	{
		Assert.True(Program.Tap(name), "no " + name);
	}

	static int Bullets(int shots)
	{
		// Each shot gets 30 frames before the next, and the count returned is what MainClass has
		// left.
		for (int i = 0; i < shots; i++)
		{
			Player.Fire();
			EngineHost.Run(30);
		}
		return MainClass.TotalBullets;
	}

	[Fact]
	public void HittingEveryTargetOfLevelOneWinsSavesAndUnlocksLevelTwo()
	{
		Play(0, 1);
		GameObject level = GameObject.Find("Zone1Level1");
		Assert.Equal(26, (int)MainClass.GamePlayTimer); // level 1 has 26 s; the first tick comes a second in
		Assert.Equal(7, MainClass.TotalBullets);
		// The list is copied so the loop does not depend on TargetObjects staying the same while
		// targets are hit.
		foreach (GameObject target in level.GetComponent<LevelInfo>().TargetObjects.ToArray())
		{
			Assert.True(Player.AimAt(target), "aim at " + target.name);
			Player.Fire();
			Assert.Equal("Disable", target.tag);
			EngineHost.Run(30);
		}
		EngineHost.Run(30);

		Assert.NotNull(GameObject.Find("WinningScreen"));
		Assert.True(LevelManager.CurrLevelStars > 0);
		int score = LevelManager.CurrLevelScores;
		Assert.Equal(470, score);
		XMLParsingClass.getGameInfo();
		Assert.Equal(score, XMLParsingClass.PlayerSelection.Scores[0]);
		Assert.Equal(2, XMLParsingClass.PlayerSelection.UnLockLevel);
		Assert.Equal(30, XMLParsingClass.PlayerSelection.TotalCoins);

		Tap("WinningScreen/Buttons/SelectLevel/Button");
		Assert.False(GameObject.Find("LevelSelectionScreen").transform.Find("Buttons/Level2/Lock").gameObject.activeSelf);
	}

	[Fact]
	public void RunningOutOfTimeShowsGameOverAndContinueAddsTime()
	{
		Play(0, 1);
		// Long enough for the 26 s timer to run out, after which the game has frozen time.
		EngineHost.Run(32 * 30);
		Assert.NotNull(GameObject.Find("GameOver2Screen"));
		Assert.Equal(0f, Time.timeScale);

		Tap("GameOver2Screen/Buttons/Continue/Button");
		Assert.Equal(5f, MainClass.GamePlayTimer);
		EngineHost.Run(92);
		Assert.Equal(MainClass.GamePlayState.GamePlay, MainClass.gamePStateObj);
		EngineHost.Run(31);
		// Continue sets 5 s, and the timer reads 4 only once play has resumed and 31 more frames
		// have passed.
		Assert.Equal(4f, MainClass.GamePlayTimer);
	}

	[Fact]
	public void WithTheViewTurnedRightPauseWorksAndSixShotsNeedAReload()
	{
		Play(0, 1);
		Assert.True(Player.AimAt(GameObject.Find("Zone1Level1/Pumkin")));
		Assert.Equal(6, Bullets(1));
		Assert.True(Player.Pause());
		Assert.Equal(MainClass.GamePlayState.GamePause, MainClass.gamePStateObj);
		Tap("PauseScreen/Buttons/Resume/Button");
		EngineHost.Run(95);

		Assert.Equal(1, Bullets(5));
		Assert.NotNull(GameObject.Find("ReloadButton/Reload"));
		// After six shots the gun fires no more, so the last of the 7 bullets stays until Reload
		// and is spent 60 frames after it.
		Assert.Equal(1, Bullets(1));
		Assert.True(Player.Reload());
		Assert.Null(GameObject.Find("ReloadButton"));
		EngineHost.Run(60);
		Assert.Equal(0, Bullets(1));
	}

	[Fact]
	public void WithTheStabilityUpgradeTheGunSwaysAtTheSameSpeedAfterAReload()
	{
		XMLParsingClass.getGameInfo();
		// Saved before Play, which reads GameInfo.xml and writes it again, so the upgrade reaches
		// the level.
		XMLParsingClass.PlayerSelection.GunUpGrade[0] = 1;
		XMLParsingClass.SavePlayerPrefabs();
		Play(0, 1);
		Bullets(6);
		Assert.True(Player.Reload());
		EngineHost.Run(100); // the gun is up again 1.8 s in, then sways at 0.4 / 1.5 degrees a second
		// Precision 1 passes any angle that rounds to 0.4.
		Assert.Equal(0.4f, GameObject.Find("Main Camera/Gun").transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void TwentyFourBulletsCost480CoinsOrOpenTheStore()
	{
		Play(0, 1, coins: 490);
		Bullets(6);
		Player.Reload();
		EngineHost.Run(60);
		Bullets(1);
		EngineHost.Run(30);
		Assert.NotNull(GameObject.Find("GameOver1Screen"));

		Tap("GameOver1Screen/Buttons/BuyBullets24/Button");
		Assert.Equal(24, MainClass.PurchasedBullets);
		// 490 coins less 480 for 24 bullets leaves 10, which is already in the saved file.
		Assert.Equal(10, LevelManager.TotalCoins);
		XMLParsingClass.getGameInfo();
		Assert.Equal(10, XMLParsingClass.PlayerSelection.TotalCoins);
		Assert.False(GameObject.Find("Continue/Button").GetComponent<Button>().IsDisabled);

		Tap("GameOver1Screen/Buttons/BuyBullets24/Button");
		// 10 coins do not cover 480, so nothing is bought and the store opens instead.
		Assert.Equal(24, MainClass.PurchasedBullets);
		Assert.NotNull(GameObject.Find("StoreScreen"));
	}

	[Fact]
	public void PauseFreezesTheTimerAndResumeCountsDownThenRestartKeepsThePadsWorking()
	{
		Play(0, 1);
		Assert.True(Player.Pause());
		Assert.NotNull(GameObject.Find("PauseScreen"));
		float timer = MainClass.GamePlayTimer;
		EngineHost.Run(90);
		Assert.Equal(timer, MainClass.GamePlayTimer);

		Tap("PauseScreen/Buttons/Resume/Button");
		var shown = new List<string>();
		exSpriteFont count = GameObject.Find("ResumeTimer").GetComponent<exSpriteFont>();
		for (int i = 0; i < 100; i++)
		{
			if (count.GetComponent<Renderer>().enabled && !shown.Contains(count.text))
				shown.Add(count.text);
			EngineHost.Step();
		}
		Assert.Equal(new[] { "3", "2", "1" }, shown);
		Assert.Equal(MainClass.GamePlayState.GamePlay, MainClass.gamePStateObj);

		Player.Pause();
		Tap("PauseScreen/Buttons/Restart/Button");
		EngineHost.Run(95);
		Assert.Equal(MainClass.GamePlayState.GamePlay, MainClass.gamePStateObj);
		Assert.Equal(6, Bullets(1));
		Transform view = GameObject.Find("Main Camera").transform;
		float yaw = view.eulerAngles.y;
		Player.Drag(600, 0, 30); // the aiming finger runs on into the fire pad, which takes it over
		EngineHost.Run(60);
		// Repeat folds the turn into 0 to 360 so that a pass through 0 still compares, and
		// precision 0 rounds to whole degrees.
		Assert.Equal(230f, Mathf.Repeat(view.eulerAngles.y - yaw, 360f), 0);
	}

	[Fact]
	public void ZoneFiveLoadsTheNightSceneWithSnowAfterTheFirstLaunchTutorial()
	{
		Play(4, 1, tutorialSeen: false);
		Assert.Equal("NightGamePlay", Application.loadedLevelName);
		Assert.True(GameObject.Find("Zone5Level1").activeSelf);
		Assert.NotNull(GameObject.Find("ParticalObj/SnowParticle"));
		Assert.Null(GameObject.Find("ParticalObj/StarParticle"));
		Assert.Equal("NightSkyBox", GameObject.Find("SkyPlane").GetComponent<Renderer>().material.mainTexture.name);

		Assert.NotNull(GameObject.Find("InGameTutorialScreen"));
		Assert.Equal(0f, Time.timeScale);
		// Four pages forward bring up TutorialScreen4, whose Play button starts the level.
		for (int i = 0; i < 4; i++)
			Tap("RightButton/Button");
		Tap("TutorialScreen4/Play/Button");
		EngineHost.Run(95);
		Assert.Equal(MainClass.GamePlayState.GamePlay, MainClass.gamePStateObj);
		Assert.Equal(1f, Time.timeScale);
	}
}
