/*
 * Drives the login and sign-up screen: Update casts a ray from ProfileCam on each mouse press and
 * dispatches on the name of the collider hit, checking the static CreateProfile form fields before
 * calling _WebServiceManager. Every successful route, and each guest route, ends in EnterTheGame,
 * which may stop at an unverified-account check or else clears the form, saves _PGS.CurrentProfile
 * and loads the main game. Facebook sign-in runs in steps: the button starts a login,
 * sessionOpenedEvent reaches FacebookLogInSuccessfull, and that sends a graph request whose reply
 * CompletionHandler turns into a profile. The flags isFacebook, isSignup, isFreshLogin and
 * isResendVerification carry state between these callbacks and the alert handler
 * ResendVerification.
 */
using IxlaVel.Gaming.Engine;
using ZalraVio.Gaming.Engine;
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Abstract, so it can only be attached to objects through a concrete subclass such as
	/// ProfileSettings.
	/// </summary>
	public abstract class _ProfileSettings : MonoBehaviour
	{
		/// <summary>
		/// Accepts 5 to 15 characters with no space anywhere: "abc12" passes, while "abc 12" and
		/// "abcd" fail. Only the space character is excluded, not tabs or other whitespace.
		/// </summary>
		public static Regex RGXPassword = new Regex("^[^\\ ]{5,15}$");
		public static Regex RGXEMail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

		/// <summary>
		/// The click rays in Update are cast from this camera, so the button colliders must lie
		/// within its view.
		/// </summary>
		public Camera ProfileCam;

		public GameObject LoginParent;
		public GameObject SignUpParent;
		/// <summary>
		/// Start scales this to zero when a saved profile goes straight into the game, and to one
		/// when the screen is shown.
		/// </summary>
		public GameObject ScreenLayout;

		/// <summary>
		/// When false, Start and the panel switches hide CloseLogin and CloseCreateProfile. Either
		/// reference may be left unassigned, because each is null-checked before use.
		/// </summary>
		public bool IsCloseButton = false;
		public GameObject CloseLogin;
		public GameObject CloseCreateProfile;

		public TextMesh MLLoginTitle;
		public TextMesh MLEMailLIHeading;
		public TextMesh MLPasswordLIHeading;
		public TextMesh MLForgetLink;
		public TextMesh MLLoginButton;
		public TextMesh MLORText;
		public TextMesh MLRegisterLaterButton;
		public TextMesh MLNoteText;
		public TextMesh MLFreeSignupLink;

		public TextMesh MLSignupTitle;
		public TextMesh MLFirstNameHeading;
		public TextMesh MLLastNameHeading;
		public TextMesh MLEMailSUHeading;
		public TextMesh MLPasswordSUHeading;
		public TextMesh MLRetypePasswordSUHeading;
		public TextMesh MLBackButton;
		public TextMesh MLSubmitButton;

		/// <summary>
		/// Raised, if anything subscribed, when either close button is hit, just before the screen
		/// enters as a guest. It is static, so subscribers are held apart from any one instance.
		/// </summary>
		public static event Action CloseButtonCall;

		/// <summary>
		/// Static, so the last web-service code and alert text are shared by every instance. Each
		/// branch overwrites them before use.
		/// </summary>
		private static int statusCode;
		private static string message;
		/// <summary>
		/// LoginUser fills this through a ref argument, and the profile fields are read from it
		/// after a login that returns 100.
		/// </summary>
		private IDictionary<string, string> data = null;
		/// <summary>
		/// The Facebook button sets this to "Facebook" and e-mail login sets it to "EMail".
		/// CompletionHandler builds a profile only when it is "Facebook".
		/// </summary>
		private string regType = string.Empty;
		private Ray ray;
		private RaycastHit hit;
		private string firstName;
		private string lastName;
		private string email;
		private string photoURL;
		private string photoPath;
		/// <summary>
		/// isFacebook lets FacebookLogInSuccessfull act only for logins started by this screen's
		/// button. isSignup holds back the code-100 alert for the login that follows a sign-up,
		/// isFreshLogin allows it, and isResendVerification arms ResendVerification.
		/// </summary>
		private bool isFacebook = false;
		private bool isSignup = false;
		private bool isResendVerification = false;
		private bool isFreshLogin = false;

		void Awake()
		{
			// This handler is empty; OnDestroy removes it with the Facebook handlers below. The
			// handler that acts on alert buttons is ResendVerification, subscribed in OnEnable.
			EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;

			// The Facebook handlers are added here once and removed in OnDestroy. The manager
			// events are reached through the type, so they are static, and removing the handlers
			// is what stops a destroyed screen from still receiving them.
			FacebookAndroid.init(true);
			FacebookManager.sessionOpenedEvent += FacebookLogInSuccessfull;
			FacebookManager.loginFailedEvent += FacebookLogInFail;
		}

		// Use this for initialization
		void Start() 
		{
			// A saved profile that is not being changed skips the screen: the screen is hidden and
			// EnterTheGame runs with the stored name and address. With no connection the player
			// goes in as a guest; otherwise the screen is shown at full scale.
			if(_PGS.IsLoadGame && !_PGS.IsProfileChangeCall)
			{
				ScreenLayout.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
				if(_PGS.CurrentProfile.RegType == "Facebook")
				{
					// Marks the Facebook data as already loaded, so CompletionHandler returns at
					// once for any graph reply.
					_PGS.IsFBLoaded = true;
				}
				EnterTheGame(_PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName, _PGS.CurrentProfile.EMailID);
			}
			else if(!GameEngine.IsInternetConnection())
			{
				EnterTheGame("Guest", "Guest");
			}
			else
			{
				ScreenLayout.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			}

			// Separately from the branch above, IsLoginForScreen picks the starting panel: login
			// when false, sign-up when true.
			if(!_PGS.IsLoginForScreen)
			{
				LoginParent.SetActive(true);
				SignUpParent.SetActive(false);
				if(!IsCloseButton && CloseLogin)
					CloseLogin.SetActive(false);
			}
			else
			{
				LoginParent.SetActive(false);
				SignUpParent.SetActive(true);
				if(CloseCreateProfile && !IsCloseButton)
					CloseCreateProfile.SetActive(false);
			}
		}
		
		// Update is called once per frame
		void Update()
		{	
			// All clicks are ignored while _PGS.IsUIAccess is false.
			if(_PGS.IsUIAccess)
			{
				if (Input.GetMouseButtonDown (0)) 
				{
					ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
					
					// Only colliders within 1000 units count. The hit object's name picks the
					// action, so renaming a button object in the scene leaves it with no action.
					if (Physics.Raycast (ray,  out hit, 1000f))
					{
						string hitObjectName = hit.collider.gameObject.name;
						
						switch (hitObjectName) 
						{
							// Goes back from sign-up to login. As in every case below that leaves
							// the form, the on-screen keyboard and IsMoveScreen are reset.
							case "08_Back":
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								CreateProfile.IsMoveScreen = false;
								if(CreateProfile.OSKeyboard != null)
								{
									CreateProfile.OSKeyboard.active = false;
								}
								SignUpParent.SetActive(false);
								LoginParent.SetActive(true);
								if(!IsCloseButton && CloseLogin)
									CloseLogin.SetActive(false);
								break;
							
							// Opens the sign-up panel and logs that it was opened to analytics.
							case "02_Note":
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								LoginParent.SetActive(false);
								SignUpParent.SetActive(true);
								FlurryAnalytics.logEvent("Profile", new Dictionary<string, string> { {"Register","Open" } });
								if(!IsCloseButton && CloseCreateProfile)
									CloseCreateProfile.SetActive(false);
								break;
							
							// Both close buttons notify CloseButtonCall subscribers and then enter
							// as a guest.
							case "10_CloseButton":
							case "15_CloseButton":
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								CreateProfile.IsMoveScreen = false;
								if(CreateProfile.OSKeyboard != null)
								{
									CreateProfile.OSKeyboard.active = false;
								}
								if(CloseButtonCall != null)
								{
									CloseButtonCall();
								}
								EnterTheGame("Guest", "Guest");
								break;
							
							// Sign-up. Each failed check shows its localized message and returns
							// from Update, so the checks run in this order and only the first
							// failure is reported.
							case "09_Submit":
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								CreateProfile.IsMoveScreen = false;
								if(CreateProfile.OSKeyboard != null)
								{
									CreateProfile.OSKeyboard.active = false;
								}
								if(!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}

								// Spaces are stripped from the address only here; the login case
								// keeps them.
								CreateProfile.EMailID = CreateProfile.EMailID.Replace(" ", string.Empty);

								// Drops every character above code 255. Remove(i--, 1) steps the
								// index back so the character that slides into place i is also
								// checked. For "ab€c", € is removed at i = 2, i comes back to 2,
								// and 'c' is checked next.
								for(int i = 0; i < CreateProfile.EMailID.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
										CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
								}

								for(int i = 0; i < CreateProfile.Password.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
										CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
								}
								
								for(int i = 0; i < CreateProfile.RetypePassword.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
										CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
								}
								
								// Because of Trim, a name made only of spaces counts as empty, and
								// the 15-character limits below count trimmed characters.
								if(string.IsNullOrEmpty(CreateProfile.FirstName.Trim()))
								{
									message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(string.IsNullOrEmpty(CreateProfile.LastName.Trim()))
								{
									message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
								{
									message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(string.IsNullOrEmpty(CreateProfile.Password.Trim()))
								{
									message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(CreateProfile.FirstName.Trim().Length > 15)
								{
									message = MultilingualManager.GetRegionalText("213", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(CreateProfile.LastName.Trim().Length > 15)
								{
									message = MultilingualManager.GetRegionalText("214", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}

								if(!RGXEMail.IsMatch(CreateProfile.EMailID))
								{
									message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								// The pattern rejects any space, so the later Trim on the password
								// never changes a value that gets past this check.
								if(!RGXPassword.IsMatch(CreateProfile.Password))
								{
									message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								// Both copies were filtered the same way above, so a stripped
								// character cannot by itself cause a mismatch.
								if(CreateProfile.Password != CreateProfile.RetypePassword)
								{
									message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}

								// A 204 from IsUserExists leads to profile creation. A 207, or any
								// other code, only shows the message looked up for that code.
								statusCode = _WebServiceManager.IsUserExists(CreateProfile.EMailID.Trim());
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;

								if(statusCode == 204)
								{
									int signUpResult = _WebServiceManager.CreateProfile(CreateProfile.FirstName.Trim(), CreateProfile.LastName.Trim(), 
										CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim(), "EMail");

									message = MultilingualManager.GetRegionalText(signUpResult.ToString(), _PGS.Language).Message;
									
									// After a 101, isSignup is set before EnterLogin so the login
									// that follows skips the code-100 alert. EnterLogin clears the
									// flag again after entering the game.
									if(signUpResult == 101)
									{
										EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
										isSignup = true;
										FlurryAnalytics.logEvent("Profile", new Dictionary<string, string> { {"Register","E-Mail" } });
										EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
									}
									else
									{
										EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									}
								}
								else if(statusCode == 207)
								{
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								else
								{
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								break;
							
							// Login filters all five form fields for characters above 255 before
							// it checks the connection. Unlike sign-up it keeps spaces, and those
							// then fail the e-mail pattern.
							case "06_Log In":
							
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								CreateProfile.IsMoveScreen = false;
								if(CreateProfile.OSKeyboard != null)
								{
									CreateProfile.OSKeyboard.active = false;
								}
								
								for(int i = 0; i < CreateProfile.EMailID.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]) > 255)
										CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
								}

								for(int i = 0; i < CreateProfile.Password.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]) > 255)
										CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
								}
								
								for(int i = 0; i < CreateProfile.RetypePassword.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]) > 255)
										CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
								}
								
								for(int i = 0; i < CreateProfile.FirstName.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.FirstName.ToCharArray()[i]) > 255)
										CreateProfile.FirstName = CreateProfile.FirstName.Remove(i--, 1);
								}
								
								for(int i = 0; i < CreateProfile.LastName.Length; i++)
								{
									if(System.Convert.ToInt32(CreateProfile.LastName.ToCharArray()[i]) > 255)
										CreateProfile.LastName = CreateProfile.LastName.Remove(i--, 1);
								}


								if(!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
								{
									message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(string.IsNullOrEmpty(CreateProfile.Password.Trim()))
								{
									message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}

								if(!RGXEMail.IsMatch(CreateProfile.EMailID))
								{
									message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								if(!RGXPassword.IsMatch(CreateProfile.Password))
								{
									message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
							
								// All checks passed; EnterLogin confirms the account and, on a
								// 100, enters the game.
								EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());					
								break;
							
							// This only starts the login. The profile is built later in
							// CompletionHandler, once sessionOpenedEvent reports an open session.
							case "10_FacebookLogin":
							
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								CreateProfile.IsMoveScreen = false;
								if(CreateProfile.OSKeyboard != null)
								{
									CreateProfile.OSKeyboard.active = false;
								}

								if(!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}
								
								isFacebook = true;
								regType = "Facebook";
								
								_PGS.CurrentProfile.IsPhotoDownloaded = false;
								_PGS.SaveLoginInformation();
								string[] permissions = { "email" };

								// logout runs before loginWithReadPermissions, so any earlier
								// session is ended before the "email" permission is requested.
								FacebookAndroid.logout();
								FacebookAndroid.loginWithReadPermissions(permissions);
								break;
							
							// Skips registration and enters as a guest.
							case "11_RegisterLetter":
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								CreateProfile.IsMoveScreen = false;
								if(CreateProfile.OSKeyboard != null)
								{
									CreateProfile.OSKeyboard.active = false;
								}
								EnterTheGame("Guest", "Guest");
								break;

							
							// Uses whatever address is in the form field. No empty check is
							// needed, because an empty string fails the e-mail pattern.
							case "ForgetPassword":
							case "05_ForgetPassword":
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								if(!GameEngine.IsInternetConnection())
								{
									message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}

								if(!RGXEMail.IsMatch(CreateProfile.EMailID))
								{
									message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									return;
								}

								data = new Dictionary<string, string>();
								statusCode = _WebServiceManager.IsUserExists(CreateProfile.EMailID.Trim());
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								// Only a 207 sends the reset request, and the request's own result
								// code picks the message. A 204 shows the message for the
								// existence code, and any other code shows nothing.
								if(statusCode == 207)
								{
									statusCode = _WebServiceManager.ForgetPassword(CreateProfile.EMailID.Trim());
									message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								else if(statusCode == 204)
								{
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								}
								break;

							// Plays the click and opens an external web page.
							case "14_GarviZoLogo":
								_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
								Application.OpenURL("http://www.studio.example");
								break;
						}
					}
				}
			}
		}

		private void AlertButtonClicked(string button)
		{

		}

		/// <summary>
		/// Ignores session-opened events unless this screen's Facebook button set isFacebook. The
		/// flag is cleared after one graph request, so later events do not send another.
		/// </summary>
		private void FacebookLogInSuccessfull()
		{
			if(isFacebook)
			{
				// From the reply, CompletionHandler reads first_name, last_name, email and the
				// nested picture URL.
				GetCustomInfo(HTTPVerb.GET, "id,name,email,first_name,last_name,gender,picture.type(large),languages,work,age_range,birthday");
				isFacebook = false;
			}
		}

		/// <summary>
		/// Any reported failure shows the message for code 306; the error itself is not inspected.
		/// </summary>
		private void FacebookLogInFail(P31Error error)
		{
			message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
			EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
		}

		/// <summary>
		/// Graph callback. It returns at once while IsFBLoaded is true; Start sets that for a saved
		/// Facebook profile, and the 101/207 branch below sets it too. GetCustomInfo clears the
		/// flag before each request.
		/// </summary>
		private void CompletionHandler(string error, object result)
		{
			if(_PGS.IsFBLoaded)
				return;
			
			// A non-null error shows message 306 and logs the error text, leaving the profile
			// unchanged.
			if(error != null)
			{
				message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
				EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
				MyDebug.Log("ProfileSettings::CompletionHandler => FB Graph Eroor:" + error);
			}
			else if (!_PGS.IsFBLoaded && regType == "Facebook")
			{
				Dictionary<string, object> dictionary = result as Dictionary<string, object>;
				
				Dictionary<string, object> output = new Dictionary<string, object>();
				
				// Flattens the nested reply into output. The lookups below use colon-joined keys
				// for nested values, such as picture:data:url, and each indexer throws
				// KeyNotFoundException if that field is missing.
				GameEngine.ReGenHashTableData(dictionary, ref output, string.Empty);
				
				firstName = output["first_name"].ToString();
				lastName = output["last_name"].ToString();
				email = output["email"].ToString();
				photoURL = output["picture:data:url"].ToString();
				
				_PGS.CurrentProfile.EMailID = email;
				_PGS.CurrentProfile.FirstName = firstName;
				_PGS.CurrentProfile.LastName = lastName;
				_PGS.CurrentProfile.IsVerified = "Yes";
				_PGS.CurrentProfile.OS = "iOS";
				_PGS.CurrentProfile.RegType = "Facebook";
				_PGS.CurrentProfile.UniqueIDs = new List<string>();
				_PGS.CurrentProfile.Status = "LOGIN";
				_PGS.CurrentProfile.PhotoUrl = photoURL;

				// The profile is saved before the server calls, so it is stored even if the
				// account step below fails.
				_PGS.SaveLoginInformation();
				statusCode = _WebServiceManager.IsUserExists(email);

				switch (statusCode)
				{
					case 204:
						// The Facebook account is created with an empty password and registration
						// type "Facebook".
						statusCode = _WebServiceManager.CreateProfile(firstName, lastName, email, string.Empty, "Facebook");
						message = statusCode.ToString();
						// Only a fresh 101 stamps CreateTime, written as day, short month name,
						// year and 24-hour time in UTC.
						if(statusCode == 101)
						{
							FlurryAnalytics.logEvent("Profile", new Dictionary<string, string> { {"Register","E-Mail" } });
							_PGS.CurrentProfile.CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
							_PGS.SaveLoginInformation();
						}
						// Both 101 and 207 set IsFBLoaded and enter the game. Any other code shows
						// its localized message and leaves the player on the screen.
						if(statusCode == 101 || statusCode == 207)
						{
							_PGS.IsFBLoaded = true;
							message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							EnterTheGame(firstName + " " + lastName, email);
						}
						else
						{
							message = statusCode.ToString();
							message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						}
						break;
					// An existing account enters directly; codes other than 204 and 207 do
					// nothing.
					case 207:
						message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
						EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						EnterTheGame(firstName + " " + lastName, email);
						break;
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// Checks that the account exists, then logs in. Only a 100 from LoginUser fills
		/// CurrentProfile from data and enters the game.
		/// </summary>
		private void EnterLogin(string email, string password)
		{
			data = new Dictionary<string, string>();
			statusCode = _WebServiceManager.IsUserExists(CreateProfile.EMailID.Trim());
			message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
			switch (statusCode)
			{
				case 207:
					int loginResult = _WebServiceManager.LoginUser(email, password, ref data);
					message = MultilingualManager.GetRegionalText(loginResult.ToString(), _PGS.Language).Message;
					if(loginResult == 100)
					{
						// Each key must be present in data, or the indexer throws
						// KeyNotFoundException before anything is saved.
						_PGS.CurrentProfile.UserID = data["UserID"];
						_PGS.CurrentProfile.EMailID = data["EmailID"];
						_PGS.CurrentProfile.FirstName = data["Firstname"];
						_PGS.CurrentProfile.LastName = data["Lastname"];
						_PGS.CurrentProfile.CreateTime = data["datetime"];
						_PGS.CurrentProfile.IsVerified = data["Verified"];
						_PGS.CurrentProfile.OS = "iOS";
						_PGS.CurrentProfile.RegType = "EMail";
						_PGS.CurrentProfile.Status = "LOGIN";
						_PGS.CurrentProfile.UniqueIDs = new List<string>();
						regType = "EMail";
						// isFreshLogin lets EnterTheGame show the code-100 alert. isSignup is
						// cleared only after EnterTheGame, so the login that follows a sign-up
						// still holds the alert back.
						isFreshLogin = true;
						_PGS.SaveLoginInformation();
						EnterTheGame(data["Firstname"] + " " + data["Lastname"], data["EmailID"]);
						isSignup = false;
					}
					else if(loginResult == 201)
					{
						isFreshLogin = false;
						EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					}
					break;
				case 204:
					EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					break;
				default:
					break;
			}
		}
		
		
		/// <summary>
		/// Ends every route off the screen. For any id other than Guest, it registers the device
		/// when online and, for e-mail accounts, may stop at the verification check without
		/// loading. Otherwise it clears the form, saves and loads the main game; a Guest id first
		/// resets the profile to guest values.
		/// </summary>
		public void EnterTheGame(string displayName, string id)
		{
			id = id.Replace("@", "+");
			
			if(id != "Guest")
			{
				if(GameEngine.IsInternetConnection())
				{
					statusCode = _WebServiceManager.RegisterDevice(_PGS.CurrentProfile.EMailID, _PGS.BundleIdentifier, _PGS.DeviceToken, _PGS.MACAddress, _PGS.IPAddress, _PGS.Country, _PGS.SysLanguage);
				}
				
				// A stored value other than "no" skips the server and counts as 120. "no", in any
				// letter case, asks the server when online and gives 1 when offline.
				if(_PGS.CurrentProfile.RegType == "EMail" )
				{
					IDictionary<string, string> output = new Dictionary<string, string>();
					int verificationCode;
					if(_PGS.CurrentProfile.IsVerified.ToLower() == "no")
					{	
						if (GameEngine.IsInternetConnection ())
						{
							verificationCode = _WebServiceManager.IsUserVerified(_PGS.CurrentProfile.EMailID, ref output);
						}
						else
						{
							verificationCode = 1;
						}
					}
					else
					{
						verificationCode = 120;
					}
					switch (verificationCode)
					{
						// 120 marks the account verified and loading continues.
						case 120 : 
							_PGS.CurrentProfile.IsVerified = "Yes";
							_PGS.SaveLoginInformation();
							break;
							
						// 220 blocks entry only when TimeExceed is "yes": the alert offers OK and
						// Cancel, the profile is logged out, the login panel comes back, and
						// ResendVerification is armed. Otherwise, as with any unlisted code,
						// loading continues.
						case 220 :
							if(output["TimeExceed"].ToLower() == "yes")
							{
								message = MultilingualManager.GetRegionalText("220", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!", "Cancel");
								_PGS.CurrentProfile.Status = "logout";
								SignUpParent.SetActive(false);
								LoginParent.SetActive(true);
								if(!IsCloseButton && CloseLogin)
									CloseLogin.SetActive(false);
								isResendVerification = true;
								_PGS.SaveLoginInformation();
								return;
							}
							break;
							
						// Code 1, set above when offline, also logs out and returns to the login
						// panel, but shows no alert. ResendVerification is still armed for the
						// next alert button press.
						case 1 :
							_PGS.CurrentProfile.Status = "logout";
							SignUpParent.SetActive(false);
							LoginParent.SetActive(true);
							if(!IsCloseButton && CloseLogin)
								CloseLogin.SetActive(false);
							isResendVerification = true;
							_PGS.SaveLoginInformation();
							return;
					}
				}
			}
			else
			{
				_PGS.CurrentProfile.EMailID = "Guest";
				_PGS.CurrentProfile.FirstName = "Guest";
				_PGS.CurrentProfile.LastName = string.Empty;
				_PGS.CurrentProfile.RegType = "Guest";
				_PGS.CurrentProfile.Status = "logout";
			}

			if(_PGS.CurrentProfile.RegType == "EMail")
			{
				// Shown only for a fresh e-mail login that did not follow a sign-up.
				if(_PGS.CurrentProfile.Status.ToLower() != "logout" && isFreshLogin && !isSignup)
				{
					string loginMessage = MultilingualManager.GetRegionalText("100", _PGS.Language).Message;
					EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, loginMessage, "OK!");
				}
			}

			FlurryAnalytics.logEvent("Profile", new Dictionary<string, string> { {"Login", _PGS.CurrentProfile.RegType } });

			MyDebug.Log("ProfileSettings::EnterTheGame => Updating Pofile Info");

			// Clearing the static CreateProfile fields stops typed values, including the password,
			// from being present when the form is used again.
			CreateProfile.FirstName = string.Empty;
			CreateProfile.LastName = string.Empty;
			CreateProfile.EMailID = string.Empty;
			CreateProfile.Password = string.Empty;
			CreateProfile.RetypePassword = string.Empty;

			_PGS.SaveLoginInformation();
			
			MyDebug.Log("ProfileSettings::EnterTheGame => Save Login Info");
			
			// Clears the profile-change request, so on a later load Start may skip the screen for
			// a saved profile.
			_PGS.IsProfileChangeCall = false;
			MyDebug.Log("ProfileSettings::EnterTheGame => Starts Loading main Game");
			_PGS.LoadMainGame();
		}

		/// <summary>
		/// Resets IsFBLoaded before the request so that CompletionHandler will process the reply.
		/// </summary>
		private void GetCustomInfo(HTTPVerb type, string requireData)
		{
			string query = "me?fields=" + requireData;
			_PGS.IsFBLoaded = false;
			Prime31.Facebook.instance.graphRequest(query, type, CompletionHandler);
		}

		/// <summary>
		/// Unlike the handlers added in Awake, ResendVerification is added and removed with the
		/// component's enabled state.
		/// </summary>
		void OnEnable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent += ResendVerification;
		}
		
		void OnDisable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent -= ResendVerification;
		}

		void OnDestroy()
		{
			EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
			FacebookManager.sessionOpenedEvent -= FacebookLogInSuccessfull;
			FacebookManager.loginFailedEvent -= FacebookLogInFail;
		}
		
		/// <summary>
		/// Runs on every alert button press but acts only while isResendVerification is set. An OK
		/// press with a stored address asks for a new verification mail; codes 109 and 309 show
		/// their message and return to the login panel.
		/// </summary>
		void ResendVerification(string text)
		{
			if(isResendVerification)
			{
				// Four spellings of the OK button text are accepted. Cancel, or any other text,
				// skips the request.
				if(text == "OK" || text == "OK!" || text == "ok!" || text == "ok")
				{
					if(!string.IsNullOrEmpty(_PGS.CurrentProfile.EMailID))
					{
						int result = _WebServiceManager.ResendVerification(_PGS.CurrentProfile.EMailID);
						
						switch (result)
						{
							case 109:
								message = MultilingualManager.GetRegionalText("109", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								_PGS.CurrentProfile.Status = "logout";
								SignUpParent.SetActive(false);
								LoginParent.SetActive(true);
								if(!IsCloseButton && CloseLogin)
									CloseLogin.SetActive(false);
								_PGS.SaveLoginInformation();
								isResendVerification = false;
								break;
							
							case 309:
								message = MultilingualManager.GetRegionalText("309", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								_PGS.CurrentProfile.Status = "logout";
								SignUpParent.SetActive(false);
								LoginParent.SetActive(true);
								if(!IsCloseButton && CloseLogin)
									CloseLogin.SetActive(false);
								_PGS.SaveLoginInformation();
								isResendVerification = false;
								break;
							
							// Any other result code clears the form without a message.
							default:
								CreateProfile.FirstName = string.Empty;
								CreateProfile.LastName = string.Empty;
								CreateProfile.EMailID = string.Empty;
								CreateProfile.Password = string.Empty;
								CreateProfile.RetypePassword = string.Empty;
								_PGS.SaveLoginInformation();
								_PGS.IsProfileChangeCall = false;
								_PGS.IsProfileOn = false;
								isResendVerification = false;
								break;
						}
					}
				}
				
				// Runs whenever the flag was set, after any button and any result: it clears the
				// form, saves the profile, clears IsProfileChangeCall and IsProfileOn, and resets
				// the flag so the handler acts only once.
				CreateProfile.FirstName = string.Empty;
				CreateProfile.LastName = string.Empty;
				CreateProfile.EMailID = string.Empty;
				CreateProfile.Password = string.Empty;
				CreateProfile.RetypePassword = string.Empty;
				_PGS.SaveLoginInformation();
				_PGS.IsProfileChangeCall = false;
				_PGS.IsProfileOn = false;
				isResendVerification = false;
			}
		}
	}
}
