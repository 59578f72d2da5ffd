using System;
using UnityEngine;

/// <summary>
/// The "MainMenu" scene: the UICamera holding MainMenu (and StoreScript), the nine menu screens as
/// prefabs (MenuScreenArr: main menu, options, high scores, store, zones, levels, gun shop,
/// tutorial, credits) with the buttons, texts, stars, locks and coin labels the handlers look up.
/// Each screen is built around the camera's view (19.2 x 10.8 units), buttons never overlap.
/// </summary>
public static partial class Scenes
{
	// The camera the buttons of the scene being built are seen through.
	static Camera uiCamera;

	static void MainMenu()
	{
		GameObject cam = new GameObject("UICamera");
		cam.tag = "GUICamera";
		cam.transform.position = new Vector3(20, 22.5f, 0);
		uiCamera = cam.AddComponent<Camera>();
		uiCamera.orthographic = true;
		uiCamera.orthographicSize = 5.4f;
		cam.AddComponent<IxlaVelInput>();
		cam.AddComponent<StoreScript>();
		global::MainMenu menu = cam.AddComponent<global::MainMenu>();
		menu.MenuScreenArr = new[] { MainMenuScreen(), OptionsScreen(), HighScoreScreen(), StoreScreen(),
			ZoneSelectionScreen(), LevelSelectionScreen(), GunSelectionScreen(), TutorialScreen(), CreditsScreen() };
		ProfilePanel(menu.MenuScreenArr[1]);
		foreach (GameObject screen in menu.MenuScreenArr)
			EngineHost.MakePrefab(screen);
		menu.currObj = UnityEngine.Object.Instantiate(menu.MenuScreenArr[0]);
		menu.currObj.name = "MainMenuScreen";
		Sound();
	}

	// Background tracks (indexes of SoundType; 0 is the menu's) and the sound effects' source.
	static void Sound()
	{
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.tempAudioClips = Array.ConvertAll(Enum.GetNames(typeof(SoundType)), name => AudioClip.Create(name, 44100, 1, 44100, false));
		sound.tempAudioSource = new AudioSource[3];
		for (int i = 0; i < sound.tempAudioSource.Length; i++)
			sound.tempAudioSource[i] = sound.gameObject.AddComponent<AudioSource>();
		new GameObject("SFXController").AddComponent<SFXController>();
	}

	static GameObject MainMenuScreen()
	{
		Transform page = Page("MainMenuScreen");
		string[] names = { "PlayGame", "HighScore", "Options", "Shop", "Share" };
		for (int i = 0; i < names.Length; i++)
			Btn(names[i], page, 0, 2 - i, "mainMenuClickEvent");
		Coins(page, "mainMenuClickEvent");
		return page.gameObject;
	}

	static GameObject OptionsScreen()
	{
		const string click = "OptionsClickEvent";
		Transform page = Page("OptionsScreen");
		Transform buttons = Obj("Buttons", page, 0, 0).transform;
		foreach (string name in new[] { "BGSound", "SFXSound" })
		{
			Transform toggle = Btn(name, buttons, name == "BGSound" ? -4 : 0, 2, click);
			Sprite("SoundOn", toggle, 1, 0);
			Sprite("SoundOff", toggle, 1, 0);
		}
		Btn("AlertsOn", buttons, 4, 2, click);
		Btn("Credits", buttons, -2, 0, click);
		Btn("Tutorial", buttons, 2, 0, click);
		Btn("Back", buttons, -8, 4.5f, click);
		// Aim sensitivity: the pointer's x (-1.6 to 2.4) over the track "slider", in a direct child of the screen.
		Transform bar = Obj("Sensitivity", page, 0, -3).transform;
		Obj("slider", bar, 0.4f, 0).AddComponent<BoxCollider>().size = new Vector3(4.4f, 0.6f, 0.2f);
		bar.gameObject.AddComponent<Slider>().Pointer = Sprite("Pointer", bar, 0, 0);
		return page.gameObject;
	}

