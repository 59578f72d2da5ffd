/*
 * Builds the objects of the profile scenes, the main menu's profile panel, the video scene and the
 * message box's resources, and adds a component that turns taps on named labels into calls to the
 * game's framework. ProfileUI first registers the message box resources and prepares the next
 * Facebook login. It then hangs the web service, input, CreateProfile, ProfileSettings and
 * FrameworkCalls on one camera, and wires the labels made by Place and Label into their fields.
 * Each frame, FrameworkCalls lists a new message box's buttons once and logs a circular menu angle
 * once it has settled; on a mouse release it dispatches on the name of the collider under the
 * pointer. Its static score table outlives scene loads until ResetScores clears it.
 */
using System;
using System.IO;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Leaderboard;
using Prime31;
using UnityEngine;

/// <summary>
/// The profile scenes "ProfileUI" / "ProfileUILandscape" (one layout: login and sign-up panels for
/// ProfileSettings and CreateProfile), the profile panel of "MainMenu" (ProfileMainMenu), the
/// "VideoPlay" scene and the message box's prefabs. The web service points at Program.Server.
/// The framework's methods that no scene of the game calls get buttons of their own in the
/// profile scenes (FrameworkCalls). The profile camera looks toward -z, as MessageBox expects of the
/// "GUICamera"; rows are placed in screen units (x right, y up) through Place.
/// </summary>
public static partial class Scenes
{
	static void ProfileUI()
	{
		// Runs first, so that MessageBox can load its model, fonts and button prefab once the
		// scene's objects ask for them.
		MessageBoxPrefabs();
		// The person signed in to the phone's Facebook app; the picture is a file (its CDN).
		string picture = Path.Combine(Application.persistentDataPath, "FacebookPicture.png");
		// The picture is written to disk before SetNextLogin, so the file URI handed on names a
		// file that already exists.
		File.WriteAllBytes(picture, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
		FacebookAndroid.SetNextLogin("Alex", "Archer", "alex.archer@example.com", new Uri(picture).AbsoluteUri);

		Camera cam = ProfileCamera("ProfileCam", Vector3.zero);
		cam.tag = "GUICamera";
		WebService(cam.gameObject);
		cam.gameObject.AddComponent<IxlaVelInput>();
		cam.gameObject.AddComponent<GS>();
		CreateProfile form = cam.gameObject.AddComponent<CreateProfile>();
		ProfileSettings settings = cam.gameObject.AddComponent<ProfileSettings>();
		// Both components share one camera, which also carries the web service, so their rays and
		// requests go through the same object.
		form.ProfileCam = settings.ProfileCam = cam;
		form.FontMat = new[] { Resources.Load<Material>("Fonts/Hint"), Resources.Load<Material>("Fonts/Entry") };
		settings.IsCloseButton = true;

		// A root at z -10 sits 10 units in front of the camera at the origin looking toward -z;
		// Login and SignUp inherit that placement and are switched through LoginParent and
		// SignUpParent.
		Transform layout = Place("ScreenLayout", null, 0, 0, -10);
		settings.ScreenLayout = layout.gameObject;
		Transform login = Place("Login", layout, 0, 0, 0);
		settings.LoginParent = login.gameObject;
		form.EMailIDLI = Label("BGEMailLI", login, 0, 2, "VALID EMAIL ID");
		form.PasswordLI = Label("BGPasswordLI", login, 0, 1, "********");
		Label("06_Log In", login, -3, 0, "LOG IN");
		Label("05_ForgetPassword", login, 3, 0, "FORGOT PASSWORD");
		Label("10_FacebookLogin", login, 0, -1, "FACEBOOK");
		Label("02_Note", login, -3, -2, "SIGN UP");
		Label("11_RegisterLetter", login, 3, -2, "LATER");
		settings.CloseLogin = Label("10_CloseButton", login, 8, 4.5f, "X").gameObject;
		Label("14_GarviZoLogo", login, -8, 4.5f, "STUDIO");

		Transform signUp = Place("SignUp", layout, 0, 0, 0);
		settings.SignUpParent = signUp.gameObject;
		form.FirstNameSU = Label("BGFName", signUp, -3, 3, "FIRST NAME");
		form.LastNameSU = Label("BGLName", signUp, 3, 3, "LAST NAME");
		form.EMailIDSU = Label("BGEMail", signUp, 0, 2, "VALID EMAIL ID");
		form.PasswordSU = Label("BGPassword", signUp, 0, 1, "********");
		form.RetypePasswordSU = Label("BGRetypePassword", signUp, 0, 0, "********");
		Label("08_Back", signUp, -3, -1, "BACK");
		Label("09_Submit", signUp, 3, -1, "SUBMIT");
		settings.CloseCreateProfile = Label("15_CloseButton", signUp, 8, 4.5f, "X").gameObject;

		// The framework's other parts: a row of buttons, a music wheel and a circular menu.
		FrameworkCalls calls = cam.gameObject.AddComponent<FrameworkCalls>();
		calls.Cam = cam;
		// Buttons run from x -8.4 (i = 0) to 8.4 (i = 7), 2.4 units apart, so their 2.2-wide
		// colliders leave a 0.2 gap between neighbours.
		Transform row = Place("Calls", null, 0, 0, -10);
		string[] names = { "ShowMessage", "Review", "Feedback", "Support", "DailyBonus", "HighScores", "ResetScores", "OpenMail" };
		for (int i = 0; i < names.Length; i++)
			Label(names[i], row, 2.4f * i - 8.4f, -4.5f, names[i]);
		calls.BoardNames = Label("BoardNames", row, -7.5f, -3.5f, "");
		calls.BoardScores = Label("BoardScores", row, -5, -3.5f, "");

		Transform wheel = Place("MusicWheel", null, 7.5f, 1.5f, -10);
		Place("RingOffset", wheel, 0, 0, 0).gameObject.AddComponent<MeshRenderer>();
		Transform ring = Place("SliderRing", wheel, 0, 0, 0);
		// The mesh has no vertices, only bounds of 2 x 2 x 0.1 units, so its size on screen comes
		// from those bounds alone.
		ring.gameObject.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(2, 2, 0.1f)) };
		ring.gameObject.AddComponent<MeshRenderer>();
		ring.gameObject.AddComponent<TextZero>();
		Transform text = Place("Text", wheel, 0, -1.5f, 0);
		text.gameObject.AddComponent<MeshRenderer>();
		text.gameObject.AddComponent<TextMesh>();
		MusicWheelRotation rotation = wheel.gameObject.AddComponent<MusicWheelRotation>();
		rotation.DisplayText = "VOLUME";
		rotation.IsDisplayValue = true;
		rotation.Value = 50;
		calls.Wheel = ring;

