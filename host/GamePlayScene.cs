/*
 * Builds the day and night level scenes entirely in code. GamePlay and NightGamePlay both call
 * GamePlayBuilder.Build, and the two variants differ only in the night-only particle holder. Build
 * creates the two cameras, the gun, the HUD, 36 levels of targets, the scenery, the sound and the
 * prefab screens. It then wires these objects into the fields of the controllers on one
 * ScriptHolder object. Node underlies every other helper: Box adds a collider, UIButton combines a
 * Box with a Text label, and UIScreen lays out a button grid that each screen builder extends by
 * finding children by path with Child.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Scenes;

/// <summary>
/// The level scenes. The gameplay camera stands at (0, 2, 0) looking along +z at the levels
/// (z about 10); an orthographic UI camera at (20, 20, -30) sees the HUD (z 0) and the screens
/// that InGameUIHandler puts at (20, 20, -10), so its taps never reach the world and the
/// gun's ray never reaches the UI. "NightGamePlay" adds the snow scenery MainClass switches to.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Day variant: no particle holder is built, so MainClass.ParticalObj is left null.
	/// </summary>
	static void GamePlay()
	{
		GamePlayBuilder.Build(false);
	}

	/// <summary>
	/// Night variant: adds the ParticalObj holder with a star child and an inactive snow child.
	/// </summary>
	static void NightGamePlay()
	{
		GamePlayBuilder.Build(true);
	}
}

/// <summary>
/// Builds the objects of "GamePlay" and "NightGamePlay" (its helpers stay out of Scenes so they
/// cannot clash with other scenes' helpers).
/// </summary>
static class GamePlayBuilder
{
	// Target kinds BulletFire.collisionDetection scores; level 1 has only one-shot kinds.
	static readonly string[] TargetKinds = { "WBoard", "WCircle", "Rum Bottle", "Pumkin", "CBHat", "RotateCircle", "WMan", "Bull_Skull",
		"SmallWC", "Larten", "WHorse", "Wooden Barrel", "SnowMan", "Star", "Christmasball" };
	// Target spots in front of the gameplay camera, leaving the straight-ahead view clear.
	static readonly Vector2[] TargetSpots = { new Vector2(-3f, 3f), new Vector2(-1.5f, 1.2f), new Vector2(1.5f, 1.2f), new Vector2(3f, 3f), new Vector2(0f, 3.8f) };

	/// <summary>
	/// Later steps read objects made by earlier ones. The cameras come first because the gun, the
	/// buttons and the screens attach to them or reference them. The ScriptHolder controllers are
	/// wired last, once every object they point to exists.
	/// </summary>
	public static void Build(bool night)
	{
		// The MainCamera tag makes this camera the one Camera.main returns. It later becomes
		// MouseLook.TargetObject and BulletFire.cameraObj.
		Camera world = Node("Main Camera", null, 0, 2, 0, typeof(Camera), typeof(CameraShake)).GetComponent<Camera>();
		world.tag = "MainCamera";
		Camera ui = Node("UICamera", null, 20, 20, -30, typeof(Camera)).GetComponent<Camera>();
		ui.orthographic = true;
		// A depth higher than the world camera's makes the UI camera draw after it, so the HUD
		// lands over the world view.
		ui.depth = 1;

		// Gun: MouseLook turns the camera (TargetObject) and sways "Gun"; the shot flies from the
		// camera through "Gun/CrossHair".
		GameObject gun = Node("Gun", world.transform, 0.35f, -0.35f, 0.8f, typeof(MeshRenderer), typeof(Animation));
		// In camera space the crosshair sits at the gun's offset plus its own: (0.35 - 0.35, -0.35
		// + 0.35, 0.8 + 4.2) = (0, 0, 5). That is straight ahead of the camera, 5 units out.
		GameObject crossHair = Node("CrossHair", gun.transform, -0.35f, 0.35f, 4.2f, typeof(MeshRenderer));
		Node("scope", gun.transform, 0, 0.1f, 0, typeof(MeshRenderer)).SetActive(false);
		Animation anim = gun.GetComponent<Animation>();
		// Each entry is an empty 0.3 s AnimationClip registered under its own name, so Animation
		// calls that use "Trigger", "Fire" or "SlowFire" by name find a clip.
		foreach (string clip in new[] { "Trigger", "Fire", "SlowFire" })
			anim.AddClip(new AnimationClip { name = clip, length = 0.3f }, clip);
		// The fire point hangs from the camera rather than the gun. It turns with the view but
		// does not follow the gun's own transform.
		GameObject firePoint = Node("FirePoint", world.transform, 0.35f, -0.3f, 1.5f);

		// HUD on the UI camera.
		Transform hud = Node("HUD", null, 20, 20, 0).transform;
		// Pause posts PauseScreenClickEvent on the "HUD" layer, while buttons made through
		// UIScreen use the "Base" layer.
		UIButton("Pause", hud, -7.5f, 4.2f, "PauseScreenClickEvent", "HUD", ui);
		// The reload button starts inactive and is handed to BulletFire.ReloadButton. Its Box sits
		// at z -0.1, nearer the UI camera than the holder.
		GameObject reload = Node("ReloadButton", hud, -6, -2, 0);
		Box("Reload", reload.transform, 0, 0, -0.1f, 2f, 1f);
		reload.SetActive(false);
		Transform bullets = Node("BulletHUD", hud, 6, -4, 0).transform;
		Transform bulletText = Node("BulletText", bullets, 0, 0.8f, 0).transform;
		Text("TotalBullets", bulletText, 0.5f, 0, "");
		Text("CurrBullets", bulletText, -0.5f, 0, "");
		Text("PurchasedBullet", bullets, 2, 0, "");
		Transform chambers = Node("Bullets", Node("GunCircle", bullets, 0, 0, 0).transform, 0, 0, 0).transform;
		// Six chamber markers on a circle of radius 0.5, one every 60 degrees. For example, i = 1
		// gives (0.433, 0.25), i = 3 gives (0, -0.5) and i = 6 gives (0, 0.5) at the top.
		for (int i = 1; i <= 6; i++)
			Node("Bullet_" + i, chambers, 0.5f * (float)Math.Sin(i * Math.PI / 3), 0.5f * (float)Math.Cos(i * Math.PI / 3), 0, typeof(MeshRenderer));
		Transform timerBox = Node("TimerBox", hud, 0, 4.3f, 0).transform;
		exSpriteFont timer = Text("Timer", timerBox, 0, 0, "");
		timer.gameObject.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/Tick");
		Node("Label", timerBox, 0, 0, 0.01f, typeof(MeshRenderer));
		// The resume countdown text starts at "3" with its renderer off. MainClass receives it as
		// resumeTimer.
		exSpriteFont resume = Text("ResumeTimer", hud, 0, 0, "3");
		resume.GetComponent<Renderer>().enabled = false;
		Transform scoreBar = Node("ScoreBar", hud, -3, 4.3f, 0).transform;
		GameObject progress = Node("ProgressBar", scoreBar, 0, 0, 0, typeof(MeshRenderer));
		// The frame sits at z 0.01, just behind the progress bar as seen from the UI camera.
		Node("Frame", scoreBar, 0, 0, 0.01f, typeof(exSpriteBorder), typeof(GlowEx2dObj));
		Transform scoreTexts = Node("ScoreTexts", scoreBar, 0, -0.4f, 0).transform;
		Transform stars = Node("Stars", scoreBar, 0, 0.4f, 0).transform;
		// Three score texts and three stars at x -1, 0 and 1 under the score bar. Every star
		// starts inactive.
		for (int i = 1; i <= 3; i++)
		{
			Text("Score" + i, scoreTexts, i - 2, 0, "");
			Node("GStar" + i, stars, i - 2, 0, 0, typeof(MeshRenderer)).SetActive(false);
		}

		// Touch pads: Joystick sizes them by name (left two thirds aim, right third fires).
		GameObject leftPad = Pad("LeftTouchPad");
		GameObject rightPad = Pad("RightTouchPad");

		// Levels: LevelArray[zone * 6 + level - 1] for 6 zones, a few targets each.
		Transform levels = Node("Levels", null, 0, 0, 0).transform;
		// 36 slots make 6 zones of 6 levels. Slot i is named Zone(i / 6 + 1)Level(i % 6 + 1); for
		// example, i = 13 gives Zone3Level2.
		GameObject[] levelArray = new GameObject[36];
		for (int i = 0; i < levelArray.Length; i++)
		{
			GameObject level = Node("Zone" + (i / 6 + 1) + "Level" + (i % 6 + 1), levels, 0, 0, 10, typeof(LevelInfo));
			var targets = new List<GameObject>();
			int maxScore = 0;
			// The first level fills all five TargetSpots. Every other level uses four, leaving the
			// top-centre spot (0, 3.8) empty.
			int count = i == 0 ? 5 : 4;
			for (int j = 0; j < count; j++)
				maxScore += Target(TargetKinds[i == 0 ? j : (i * 4 + j) % TargetKinds.Length], level.transform, TargetSpots[j], targets);
			level.GetComponent<LevelInfo>().TargetObjects = targets.ToArray();
			// The maximum is the sum of Target's return values. For level 0 that is 75 + 75 + 50 +
			// 50 + 50 = 300.
			level.GetComponent<LevelInfo>().MaxLevelScore = maxScore;
			// Every level starts inactive; only LevelManager.LevelArray holds them afterwards.
			level.SetActive(false);
			levelArray[i] = level;
		}

		// Scenery.
		GameObject sky = Node("SkyPlane", null, 0, 40, 160, typeof(MeshRenderer));
		GameObject groundPlane = Node("GroundPlane", null, 0, 0, 0);
		// Box gives the collider a 400 x 1 x 0.1 size, and this call widens its depth to 400. The
		// result is a 400 by 400 slab whose top face lies at y 0, since its centre is at -0.5 and
		// its height is 1.
		Box("Ground", groundPlane.transform, 0, -0.5f, 0, 400, 1).GetComponent<BoxCollider>().size = new Vector3(400, 1, 400);
		// Stays null in the day variant and is passed on to MainClass.ParticalObj as it is.
		Transform particles = null;
		if (night)
		{
			particles = Node("ParticalObj", null, 0, 10, 40).transform;
			Node("StarParticle", particles, 0, 0, 0);
			Node("SnowParticle", particles, 0, 0, 0).SetActive(false);
		}
		Rotation sign = Node("SwingSign", null, 9, 5, 25, typeof(MeshRenderer), typeof(Rotation)).GetComponent<Rotation>();
		sign.Dir = Rotation.Direction.Z;
		sign.target = 10;
		sign.speed = 10;
		sign.easetype = iTween.EaseType.linear;
		Rotation360 wheel = Node("Wheel", null, -9, 4, 25, typeof(MeshRenderer), typeof(Rotation360)).GetComponent<Rotation360>();
		wheel.Dir = Rotation360.Direction.Z;
		wheel.MultiPlyer = 1;
		wheel.speed = 90;
		wheel.easetype = iTween.EaseType.linear;
		Movement cloud = Node("Cloud", null, 0, 25, 120, typeof(MeshRenderer), typeof(Movement)).GetComponent<Movement>();
		cloud.Dir = Movement.Direction.X;
		cloud.target = 20;
		cloud.speed = 1;
		cloud.easetype = iTween.EaseType.linear;
		TrolleyMovement trolley = Node("Trolley", null, -8, 0.5f, 30, typeof(MeshRenderer), typeof(TrolleyMovement)).GetComponent<TrolleyMovement>();
		// Both wheels are children of the trolley, 0.5 either side of it and 0.3 below it.
		trolley.Wheels = new[] { Node("WheelL", trolley.transform, -0.5f, -0.3f, 0), Node("WheelR", trolley.transform, 0.5f, -0.3f, 0) };
		trolley.Dir = TrolleyMovement.Direction.X;
		trolley.target = 8;
		// currPos matches the trolley's starting x of -8, and target 8 mirrors it across x 0.
		trolley.currPos = -8;
		trolley.speed = 2;
		trolley.wSpeed = 5;
		trolley.wAngle = new Vector3(0, 0, 1);
		trolley.easetype = iTween.EaseType.linear;
		BoardRotation board = Node("SignBoard", null, 12, 3, 30, typeof(MeshRenderer), typeof(BoardRotation)).GetComponent<BoardRotation>();
		board.Dir = BoardRotation.Direction.Y;
		board.targetAngle = 60;
		board.speed = 30;
		board.easetype = iTween.EaseType.linear;
		// The bird object goes through EngineHost.MakePrefab before the windmill receives it as
		// birdPrefab.
		GameObject bird = EngineHost.MakePrefab(new GameObject("Bird", typeof(MeshRenderer)));
		Node("Windmill", null, -25, 8, 60, typeof(MeshRenderer), typeof(WindMillRotation)).GetComponent<WindMillRotation>().birdPrefab = bird;
		Node("Lamp", null, 7, 4, 20, typeof(MeshRenderer), typeof(GlowObj)).GetComponent<GlowObj>().speed = 1;
		Node("TinCan", null, 5, 1, 14, typeof(MeshRenderer), typeof(TinBlastAnimation));

		// Sound: track 0 is the music, the others the effects (PlaySound indexes up to 18).
		SoundManager sound = Node("SoundManager", null, 0, 0, 0, typeof(SoundManager)).GetComponent<SoundManager>();
		// Nineteen clips are loaded from "Sounds/0" up to "Sounds/18", covering indexes 0 to 18.
		sound.tempAudioClips = new AudioClip[19];
		for (int i = 0; i < sound.tempAudioClips.Length; i++)
			sound.tempAudioClips[i] = Resources.Load<AudioClip>("Sounds/" + i);
		// Four AudioSources are added to the SoundManager's own object.
		sound.tempAudioSource = new AudioSource[4];
		for (int i = 0; i < sound.tempAudioSource.Length; i++)
			sound.tempAudioSource[i] = sound.gameObject.AddComponent<AudioSource>();
		Node("StoreScript", null, 0, 0, 0, typeof(StoreScript));

		// Prefabs (particles, marks, texts) and the screens of InGameUIHandler.
		GameObject hitParticle = Prefab("HitParticle");
		GameObject text = EngineHost.MakePrefab(new GameObject("PopText", typeof(MeshRenderer), typeof(exSpriteFont)));

		// All five controllers live on this single root object. Every field assigned below points
		// to an object already built above.
		GameObject holder = new GameObject("ScriptHolder", typeof(MainClass), typeof(BulletFire), typeof(LevelManager), typeof(InGameUIHandler), typeof(MouseLook));
		MainClass main = holder.GetComponent<MainClass>();
		main.timerText = timer;
		main.resumeTimer = resume.gameObject;
		main.SkyPlane = sky;
		main.GroundPlane = groundPlane;
		main.ParticalObj = particles;

		BulletFire fire = holder.GetComponent<BulletFire>();
		fire.cameraObj = world.gameObject;
		// BulletFire gets both cameras: cameraObj is the world camera and camObj is the UI camera.
		fire.camObj = ui.gameObject;
		fire.Crosshair = crossHair;
		fire.AimAccuracy = Resources.Load<Texture2D>("Gun/AimAccuracy");
		fire.GunAnimation = anim;
		fire.ReloadButton = reload;
		// Three separate prefabs for the snowman hit, in this fixed order.
		fire.SnowManParticles = new[] { Prefab("BallParticle"), Prefab("StarBlast"), Prefab("SnowParticle") };
		fire.bulletMarkPref = EngineHost.MakePrefab(new GameObject("BulletMark", typeof(MeshRenderer)));
		fire.RightTouchPad = rightPad;
		fire.FirePoints = firePoint;
		fire.FirePrefab = Prefab("MuzzleFlash");
		fire.GHitParticle = Prefab("DustParticle");
		fire.WPoleHitParticle = hitParticle;
		fire.SBoxHitParticle = Prefab("SplinterParticle");
		fire.BoxHitParticle = hitParticle;
		fire.BarrelParticle = Prefab("BarrelParticle");
		// Six gun materials are loaded from "Gun/GunMaterial0" to "Gun/GunMaterial5".
		fire.GunMaterialArr = new Material[6];
		for (int i = 0; i < 6; i++)
			fire.GunMaterialArr[i] = Resources.Load<Material>("Gun/GunMaterial" + i);
		fire.gunObj = gun;
		fire.HUDBulletObj = bullets.gameObject;

		LevelManager levelManager = holder.GetComponent<LevelManager>();
		levelManager.LevelArray = levelArray;
		levelManager.ProgressBar = progress;

		MouseLook look = holder.GetComponent<MouseLook>();
		look.LeftTouchPad = leftPad;
		look.TargetObject = world.gameObject;
		// MouseLook turns the camera through TargetObject, and temp is the gun object.
		look.temp = gun;
		look.sensitivityX = 0.5f;
		look.sensitivityY = 0.5f;

		InGameUIHandler handler = holder.GetComponent<InGameUIHandler>();
		handler.RightTouchPad = rightPad;
		// The screen-flow list starts empty.
		handler.UIScreenFlow = new List<int>();
		handler.textPrefab = text;
		// Each screen's position here is its index: GameOver1 0, GameOver2 1, Pause 2, Store 3,
		// Winning 4, level selection 5, gun selection 6, game-over pop-up 7, zone selection 8,
		// tutorial 9, completed pop-up 10.
		handler.UIScreenArr = new[]
		{
			GameOverScreen("GameOver1Screen", ui, "Continue", "BuyOneBullet", "BuyBullets24", "Buy24Bullets", "PlayAgain", "SelectLevel", "Shop", "Store"),
			GameOverScreen("GameOver2Screen", ui, "Continue", "PlayAgain", "SelectLevel", "Shop", "Store"),
			PauseScreen(ui),
			EngineHost.MakePrefab(UIScreen("StoreScreen", "StoreUIClickEvent", ui, true, "Store1", "Store2", "Store3", "Store4", "Store5", "RemoveAds", "Restore", "Shop", "Back")),
			WinningScreen(ui),
			LevelScreen(ui),
			GunScreen(ui),
			EngineHost.MakePrefab(UIScreen("GameOverPopUp", "GameOverPopUpEvent", ui, false, "Shop", "Cancel")),
			ZoneScreen(ui),
			TutorialScreen(ui),
			CompletedPopUp(hitParticle),
		};
	}

	/// <summary>
	/// Components are added by the GameObject constructor. SetParent with false keeps the local
	/// values, and a null parent leaves the object at the root, so the given position is then its
	/// world position.
	/// </summary>
	static GameObject Node(string name, Transform parent, float x, float y, float z, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Width and height set the collider's local x and y, and its depth is always 0.1. The tag
	/// defaults to "Untagged".
	/// </summary>
	static GameObject Box(string name, Transform parent, float x, float y, float z, float width, float height, string tag = "Untagged")
	{
		GameObject go = Node(name, parent, x, y, z, typeof(MeshRenderer), typeof(BoxCollider));
		go.GetComponent<BoxCollider>().size = new Vector3(width, height, 0.1f);
		go.tag = tag;
		return go;
	}

	static GameObject Prefab(string name)
	{
		return EngineHost.MakePrefab(new GameObject(name));
	}

	/// <summary>
	/// A root object, not a child of any camera. The zero scale leaves the GUITexture's rectangle
	/// to its pixel inset alone. The texture is loaded from "TouchPad/" plus the pad's name.
	/// </summary>
	static GameObject Pad(string name)
	{
		GameObject pad = new GameObject(name, typeof(GUITexture));
		pad.tag = "joystick";
		pad.transform.localScale = Vector3.zero;
		pad.GetComponent<GUITexture>().texture = Resources.Load<Texture2D>("TouchPad/" + name);
		pad.AddComponent<Joystick>().touchPad = true;
		return pad;
	}

	/// <summary>
	/// A button as the handlers read it: NAME holding "Button" (the touched object: Button and
	/// collider) and "Text".
	/// </summary>
	static GameObject UIButton(string name, Transform parent, float x, float y, string eventName, string layer, Camera cam)
	{
		// The touch Box sits at z -0.1, in front of the label at z 0 as seen from the UI camera.
		// Its collider is 1.6 x 0.6, and the label shows the button's own name.
		GameObject holder = Node(name, parent, x, y, 0);
		Button button = Box("Button", holder.transform, 0, 0, -0.1f, 1.6f, 0.6f).AddComponent<Button>();
		button.EventName = eventName;
		button.Layer = layer;
		button.Cam = cam;
		Text("Text", holder.transform, 0, 0, name);
		return holder;
	}

	/// <summary>
	/// A screen root with its "Buttons" in a grid of four columns and, if asked, the coin count.
	/// </summary>
	static GameObject UIScreen(string name, string eventName, Camera cam, bool coins, params string[] buttons)
	{
		// Screens sit at (20, 20, -10), 20 units in front of the UI camera. The grid uses columns
		// at x -6, -2, 2 and 6, with rows stepping down 1.5 from y 2.5. For example, the ninth
		// button (i = 8) lands at (-6, -0.5).
		GameObject screen = Node(name, null, 20, 20, -10);
		Transform group = Node("Buttons", screen.transform, 0, 0, 0).transform;
		for (int i = 0; i < buttons.Length; i++)
			UIButton(buttons[i], group, -6 + 4 * (i % 4), 2.5f - 1.5f * (i / 4), eventName, "Base", cam);
		// With coins, SetCoinValue goes on the screen root. Its StoreButton is a plain renderer
		// node, not a UIButton.
		if (coins)
		{
			Transform bar = Node("CoinBar", screen.transform, 0, 4.2f, 0).transform;
			SetCoinValue value = screen.AddComponent<SetCoinValue>();
			value.TextObj = Text("Coins", bar, 0, 0, "");
			value.StoreButton = Node("StoreButton", bar, 1, 0, 0, typeof(MeshRenderer)).transform;
		}
		return screen;
	}

	/// <summary>
	/// Transform.Find returns null for a missing path. GameOverScreen relies on this to tell its
	/// two variants apart.
	/// </summary>
	static Transform Child(GameObject screen, string path)
	{
		return screen.transform.Find(path);
	}

	static GameObject GameOverScreen(string name, Camera cam, params string[] buttons)
	{
		GameObject screen = UIScreen(name, "GameOverClickEvent", cam, true, buttons);
		// Only GameOver1 has BuyOneBullet. The three texts that follow also need BuyBullets24 and
		// Buy24Bullets, which exist only on that same variant.
		if (Child(screen, "Buttons/BuyOneBullet") != null)
		{
			Text("Bullets", Child(screen, "Buttons/BuyOneBullet"), 0, -0.5f, "");
			Text("Bullets", Child(screen, "Buttons/BuyBullets24"), 0, -0.5f, "");
			Text("Bullet Text", Child(screen, "Buttons/Buy24Bullets"), 0, -0.5f, "");
		}
		// MakePrefab runs after the extra texts are added, so they are part of the screen it
		// receives.
		return EngineHost.MakePrefab(screen);
	}

	static GameObject PauseScreen(Camera cam)
	{
		GameObject screen = UIScreen("PauseScreen", "PauseScreenClickEvent", cam, false, "Resume", "Restart", "SelectLevel", "MainMenu", "BGSound", "SFXSound");
		foreach (string sound in new[] { "BGSound", "SFXSound" })
		{
			// SoundOn and SoundOff share the same spot on each sound button.
			Node("SoundOn", Child(screen, "Buttons/" + sound), 0.9f, 0, 0, typeof(MeshRenderer));
			Node("SoundOff", Child(screen, "Buttons/" + sound), 0.9f, 0, 0, typeof(MeshRenderer));
		}
		return EngineHost.MakePrefab(screen);
	}

	static GameObject WinningScreen(Camera cam)
	{
		GameObject screen = UIScreen("WinningScreen", "GameWinScreenEvent", cam, false, "PlayAgain", "SelectLevel", "NextLevel", "Share");
		// The group moves down 4.5, so the single row of four buttons ends up at screen y 2.5 -
		// 4.5 = -2.
		Child(screen, "Buttons").localPosition = new Vector3(0, -4.5f, 0);
		GameWinAnim anim = screen.AddComponent<GameWinAnim>();
		screen.AddComponent<AudioSource>();
		anim.clips = new AudioClip[4];
		for (int i = 0; i < 4; i++)
			anim.clips[i] = Resources.Load<AudioClip>("Sounds/Win" + i);
		Transform texts = Node("ScoreTexts", screen.transform, 0, 1, 0).transform;
		foreach (string label in new[] { "LevelScore", "TimeBonus", "TotalScore" })
			Text(label, texts, 0, -texts.childCount, "0");
		Transform box = Node("TextBox", screen.transform, 5, 1, 0).transform;
		Text("Coins", box, 0, 0, "0");
		Text("Bullets", box, 0, -1, "0");
		Transform stars = Node("Stars", screen.transform, 0, 3, 0).transform;
		for (int i = 1; i <= 3; i++)
			Node("GStar" + i, stars, 2 * i - 4, 0, 0, typeof(MeshRenderer)).GetComponent<Renderer>().enabled = false;
		return EngineHost.MakePrefab(screen);
	}

	static GameObject LevelScreen(Camera cam)
	{
		// Nine buttons fill the grid in three rows: Level1 to Level4; Level5, Level6, Shop and
		// Store; and Back alone at (-6, -0.5).
		GameObject screen = UIScreen("LevelSelectionScreen", "LevelSelectionClickEvent", cam, true, "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Shop", "Store", "Back");
		Text("Text", Node("Title", screen.transform, 0, 3.5f, 0).transform, 0, 0, "");
		for (int i = 1; i <= 6; i++)
		{
			Transform level = Child(screen, "Buttons/Level" + i);
			Transform stars = Node("Stars", level, 0, 0.5f, 0).transform;
			for (int j = 1; j <= 3; j++)
				Node("GStar" + j, stars, 0.4f * j - 0.8f, 0, 0, typeof(MeshRenderer)).GetComponent<Renderer>().enabled = false;
			// Levels 2 to 6 start with an active lock; level 1 has none showing.
			Node("Lock", level, 0.9f, 0, 0, typeof(MeshRenderer)).SetActive(i > 1);
			Text("ScoreText", level, 0, -0.5f, "0").gameObject.SetActive(false);
		}
		return EngineHost.MakePrefab(screen);
	}

	static GameObject GunScreen(Camera cam)
	{
		GameObject screen = UIScreen("GunSelectionScreen", "GunShopEvent", cam, true, "Gun1", "Gun2", "Gun3", "Gun4", "Store", "Back");
		for (int i = 1; i <= 4; i++)
			Node("Coin", Child(screen, "Buttons/Gun" + i), 0.9f, 0, 0, typeof(MeshRenderer));
		return EngineHost.MakePrefab(screen);
	}

	static GameObject ZoneScreen(Camera cam)
	{
		// No grid buttons are passed in, so the Buttons group starts empty and the zone buttons
		// are placed by hand.
		GameObject screen = UIScreen("ZoneSelectionScreen", "zoneSelectionClickEvent", cam, true);
		Transform zones = Child(screen, "Buttons");
		zones.localPosition = new Vector3(-0.4f, 0, 0);
		// Zones 1 to 4 go at x -5.4, -1.8, 1.8 and 5.4, and zones 5 and 6 at 18.4 and 24.4. After
		// the group moves to x -19, zone 5 is at -0.6 and zone 6 at 5.4 on screen.
		for (int i = 1; i <= 6; i++)
		{
			// Zones 5 and 6 sit one page to the right: ZoneNext moves the group to x -19.
			GameObject zone = UIButton("Zone" + i, zones, i <= 4 ? 3.6f * i - 9f : 12.4f + 6 * (i - 4), 0, "zoneSelectionClickEvent", "Base", cam);
			Transform tag = Node("Tag", zone.transform, 0, -0.8f, 0).transform;
			Text("ScoreText", tag, 0, 0, "0");
			Text("TotalStars", tag, 0, -0.4f, "0/18");
			// Only zone 1 shows its score tag. Zones 2 to 6 get a LockTag holding a LockChain
			// instead.
			tag.gameObject.SetActive(i == 1);
			if (i > 1)
				Node("LockChain", Node("LockTag", zone.transform, 0, -0.8f, 0).transform, 0, 0, 0, typeof(MeshRenderer));
		}
		// These buttons are kept outside the Buttons group so they stay put when the group is
		// shifted to the second page.
		Transform statics = Node("StaticButtons", screen.transform, 0, 0, 0).transform;
		Text("Text", Node("TotalStars", statics, 6, 4.2f, 0).transform, 0, 0, "0");
		UIButton("ZoneNext", statics, 7, -3.5f, "zoneSelectionClickEvent", "Base", cam);
		UIButton("Back", statics, -7, -3.5f, "zoneSelectionClickEvent", "Base", cam);
		UIButton("Shop", statics, -2, -3.5f, "zoneSelectionClickEvent", "Base", cam);
		UIButton("Store", statics, 2, -3.5f, "zoneSelectionClickEvent", "Base", cam);
		Node("SnowTextures", screen.transform, 0, 0, 0.5f, typeof(MeshRenderer)).SetActive(false);
		Text("Title", screen.transform, 0, 3.5f, "ZONES");
		return EngineHost.MakePrefab(screen);
	}

	static GameObject TutorialScreen(Camera cam)
	{
		// No grid buttons are passed in. LeftButton starts inactive because page 0 is the one
		// shown first.
		GameObject screen = UIScreen("InGameTutorialScreen", "TutorialClickEvent", cam, false);
		UIButton("LeftButton", Child(screen, "Buttons"), -7, -3.5f, "TutorialClickEvent", "Base", cam).SetActive(false);
		UIButton("RightButton", Child(screen, "Buttons"), 7, -3.5f, "TutorialClickEvent", "Base", cam);
		// Five pages with only page 0 active. Play is a child of the last page, so it is active
		// only while that page is.
		for (int i = 0; i <= 4; i++)
		{
			GameObject page = Text("TutorialScreen" + i, screen.transform, 0, 1, "Tutorial page " + (i + 1)).gameObject;
			page.SetActive(i == 0);
			if (i == 4)
				UIButton("Play", page.transform, 0, -3.5f, "TutorialClickEvent", "Base", cam);
		}
		return EngineHost.MakePrefab(screen);
	}

	static GameObject CompletedPopUp(GameObject particle)
	{
		// The pop-up sits 10 units above the other screens' y of 20. Its title and message start
		// 10 units to the left and right of it.
		GameObject popUp = Node("GameCompletedPopUp", null, 20, 30, -12, typeof(CongratualClass));
		CongratualClass congrats = popUp.GetComponent<CongratualClass>();
		congrats.titleObj = Text("Title", popUp.transform, -10, 2, "Congratulations!").gameObject;
		congrats.msgObj = Text("Message", popUp.transform, 10, 0, "You have completed every zone.").gameObject;
		congrats.particleInitPoints = new[] { Node("Left", popUp.transform, -5, 0, 0), Node("Right", popUp.transform, 5, 0, 0) };
		congrats.ParticlePrefab = particle;
		return EngineHost.MakePrefab(popUp);
	}

	/// <summary>
	/// One target of a kind, at a spot of its level; it is listed in the level's targets and its
	/// best score is returned. Parts that take a hit carry the names and tags the scoring reads.
	/// </summary>
	static int Target(string kind, Transform level, Vector2 spot, List<GameObject> targets)
	{
		GameObject root;
		// Props handled by the default branch keep this 50.
		int score = 50;
		switch (kind)
		{
			case "WBoard":
				root = Node("WoodenBoard", level, spot.x, spot.y, 0, typeof(MeshRenderer), typeof(Rigidbody));
				root.tag = "WBoard";
				Transform face = Node("Board", root.transform, 0, 0, 0).transform;
				face.tag = "WBoard";
				Box("1", face, 0, 0, -0.2f, 0.5f, 0.5f, "WBoard");
				Box("2", face, 0, 0, 0, 1.2f, 1.2f, "WBoard");
				score = 75;
				break;
			case "WCircle":
				root = Node("WoddenCircle", level, spot.x, spot.y, 0, typeof(MeshRenderer), typeof(Rigidbody));
				root.tag = "WCircle";
				Node("center", root.transform, 0, 0, 0);
				Box("1", root.transform, 0, 0, -0.2f, 0.5f, 0.5f, "WCircle");
				Box("2", root.transform, 0, 0, 0, 1.1f, 1.1f, "WCircle");
				score = 75;
				break;
			case "RotateCircle":
				Rotation360 spin = Node("RotateWoddenCircle", level, spot.x, spot.y, 0, typeof(Rotation360)).GetComponent<Rotation360>();
				spin.Dir = Rotation360.Direction.Z;
				spin.MultiPlyer = 1;
				spin.speed = 45;
				spin.easetype = iTween.EaseType.linear;
				// The scored box is a child of the spinning node, so it turns with it. The box,
				// not the spinner, is the root listed in targets.
				root = Box("RotateCircle", spin.transform, 0, 0, 0, 1f, 1f, "WCircle");
				root.AddComponent<Rigidbody>();
				Node("center", root.transform, 0, 0, 0);
				score = 75;
				break;
			case "WMan":
			case "WHorse":
			case "SnowMan":
				// Two parts, each with the "center" its rings are measured from; the figure falls
				// when both are hit.
				string[] parts = kind == "SnowMan" ? new[] { "HeadTarget", "BodyTarget" } : new[] { "Head", "Body" };
				// The root is lowered 0.4, so the head part at local y 0.8 ends up at spot.y + 0.4
				// and the body at spot.y - 0.4.
				root = Node(kind == "WMan" ? "Wooden_Man" : kind == "WHorse" ? "Wooden_Horse" : "Snowman", level, spot.x, spot.y - 0.4f, 0, typeof(MeshRenderer), typeof(Rigidbody));
				root.tag = kind;
				Node("center", Box(parts[0], root.transform, 0, 0.8f, 0, 0.5f, 0.5f, kind).transform, 0, 0, 0);
				Node("center", Box(parts[1], root.transform, 0, 0, 0, 0.8f, 0.8f, kind).transform, 0, 0, 0);
				if (kind == "SnowMan")
				{
					Node("ShowmanHead", root.transform, 0, 0.8f, 0.1f, typeof(MeshRenderer));
					Node("RHand", root.transform, 0.6f, 0.1f, 0, typeof(Rigidbody));
					Node("LHand", root.transform, -0.6f, 0.1f, 0, typeof(Rigidbody));
				}
				score = 150;
				break;
			default:
				// Props scored by name; "Larten" breaks its "Glass".
				root = Box(kind, level, spot.x, spot.y, 0, 0.6f, 0.8f);
				root.AddComponent<Rigidbody>();
				if (kind == "Larten")
					Node("Glass", root.transform, 0, 0, 0, typeof(MeshRenderer));
				break;
		}
		// Each call adds exactly one root to the list, whatever branch built it.
		targets.Add(root);
		return score;
	}
}