	static GameObject HighScoreScreen()
	{
		const string click = "highScoreClickEvent";
		Transform page = Page("HighScoreScreen");
		Transform board = Obj("ScoreBoardText", page, 0, 0).transform;
		Text("SNumber", board, -2, 0, "");
		Text("Score", board, 0, 0, "");
		Text("TotalScore", board, 2, -3, "0");
		Text("Text", Obj("Title", board, 0, 3.5f).transform, 0, 0, "");
		Transform buttons = Obj("Buttons", page, 0, 0).transform;
		Btn("LeftButton", buttons, -8, 0, click).gameObject.SetActive(false);
		Btn("RightButton", buttons, 8, 0, click);
		Btn("Share", buttons, -2.5f, -4.5f, click);
		Btn("GameCenter", buttons, 0, -4.5f, click);
		Btn("Achievements", buttons, 2.5f, -4.5f, click);
		Btn("Back", buttons, -8, 4.5f, click);
		return page.gameObject;
	}

	static GameObject StoreScreen()
	{
		const string click = "StoreUIClickEvent";
		Transform page = Page("StoreScreen");
		Transform buttons = Obj("Buttons", page, 0, 0).transform;
		for (int i = 1; i <= 5; i++)
			Btn("Store" + i, buttons, 3 * i - 9, 1, click);
		Btn("RemoveAds", buttons, -2, -2, click);
		Btn("Restore", buttons, 2, -2, click);
		Btn("Shop", buttons, 6, -4.5f, click);
		Btn("Back", buttons, -8, 4.5f, click);
		Coins(page, null);
		return page.gameObject;
	}

	// Zones 1-4 on the first page (Buttons at x -0.4), zones 5-6 on the second (Buttons at x -19).
	static GameObject ZoneSelectionScreen()
	{
		const string click = "zoneSelectionClickEvent";
		Transform page = Page("ZoneSelectionScreen");
		Text("Text", Obj("Title", page, 0, 3.5f).transform, 0, 0, "SELECT ZONE");
		Obj("SnowTextures", page, 0, 0).SetActive(false);
		Transform buttons = Obj("Buttons", page, -0.4f, 0).transform;
		for (int i = 1; i <= 6; i++)
		{
			Transform zone = Btn("Zone" + i, buttons, i <= 4 ? 4 * i - 10 : 6 * i - 14, 0, click);
			GameObject tag = Obj("Tag", zone, 0, -1.2f);
			Text("ScoreText", tag.transform, -0.5f, 0, "0");
			Text("TotalStars", tag.transform, 0.5f, 0, "0/18");
			tag.SetActive(i == 1);
			Sprite("LockTag", zone, 0, -1.2f).SetActive(i > 1);
		}
		Transform fixedButtons = Obj("StaticButtons", page, 0, 0).transform;
		Text("Text", Obj("TotalStars", fixedButtons, -5, -4.5f).transform, 0, 0, "0");
		Btn("ZoneNext", fixedButtons, 8, -4.5f, click);
		Btn("Shop", fixedButtons, 0, -4.5f, click);
		Btn("Back", fixedButtons, -8, 4.5f, click);
		Coins(page, click);
		return page.gameObject;
	}

	static GameObject LevelSelectionScreen()
	{
		const string click = "LevelSelectionClickEvent";
		Transform page = Page("LevelSelectionScreen");
		Text("Text", Obj("Title", page, 0, 3.5f).transform, 0, 0, "");
		Transform buttons = Obj("Buttons", page, 0, 0).transform;
		for (int i = 1; i <= 6; i++)
		{
			Transform level = Btn("Level" + i, buttons, 5 * ((i - 1) % 3) - 5, i <= 3 ? 1.5f : -1.5f, click);
			Transform stars = Obj("Stars", level, 0, -0.7f).transform;
			for (int s = 1; s <= 3; s++)
				Sprite("GStar" + s, stars, 0.5f * s - 1, 0).GetComponent<Renderer>().enabled = false;
			Text("ScoreText", level, 0, 0.7f, "0").gameObject.SetActive(false);
			if (i > 1)
				Sprite("Lock", level, 0, 0);
		}
		Btn("Shop", buttons, 0, -4.5f, click);
		Btn("Back", buttons, -8, 4.5f, click);
		Coins(page, click);
		return page.gameObject;
	}