		GameObject menu = Place("CircularMenu", null, -7.5f, 1.5f, -10).gameObject;
		menu.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(2.4f, 2.4f, 0.1f)) };
		menu.AddComponent<MeshRenderer>();
		SuperRidesMenu rides = menu.AddComponent<SuperRidesMenu>();
		rides.TouchPositionContainer = new GameObject("MenuSlots");
		// MenuSlots has no parent and no rotation, so the slots land at world x -2 to 2 and y 1.5,
		// not mirrored the way Place mirrors its roots.
		for (int i = 0; i < 5; i++)
			Place("Slot" + i, rides.TouchPositionContainer.transform, i - 2, 1.5f, 0);
		rides.TouchPosition = 2;
		calls.Menu = menu.transform;
	}

	// The profile panel of the main menu (ProfileMainMenu) and the options screen's Profile button.
	static void ProfilePanel(GameObject options)
	{
		// Runs before the menu screens are made prefabs, so every copy of the options screen
		// carries the Profile button at (6, -1.5) in Buttons.
		Btn("Profile", options.transform.FindChild("Buttons"), 6, -1.5f, "OptionsClickEvent");
		Camera cam = ProfileCamera("ProfilePanelCam", new Vector3(200, 0, -50));
		WebService(cam.gameObject);
		ProfileMainMenu panel = cam.gameObject.AddComponent<ProfileMainMenu>();
		panel.ProfileCam = cam;
		panel.IsCloseButton = true;
		panel.FontMat = new[] { Resources.Load<Material>("Fonts/Hint"), Resources.Load<Material>("Fonts/Entry") };
		panel.ProfilePictureMat = Resources.Load<Material>("ProfilePicture");
		panel.DefaultProfilePic = new Texture2D(128, 128);
		// Place puts the root at world (0, 0, -60); the shift gives (200, 0, -60), 10 units in
		// front of the panel camera at (200, 0, -50), which looks toward -z.
		Transform root = Place("ProfilePanel", null, 0, 0, -60);
		root.position += new Vector3(200, 0, 0);

		Transform info = Place("ProfileInfo", root, 0, 0, 0);
		panel.GroupProfileInfo = info.gameObject;
		panel.TMProfileName = Label("ProfileName", info, 0, 3, "");
		panel.TMProfileEmailId = Label("ProfileEmail", info, 0, 2, "");
		panel.ButtonEditProfile = Label("04_EditProfile", info, -3, 0, "EDIT PROFILE").gameObject;
		panel.ButtonChangeProfile = Label("05_ChangeProfile", info, 3, 0, "CHANGE PROFILE").gameObject;
		panel.ButtonLogin = Label("07_Log In", info, -3, -1.5f, "LOG IN").gameObject;
		panel.ButtonSignUp = Label("06_Sign Up", info, 3, -1.5f, "SIGN UP").gameObject;
		panel.PInfoCloseButton = Label("08_CloseButton", info, 8, 4.5f, "X").gameObject;

		Transform edit = Place("EditProfile", root, 0, 0, 0);
		panel.GroupEditProfileInfo = edit.gameObject;
		panel.TMFirstName = Label("BGFName", edit, -3, 3, "");
		panel.TMLastName = Label("BGLName", edit, 3, 3, "");
		panel.TMOldPassword = Label("BGOPassword", edit, 0, 2, "********");
		panel.TMNewPassword = Label("BGNPassword", edit, 0, 1, "********");
		panel.TMRetypePassword = Label("BGRTNPassword", edit, 0, 0, "********");
		Label("11_Cancel", edit, -3, -1.5f, "CANCEL");
		Label("10_Confirm", edit, 3, -1.5f, "CONFIRM");
		panel.PInfoEditCloseButton = Label("12_CloseButton", edit, 8, 4.5f, "X").gameObject;

		Transform dialog = Place("ProfileDialog", root, 0, 0, 0);
		panel.ProfileDialogBox = dialog.gameObject;
		panel.TMDialogBoxText = Label("DialogText", dialog, 0, -2, "");
		Label("04_Back", dialog, -3, -3, "BACK");
		Label("05_Proceed", dialog, 3, -3, "PROCEED");
		// Only the dialog group stays active when the scene starts; ProfileMainMenu is given both
		// hidden groups through its fields.
		info.gameObject.SetActive(false);
		edit.gameObject.SetActive(false);
	}

	static void VideoPlay()
	{
		new GameObject("VideoPlay").AddComponent<global::VideoPlay>();
	}

	// The game's web service on the server stand-in (mode None uses ServiceURL).
	static void WebService(GameObject holder)
	{
		WebServiceManager service = holder.AddComponent<WebServiceManager>();
		service.Service = WebServiceMode.None;
		// The URL is built from the address the server was given at start, so the requests go to
		// that process-wide server.
		service.ServiceURL = Program.Server.BaseUrl + "/webservices/api.php";
	}

	// An orthographic camera of the whole screen (19.2 x 10.8 units) looking toward -z.
	static Camera ProfileCamera(string name, Vector3 position)
	{
		GameObject cam = new GameObject(name);
		cam.transform.position = position;
		// A 180 degree turn about y makes the camera look toward -z, so screen right is world -x.
		cam.transform.eulerAngles = new Vector3(0, 180, 0);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		// A half height of 5.4 gives a view 10.8 units tall, the unit Place and Label positions
		// are counted in.
		camera.orthographicSize = 5.4f;
		return camera;
	}

	// An object facing the profile camera: x to the right of the screen, y up, z away from it.
	static Transform Place(string name, Transform parent, float x, float y, float z)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		// A root is turned 180 degrees and its x negated to match the camera's mirrored right:
		// (7.5, 1.5, -10) becomes world (-7.5, 1.5, -10), right of centre. A child inherits that
		// turn, so its local x already points right, and z is then ignored.
		obj.transform.localPosition = parent == null ? new Vector3(-x, y, z) : new Vector3(x, y, 0);
		obj.transform.localEulerAngles = parent == null ? new Vector3(0, 180, 0) : Vector3.zero;
		return obj.transform;
	}

	// A field or button: a text taking the touch.
	static TextMesh Label(string name, Transform parent, float x, float y, string text)
	{
		Transform label = Place(name, parent, x, y, 0);
		// The 2.2 x 0.6 collider is what rays from a tap hit, and FrameworkCalls' switch matches
		// on this object's name.
		label.gameObject.AddComponent<BoxCollider>().size = new Vector3(2.2f, 0.6f, 0.2f);
		label.gameObject.AddComponent<MeshRenderer>();
		TextMesh mesh = label.gameObject.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// What MessageBox and MessageButton load: the model with the box's and the button's meshes,
	// their materials, the tint, the button and the two fonts (each a font with its material).
	static void MessageBoxPrefabs()
	{
		// Once the MessageButton prefab can be loaded, the scene has been built before, so all
		// registrations are skipped.
		if (Resources.Load("Prefabs/Engine/MessageButton") != null)
			return;
		GameObject model = new GameObject("uiMesMassgae");
		Place("Box", model.transform, 0, 0, 0).gameObject.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(8, 4, 0.1f)) };
		Place("Button", model.transform, 0, 0, 0).gameObject.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(2, 0.8f, 0.1f)) };
		EngineHost.RegisterResource("_Models/UI/Comman/uiMesMassgae", model);
		foreach (string material in new[] { "uiMatMessageButton", "uiMatMessageBackground" })
			EngineHost.RegisterResource("_Models/UI/Comman/Materials/" + material, Resources.Load<Material>(material));
		foreach (string font in new[] { "Message", "MessageButtonText" })
		{
			// One path is registered twice, once as a Font and once as a Material, so a typed load
			// of either finds its object.
			EngineHost.RegisterResource("Fonts/" + font, Resources.Load<Font>(font));
			EngineHost.RegisterResource("Fonts/" + font, Resources.Load<Material>(font));
		}
		GameObject tint = new GameObject("TintScreen");
		tint.AddComponent<MeshRenderer>();
		EngineHost.RegisterResource("Prefabs/Engine/TintScreen", tint);
		GameObject button = new GameObject("MessageButton");
		button.AddComponent<MeshFilter>();
		button.AddComponent<MeshRenderer>();
		button.AddComponent<BoxCollider>().size = new Vector3(2, 0.8f, 0.2f);
		button.AddComponent<MessageButton>();
		EngineHost.RegisterResource("Prefabs/Engine/MessageButton", button);
	}
}

