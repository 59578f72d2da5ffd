/*
 * Drives the profile scene and several framework pieces with scripted input, then checks engine
 * state, dialog text, the log and saved files. Most tests load Splash first, so PGS reads any
 * saved profile, and then ProfileUILandscape. After that, Play feeds "tap", "type", "answer",
 * "drag" and "frames" commands to Program.Run in order. The constructor resets PGS flags so one
 * test's leftovers do not steer the next scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxlaVel.Gaming.Engine;
using Prime31;
using UnityEngine;
using Xunit;
using ZalraVio.Gaming.Engine;

/// <summary>
/// Profile and framework: the profile scene typed into as a player, the web
/// service stand-in, the save files, the message box and the language texts.
/// </summary>
public class ProfileTests : EngineTest
{
	/// <summary>
	/// Clears the load, profile-change and login flags and the message-box title, so
	/// ASavedLoginSkipsTheFormAndLoadsNextScene can only see a title set during its own run.
	/// </summary>
	public ProfileTests()
	{
		_PGS.IsLoadGame = _PGS.IsProfileChangeCall = _PGS.IsLoginForScreen = false;
		_PGS.MLProfileMessageBoxTitle = null;
	}

	// Launch (PGS reads the saved profile), then the profile scene as the options' Log In opens it.
	void OpenProfileScene()
	{
		Application.LoadLevel("Splash");
		// The three host runs give Splash time to start PGS before the next LoadLevel replaces it.
		EngineHost.Run(3);
		Application.LoadLevel("ProfileUILandscape");
		EngineHost.Run(2);
	}

	/// <summary>
	/// Runs each command in the given order, so later taps act on what earlier ones opened. An
	/// empty call runs nothing.
	/// </summary>
	static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	[Fact]
	public void SignUpThenLogInAgainstTheServer()
	{
		OpenProfileScene();
		// A four-letter domain ending is a valid address; characters above code 255 are dropped
		// from passwords at sign-up and at login alike.
		Play("tap 02_Note", "tap BGFName", "type Robin", "tap BGLName", "type Hood", "tap BGEMail", "type robin.t@example.info",
			"tap BGPassword", "type arrow1\u20ac");
		// The mask has one star per typed character, seven for "arrow1€". The euro still sits in
		// the field even though it is dropped when the form is sent.
		Assert.Equal("*******", Program.TextOf("BGPassword"));
		Play("tap BGRetypePassword", "type arrow1\u20ac", "tap 09_Submit");
		// EndsWith skips the dialog title that precedes ": " in the shown text.
		Assert.EndsWith(": Please verify your e-mail address. Send the verification e-mail again?", EtceteraAndroid.OpenDialogText);
		Play("answer Cancel");
		// FindLast takes the newest mail for this address, and the link runs from its first "http"
		// to the end.
		string mail = Program.Server.Mailbox.FindLast(m => m.StartsWith("robin.t@example.info"));
		Assert.Equal("{\"code\":\"120\"}", new WWW(mail.Substring(mail.IndexOf("http"))).text);

		// The login password puts the euro first and sign-up put it last. Only with it dropped on
		// both sides do both reduce to "arrow1", so this login succeeding shows the same stripping
		// on each path. "frames 2" lets the level switch take place.
		Play("tap BGEMailLI", "type robin.t@example.info", "tap BGPasswordLI", "type \u20acarrow1", "tap 06_Log In", "frames 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("LOGIN", _PGS.CurrentProfile.Status);
		Assert.Equal("Robin", _PGS.CurrentProfile.FirstName);
		Assert.NotEmpty(_PGS.CurrentProfile.UserID);

		Play("tap Options", "tap Profile", "tap 04_EditProfile", "tap BGOPassword", "type arrow1");
		// Six stars for "arrow1" confirm the count follows the typed length.
		Assert.Equal("******", Program.TextOf("BGOPassword"));
	}

	[Fact]
	public void TheKeyboardOffsetsMatchTheScreenWhateverTheDecimalSeparator()
	{
		// 1136 x 640 is the 1.775 screen, which moves the profile scene 21 units for the keyboard.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// de-DE writes and reads decimals with a comma, so an offset handled as text through the
		// current culture would come out differently here.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		Screen.SetResolution(1136, 640, true);
		try
		{
			OpenProfileScene();
			Assert.Equal(-21f, _PGS.CamYKeyboard);
		}
		finally
		{
			// Restores the culture and zeroes the keyboard offsets and landscape flag that opening
			// the scene set, so later tests start unshifted.
			System.Globalization.CultureInfo.CurrentCulture = culture;
			_PGS.CamYKeyboard = _PGS.CamYOffsetKeyboard = 0f;
			_PGS.IsLandscape = false;
		}
	}

	[Fact]
	public void AnEmptyEMailShowsItsMessageAndCallsNoServer()
	{
		OpenProfileScene();
		Play("tap 02_Note", "tap BGFName", "type Robin", "tap BGLName", "type Hood", "tap 09_Submit");
		Assert.Equal("Profile: Please enter your e-mail address.", EtceteraAndroid.OpenDialogText);
		// No "WebServiceManager::" log line means validation stopped the submit before any service
		// call.
		Assert.DoesNotContain("WebServiceManager::", Log.ToString());
	}

	[Fact]
	public void AReceiptVerifiesOnlyForAProductTheTestPaidFor()
	{
		OpenProfileScene();
		// The receipt is URL-escaped JSON naming the product, as PurchaseVerification expects.
		string receipt = WWW.EscapeURL("{\"productId\":\"gs.removeads\"}");
		// The same receipt gives one status before TestPay and "0" after it. A non-JSON receipt
		// gives a third status.
		Assert.Equal("21003", _WebServiceManager.PurchaseVerification(receipt)["status"]);
		Program.Server.TestPay("gs.removeads");
		Assert.Equal("0", _WebServiceManager.PurchaseVerification(receipt)["status"]);
		Assert.Equal("21002", _WebServiceManager.PurchaseVerification("made-up")["status"]);
	}

	[Fact]
	public void ASavedLoginSkipsTheFormAndLoadsNextScene()
	{
		Application.LoadLevel("Splash");
		EngineHost.Run(3);
		_PGS.CurrentProfile = new Profile { FirstName = "Alex", EMailID = "alex@example.com", RegType = "Facebook", IsVerified = "Yes", Status = "LOGIN" };
		_PGS.SaveLoginInformation();
		// Clearing drops the first launch's loads, so only the second launch's level sequence is
		// compared.
		Requested.Clear();

		Application.LoadLevel("Splash");
		EngineHost.Run(100);
		// PGS's one-in-four draw (seeded) plays the promo scene first.
		Assert.Equal(new[] { "Splash", "MainMenu", "VideoPlay", "ProfileUILandscape", "MainMenu" }, Requested);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// No keyboard opened, so the saved login skipped the form's text fields.
		Assert.Null(TouchScreenKeyboard.Opened);
		Assert.Equal("Profile", _PGS.MLProfileMessageBoxTitle);
	}

	[Fact]
	public void TheSavedProfileFileIsNotPlainTextAndLoadsBack()
	{
		Application.LoadLevel("Splash");
		EngineHost.Run(1);
		_PGS.CurrentProfile = new Profile { FirstName = "Robin", EMailID = "robin@example.com", Status = "LOGIN" };
		Assert.True(_PGS.SaveLoginInformation());
		// Reads the raw file under DataPath that SaveLoginInformation writes.
		string saved = File.ReadAllText(Path.Combine(DataPath, "GameAnaxDetail.xml"));
		Assert.DoesNotContain("Robin", saved);
		// Neither the name nor any '<' appears, so the file is not stored as readable XML.
		Assert.DoesNotContain("<", saved);

		// A fresh Profile proves the later values come from the file, not from what was left in
		// memory.
		_PGS.CurrentProfile = new Profile();
		Assert.True(_PGS.LoadLoginInformation());
		Assert.Equal("Robin", _PGS.CurrentProfile.FirstName);
		Assert.Equal("robin@example.com", _PGS.CurrentProfile.EMailID);
	}

	[Fact]
	public void TheMessageBoxReturnsTheTappedButtonsResult()
	{
		OpenProfileScene();
		Play("tap ShowMessage", "frames 1");
		Assert.True(GameEngine.IsMessageOn);
		MessageBox box = UnityEngine.Object.FindObjectOfType<MessageBox>();
		Assert.Equal("Keep the new settings?", box.transform.Find("Message").GetComponent<TextMesh>().text);
		// Picks the No button by its Text property among all MessageButton children of the box.
		MessageButton no = Array.Find(box.GetComponentsInChildren<MessageButton>(), b => b.Text == "No");
		Assert.Equal("No", no.transform.Find("Text").GetComponent<TextMesh>().text);
		// Projects the button's world position through the GUI camera to screen pixels, rounded
		// for the drag command.
		Vector3 point = GameObject.FindWithTag("GUICamera").GetComponent<Camera>().WorldToScreenPoint(no.transform.position);
		string at = Mathf.RoundToInt(point.x) + " " + Mathf.RoundToInt(point.y);
		// A one-frame drag that starts and ends at the same point acts as a tap on the button.
		Play("drag " + at + " " + at + " 1", "frames 1");
		Assert.Contains("[Calls] message box answered: No", Log.ToString());
		Assert.False(GameEngine.IsMessageOn);
		// The box object is destroyed once answered, not just hidden.
		Assert.Null(UnityEngine.Object.FindObjectOfType<MessageBox>());
	}

	[Fact]
	public void AShortQuickFlickTurnsTheCircularMenuOneStep()
	{
		OpenProfileScene();
		// A 10-pixel drag over 2 frames is short and quick. The 30 frames let the menu settle
		// before its angle is read.
		Play("drag 140 460 150 460 2", "frames 30");
		// Precision 1 compares to one decimal place, so 15 degrees is one step.
		Assert.Equal(15f, GameObject.Find("CircularMenu").transform.eulerAngles.z, 1);
	}

	[Fact]
	public void GetRegionalTextFallsBackToEnglish()
	{
		// A French request for id 203 returns the English message.
		Assert.Equal("Please enter a password.", MultilingualManager.GetRegionalText("203", "French").Message);
		// An empty language gives the same message as the overload without one.
		Assert.Equal(MultilingualManager.GetRegionalText("203").Message, MultilingualManager.GetRegionalText("203", string.Empty).Message);
	}
}