	static GameObject GunSelectionScreen()
	{
		const string click = "GunShopEvent";
		Transform page = Page("GunSelectionScreen");
		Transform buttons = Obj("Buttons", page, 0, 0).transform;
		for (int i = 1; i <= 4; i++)
		{
			Transform gun = Btn("Gun" + i, buttons, 4 * i - 10, 0, click);
			gun.FindChild("Text").GetComponent<exSpriteFont>().text = InGameUIHandler.GunPrice[i - 1].ToString();
			Sprite("Coin", gun, -0.6f, 0);
		}
		Btn("Back", buttons, -8, 4.5f, click);
		Coins(page, click);
		return page.gameObject;
	}

	// Pages TutorialScreen0-3 beside the Buttons holder; page 1 has a Next button.
	static GameObject TutorialScreen()
	{
		const string click = "OptionsClickEvent";
		Transform page = Page("TutorialScreen");
		for (int i = 0; i < 4; i++)
			Obj("TutorialScreen" + i, page, 0, 0).SetActive(i == 0);
		Btn("Next", page.FindChild("TutorialScreen1"), 0, -3, click);
		Transform buttons = Obj("Buttons", page, 0, 0).transform;
		Btn("LeftButton", buttons, -8, 0, click).gameObject.SetActive(false);
		Btn("RightButton", buttons, 8, 0, click);
		Btn("Ok", buttons, 0, -4.5f, click);
		return page.gameObject;
	}

	static GameObject CreditsScreen()
	{
		Transform page = Page("CreditsScreen");
		Btn("CreditBack", page, -8, 4.5f, "OptionsClickEvent");
		return page.gameObject;
	}

	// A screen root, centred in front of the UI camera.
	static Transform Page(string name)
	{
		GameObject page = new GameObject(name);
		page.transform.position = new Vector3(20, 22.5f, 22);
		return page.transform;
	}

	static GameObject Obj(string name, Transform parent, float x, float y)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, y, 0);
		return obj;
	}

	static GameObject Sprite(string name, Transform parent, float x, float y)
	{
		GameObject sprite = Obj(name, parent, x, y);
		sprite.AddComponent<MeshRenderer>();
		return sprite;
	}

	internal static exSpriteFont Text(string name, Transform parent, float x, float y, string text)
	{
		exSpriteFont font = Sprite(name, parent, x, y).AddComponent<exSpriteFont>();
		font.text = text;
		return font;
	}

	// A button as the handlers know it: the object of that name, its child "Button" taking the
	// touch (collider and Button posting eventName), its child "Text" the label.
	static Transform Btn(string name, Transform parent, float x, float y, string eventName)
	{
		Transform button = Obj(name, parent, x, y).transform;
		GameObject touch = Sprite("Button", button, 0, 0);
		touch.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.8f, 0.2f);
		Button input = touch.AddComponent<Button>();
		input.EventName = eventName;
		input.Cam = uiCamera;
		Text("Text", button, 0, 0, name);
		return button;
	}

	// The coin count (SetCoinValue on the screen) with the store button beside it, or an icon
	// where the screen has no store button.
	static void Coins(Transform page, string eventName)
	{
		Transform bar = Obj("CoinBar", page, 5, 4.5f).transform;
		SetCoinValue coins = page.gameObject.AddComponent<SetCoinValue>();
		coins.TextObj = Text("Coins", bar, 0, 0, "0");
		coins.StoreButton = eventName != null ? Btn("Store", bar, 1.5f, 0, eventName) : Obj("CoinIcon", bar, 1.5f, 0).transform;
	}
}