/// <summary>
/// Stands in for the callers that the framework's methods have in no scene of this game: a tap on
/// a button calls the game's own method, and every result is printed ("[Calls] ...").
/// </summary>
public class FrameworkCalls : MonoBehaviour
{
	public Camera Cam;
	public Transform Wheel, Menu;
	public TextMesh BoardNames, BoardScores;
	/// <summary>
	/// Static, so the scores recorded by HighScores survive reloading the profile scene; only
	/// ResetScores empties it.
	/// </summary>
	static readonly MultiKeyDictionary<string, string, int> best = new MultiKeyDictionary<string, string, int>();
	/// <summary>
	/// menuAngle is the last frame's rounded angle; settledAngle is the last angle logged, starting
	/// at 0, so a menu resting at 0 is never reported.
	/// </summary>
	float menuAngle, settledAngle;
	bool isMessageListed;

	void Start()
	{
		Log("drag on the music wheel at " + Point(Wheel) + ", on the circular menu at " + Point(Menu));
	}

	void Update()
	{
		MessageBox box = FindObjectOfType<MessageBox>();
		MessageButton[] buttons = box != null ? box.GetComponentsInChildren<MessageButton>() : new MessageButton[0];
		// isMessageListed is set while a box has buttons, so they are listed once per box and
		// again only after the box has gone.
		if (buttons.Length > 0 && !isMessageListed)
			Log("message box buttons: " + string.Join(", ", Array.ConvertAll(buttons, b => b.Text + " at " + Point(b.transform))));
		isMessageListed = buttons.Length > 0;

		float angle = Mathf.RoundToInt(Menu.eulerAngles.z);
		// Logged when the angle did not change since the last frame, differs from the last logged
		// angle and no button is held, that is once the menu has stopped.
		if (angle == menuAngle && angle != settledAngle && !Input.GetMouseButton(0))
			Log("circular menu turned to " + (settledAngle = angle) + " degrees");
		menuAngle = angle;

		RaycastHit hit;
		// Only the frame the button is released acts; the ray goes from Cam through the pointer,
		// and the hit label's name selects the call.
		if (!Input.GetMouseButtonUp(0) || !Physics.Raycast(Cam.ScreenPointToRay(Input.mousePosition), out hit))
			return;
		switch (hit.collider.name)
		{
			case "ShowMessage":
				// The answer comes back through the method named here, so MessageAnswered must
				// keep this name.
				MessageBox.Show(this, "MessageAnswered", "Keep the new settings?", MessageBoxStyle.YesOkNo);
				break;
			case "Review":
				_PGS.AskForReview("Enjoying the shooting gallery? Rate it!");
				break;
			case "Feedback":
				_PGS.SendFeedback();
				break;
			case "Support":
				_PGS.AskForSupport("The targets of zone 2 are hard to see.");
				break;
			case "DailyBonus":
				Log("consecutive days: " + GS.CheckDailyBonus() + ", last played " + _PGS.PlayerProgress.LastPlayedDate.ToShortDateString());
				break;
			case "HighScores":
				// The name and score follow the count: with two entries recorded the next is
				// "Player3" with 300. Clearing the table restarts the numbering.
				int score = 100 * (best["Zone1"].Count + 1);
				string name = "Player" + (best["Zone1"].Count + 1);
				best["Zone1"][name] = score;
				HighScoreManager.saveHighScore(score, name, "Zone1");
				_PGS.PlayerProgress.Leaderboards.Add(LoadXML.LeaderBoardsInfo);
				_PGS.PlayerProgress.Leaderboards.Items.Find(b => b.RefName == "Zone1").Scores.Add(new Score { Name = name, Value = score });
				GS.DisplayHighScore(BoardNames, BoardScores, "Zone1");
				Log("Zone1 best " + GS.GetHighScore("Zone1")[0] + "; table " + HighScoreManager.displayHighScore("Zone1")[1].Replace("\n", " ") + "; " + name + " recorded: " + best.ContainsKey("Zone1", name));
				break;
			case "OpenMail":
				// The person at the phone opens the link of the newest mail that has one.
				string mail = Program.Server.Mailbox.FindLast(m => m.Contains("http"));
				Log(mail == null ? "no mail with a link" : "opened " + mail + " => " + new WWW(mail.Substring(mail.IndexOf("http"))).text);
				break;
			case "ResetScores":
				// Scores, settings, the Zone1 table and the local record are all cleared before
				// the log line reads them back.
				GS.ResetScore();
				GS.ResetSettings();
				HighScoreManager.resetHighScore("Zone1");
				best.Clear();
				Log("scores reset: Zone1 best \"" + GS.GetHighScore("Zone1")[0] + "\", coins " + _PGS.PlayerProgress.Coins);
				break;
		}
	}

	void MessageAnswered(MessageResult result)
	{
		Log("message box answered: " + result);
	}

	string Point(Transform target)
	{
		// Rounded to whole pixels, so a logged point can be passed to the drag command as it
		// stands.
		Vector3 point = Cam.WorldToScreenPoint(target.position);
		return Mathf.RoundToInt(point.x) + " " + Mathf.RoundToInt(point.y);
	}

	static void Log(string text)
	{
		Debug.Log("[Calls] " + text);
	}
}
