/*
 * Drives the profile screen: it shows the current profile's name, email and picture, lets the user
 * edit first and last name and change the password through the on-screen keyboard, and turns taps
 * on named colliders into actions. Update raycasts from ProfileCam on press to choose which text
 * field gets keyboard input and on release to run buttons such as confirm, cancel, log in and
 * close; each frame it then copies keyboard text into the static fields and the TextMeshes,
 * blinking a cursor and masking passwords. Confirm cleans the names and passwords, sends them
 * through the web service and writes accepted names back to _PGS.CurrentProfile before saving.
 * OnProfile and OffProfile open and close the screen, saving and restoring GameEngine.CurrentLayer
 * and posting notifications that disable and re-enable other buttons. GetPhoto downloads the
 * profile photo, or reloads a cached copy, into ProfilePictureMat.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;
using IxlaVel.Gaming.Engine;
using Prime31;

public class ProfileMainMenu : MonoBehaviour
{
	public Camera ProfileCam;
	public TextMesh TMFirstName;
	public TextMesh TMLastName;
	public TextMesh TMOldPassword;
	public TextMesh TMNewPassword;
	public TextMesh TMRetypePassword;
	public TextMesh TMProfileName;
	public TextMesh TMProfileEmailId;
	/// <summary>
	/// Index 0 is applied to a password field left empty when its keyboard closes, with eight
	/// asterisks as a placeholder; index 1 is applied when the field is tapped or closes holding
	/// text.
	/// </summary>
	public Material[] FontMat = new Material[2];
	public GameObject Profile;
	public GameObject GroupProfileInfo;
	public GameObject GroupEditProfileInfo;
	public GameObject ButtonEditProfile;
	public GameObject ButtonChangeProfile;
	public GameObject ButtonSignUp;
	public GameObject ButtonLogin;
	public GameObject ProfileDialogBox;
	public GameObject PInfoCloseButton;
	public GameObject PInfoEditCloseButton;
	public TextMesh TMDialogBoxText;
	public Material ProfilePictureMat;
	public Texture2D DefaultProfilePic;
	/// <summary>
	/// When false, every path that shows a profile group also hides both close buttons; when true
	/// they keep whatever state the scene gave them.
	/// </summary>
	public bool IsCloseButton = false;
	/// <summary>
	/// Raised by OffProfile before the groups are hidden, and only when something has subscribed.
	/// </summary>
	public static event Action CloseButtonCall;
	
	public TextMesh MLEditProfileButton;
	public TextMesh MLChangeProfileButoon;
	public TextMesh MLSignupButton;
	public TextMesh MLLoginButton;
	public TextMesh MLEditProfileTitle;
	public TextMesh MLChangePasswordText;
	public TextMesh MLOldPasswordHeading;
	public TextMesh MLNewPasswordHeading;
	public TextMesh MLRetypePasswordHeading;
	public TextMesh MLConfirmHeading;
	public TextMesh MLCancelHeading;
	public TextMesh MLAlertBackButton;
	public TextMesh MLAlertProceedButton;
	
	//InputMode
	private bool isMoveScreen =  false;
	/// <summary>
	/// Focus flags for the five text fields. The press handler clears all of them before setting
	/// one, so at most one field takes keyboard input at a time.
	/// </summary>
	private bool isOldPassword = false;
	private bool isNewPassword = false;
	private bool isRetypeNewPassword = false;
	private bool isFirstName = false;
	private bool isLastName = false;
	/// <summary>
	/// Rebuilt from empty on every frame that a password field has focus, with one asterisk per
	/// typed character.
	/// </summary>
	private string passwordMask = string.Empty;
	private Ray ray;
	private RaycastHit hit;
	private TouchScreenKeyboard keyboard;
	
	/// <summary>
	/// Static, so they are shared by every instance. A non-empty FirstName or LastName tells
	/// Confirm that a name field was touched during this edit, which is the only case in which a
	/// name update is sent.
	/// </summary>
	public static string FirstName = string.Empty;
	public static string LastName = string.Empty;
	public static string OldPassword = string.Empty;
	public static string NewPassword = string.Empty;
	public static string RetypePassword = string.Empty;
		
	private static ProfileMainMenu instance;
	/// <summary>
	/// Time of the last cursor toggle or field tap; the blink logic in Update compares it with the
	/// current UTC time.
	/// </summary>
	private DateTime cursorDateTime;
	private bool isCursor;
	/// <summary>
	/// Target local Y of the camera while isMoveScreen is set. Password fields use CamYKeyboard
	/// minus CamYOffsetKeyboard, a different height from the name fields.
	/// </summary>
	private float camYOffset;
	/// <summary>
	/// Layer that was active before OnProfile switched to "Profile"; OffProfile puts it back.
	/// </summary>
	private string lastLayer;
	private static string message = string.Empty;
	private static int statusCode = -1;
	/// <summary>
	/// Returns the instance set by Start. If no instance exists yet, it creates a new GameObject
	/// named ProfileMainMenu and adds this component to it.
	/// </summary>
	public static ProfileMainMenu Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameObject("ProfileMainMenu").AddComponent<ProfileMainMenu>();
			}
			return instance;
		}
	}
	// Use this for initialization
	void Start ()
	{
		// Overwrites any instance made earlier by the Instance getter, so later calls get the
		// scene's configured component.
		instance = this;
		ProfileDialogBox.SetActive(false);
		
		// The status check ignores case, so "Logout" and "LOGOUT" also count as a guest.
		if(_PGS.CurrentProfile.Status.ToLower() != "logout")
		{
			TMProfileName.text = _PGS.CurrentProfile.FirstName+" "+_PGS.CurrentProfile.LastName ;
			TMProfileEmailId.text = _PGS.CurrentProfile.EMailID;	
		}
		else
		{
			TMProfileName.text 		= "Guest";
			TMProfileEmailId.text 	= string.Empty;
		}
		
		TMFirstName.text = _PGS.CurrentProfile.FirstName;
		TMLastName.text = _PGS.CurrentProfile.LastName; 

		// Hides the native text box above the keyboard, so typed text is seen only through the
		// TextMeshes, with the cursor and the masking that Update applies.
		TouchScreenKeyboard.hideInput = true;

		// A remote photo is fetched only for a Facebook registration that is not logged out; every
		// other case shows DefaultProfilePic.
		if(_PGS.CurrentProfile.RegType != "Facebook" || _PGS.CurrentProfile.Status.ToLower() == "logout")
		{
			ProfilePictureMat.mainTexture = DefaultProfilePic;		
		}
		else
		{
			StartCoroutine(GetPhoto(_PGS.CurrentProfile.PhotoUrl));
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
			// Only colliders within 100 units of the camera along the ray are hit.
			if(Physics.Raycast(ray, out hit, 100))
			{
				string tapButtonName = hit.collider.name;
				
				// passwordMask holds the row of asterisks for the password being typed. Writing it
				// back here drops the cursor glyph from the masked text when focus leaves the
				// field.
				if(isOldPassword)
				{
					TMOldPassword.text = passwordMask;
					passwordMask = string.Empty;
				}					    
				if(isNewPassword)
				{
					TMNewPassword.text = passwordMask;
					passwordMask = string.Empty;
				}
				if(isRetypeNewPassword) 
				{
					TMRetypePassword.text = passwordMask;
					passwordMask = string.Empty;
				}
				
				// Strips the cursor glyph from both ends of the name fields so it never stays in
				// the text once focus moves.
				TMFirstName.text = TMFirstName.text.Trim(_PGS.Cursor);
				TMLastName.text = TMLastName.text.Trim(_PGS.Cursor);

				// Any press that hits a collider ends the current edit, even a press outside the
				// fields; the switch below then gives focus to at most one field.
				isFirstName = false;
				isLastName = false;
				isOldPassword = false;
				isNewPassword = false;
				isRetypeNewPassword = false;
				
				switch (tapButtonName)
				{	
					case "BGFName":
					_SFXController.AudioPlaySFX( _PGS.TouchClipNo );
					cursorDateTime = DateTime.UtcNow;
					isFirstName = true; 
					// The fifth argument is the secure flag: false here for names, true for the
					// password fields further down.
					keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
						if(!string.IsNullOrEmpty(TMFirstName.text))
						{
							// Seeds the keyboard with the shown name and also stores it in
							// FirstName, which makes Confirm treat the name as edited.
							keyboard.text = FirstName = TMFirstName.text;
						}
					isMoveScreen = true;
					camYOffset = _PGS.CamYKeyboard;
						break;
						
					case "BGLName":
					_SFXController.AudioPlaySFX( _PGS.TouchClipNo );
					cursorDateTime = DateTime.UtcNow;
					isLastName = true;
					keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
						if(!string.IsNullOrEmpty(TMLastName.text))
						{
							keyboard.text = LastName = TMLastName.text;
						}
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard;
						break;

					case "BGOPassword":
						_SFXController.AudioPlaySFX( _PGS.TouchClipNo );
						cursorDateTime = DateTime.UtcNow;
						isOldPassword = true;
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						// Every tap on a password field starts from an empty display, and the
						// static password is replaced with the new keyboard text on the next
						// frame.
						TMOldPassword.text = string.Empty;
						TMOldPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
						break;
						
					case "BGNPassword":
						_SFXController.AudioPlaySFX( _PGS.TouchClipNo );
						cursorDateTime = DateTime.UtcNow;
						isNewPassword = true;
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						TMNewPassword.text = string.Empty;
						TMNewPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
						break;
			
					case "BGRTNPassword":
						_SFXController.AudioPlaySFX( _PGS.TouchClipNo );
						cursorDateTime = DateTime.UtcNow;
						isRetypeNewPassword = true;
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						TMRetypePassword.text = string.Empty;
						TMRetypePassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
						break;
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100))
			{
				string tapButtonName = hit.collider.name;
				switch (tapButtonName)
				{
					// Only opens a dialog with message 107 or 108. The switch to another account
					// happens on "05_Proceed", and "04_Back" closes the dialog.
					case "05_ChangeProfile":
					_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						if(_PGS.CurrentProfile.Status.ToLower() != "logout")
						{
							message = MultilingualManager.GetRegionalText("107", _PGS.Language).Message ;
						}
						else
						{
							message = MultilingualManager.GetRegionalText("108", _PGS.Language).Message ;
						}

						TMDialogBoxText.text = message;
						ProfileDialogBox.SetActive(true);
						break;
						
					case "04_EditProfile":
					_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						// Clearing both names means Confirm will skip the name update unless a
						// name field is tapped during this edit.
						FirstName =  LastName = string.Empty;
                        
						TMFirstName.text = _PGS.CurrentProfile.FirstName;
						TMLastName.text = _PGS.CurrentProfile.LastName;
						
						isMoveScreen = false;
						if(keyboard != null)
						{
							keyboard.active = false;
						}
						GroupProfileInfo.SetActive(false);
						GroupEditProfileInfo.SetActive(true);
						
						if(!IsCloseButton)
						{
							PInfoCloseButton.SetActive(false);
							PInfoEditCloseButton.SetActive(false);
						}
						break;
						
					case "11_Cancel":
					_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						TMFirstName.text = _PGS.CurrentProfile.FirstName;
						TMLastName.text = _PGS.CurrentProfile.LastName;
						FirstName =  LastName = string.Empty;
						if(keyboard != null)
						{
							keyboard.active = false;
						}
						GroupEditProfileInfo.SetActive(false);
						GroupProfileInfo.SetActive(true);

						if(!IsCloseButton)
						{
							PInfoCloseButton.SetActive(false);
							PInfoEditCloseButton.SetActive(false);
						}
						
						ButtonLogin.SetActive(false);
						ButtonSignUp.SetActive(false);
						break;
						
					// Validates and submits the name and password edits in one pass, shows the
					// result alerts, and then returns to the info group if nothing failed.
					case "10_Confirm":
					{
						_SFXController.AudioPlaySFX( _PGS.ClickClipNo );

						if(keyboard != null)
						{
							keyboard.active = false;
						}

						bool success = true;
						// Reset so a code from an earlier confirm cannot leak into this one.
						statusCode = -1;
						
						// A name that is blank after trimming stops the whole confirm with an
						// alert. The return leaves Update for this frame, so the dialog, camera
						// and keyboard handling below are skipped until the next frame.
						if(string.IsNullOrEmpty(TMFirstName.text.Trim()))
						{
							message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");	
							return;
						}
						if(string.IsNullOrEmpty(TMLastName.text.Trim()))
						{
							message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");	
							return;
						}
						// The server call runs only if at least one name field was touched since
						// the edit screen opened.
						if(!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
						{
							FirstName = TMFirstName.text;
							LastName = TMLastName.text;
							
							// Removes every character whose code is above 255 and steps i back so
							// the character that slides into that index is checked too. For
							// example, "Zoë☺" becomes "Zoë": ë is 235 and is kept, ☺ is 9786 and
							// is removed.
							for (int i = 0; i < FirstName.Length; i++)
							{
								if(Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
								{
									FirstName = FirstName.Remove(i,1);
									i--;
								}								
							}
							for (int i = 0; i < LastName.Length; i++)
							{
								if(Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
								{
									LastName = LastName.Remove(i,1);
									i--;
								}
								
							}
							
							if(GameEngine.IsInternetConnection())
							{
								statusCode = ZalraVio.Gaming.Engine._WebServiceManager.UpdateProfile( FirstName, LastName, _PGS.CurrentProfile.EMailID, _PGS.CurrentProfile.UserID);
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								
								// Only status 302 marks the name update as failed; any other code
								// still shows its regional text and leaves success true.
								if(statusCode == 302)
								{
									success = false;							
								}
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");	
							}
							else
							{
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, "Internet Connection Not Available", "OK!");	
								success = false;						
							}
							// Cleared after the call, so a later confirm will not resend the names
							// unless a name field is tapped again.
							FirstName = string.Empty;
						LastName = string.Empty;
							
						}

						// Also true when the names were not touched, so the TextMesh text is
						// copied into the profile and saved in that case as well.
						if(success)
						{
							// The profile takes the TextMesh text, not the cleaned statics, so the
							// same filter over 255 runs again here.
							_PGS.CurrentProfile.FirstName = TMFirstName.text;
							_PGS.CurrentProfile.LastName = TMLastName.text;

							for (int i = 0; i < _PGS.CurrentProfile.FirstName.Length; i++)
							{
								if(Convert.ToInt32(_PGS.CurrentProfile.FirstName.ToCharArray()[i]) > 255)
								{
									_PGS.CurrentProfile.FirstName = _PGS.CurrentProfile.FirstName.Remove(i,1);
									i--;
								}								
							}
							for (int i = 0; i < _PGS.CurrentProfile.LastName.Length; i++)
							{
								if(Convert.ToInt32(_PGS.CurrentProfile.LastName.ToCharArray()[i]) > 255)
								{
									_PGS.CurrentProfile.LastName = _PGS.CurrentProfile.LastName.Remove(i,1);
									i--;
								}
								
							}
							TMProfileName.text = _PGS.CurrentProfile.FirstName+" "+_PGS.CurrentProfile.LastName ;
							_PGS.SaveLoginInformation();
						}

						// A password change is tried only when all three password fields hold
						// text.
						if(!string.IsNullOrEmpty(OldPassword) && !string.IsNullOrEmpty(NewPassword) && !string.IsNullOrEmpty(RetypePassword))
						{
							for (int i = 0; i < OldPassword.Length; i++)
							{
								if(Convert.ToInt32(OldPassword.ToCharArray()[i]) > 255)
								{
									OldPassword = OldPassword.Remove(i,1);
									i--;
								}								
							}
							for (int i = 0; i < NewPassword.Length; i++)
							{
								if(Convert.ToInt32(NewPassword.ToCharArray()[i]) > 255)
								{
									NewPassword = NewPassword.Remove(i,1);
									i--;
								}
								
							}
							for (int i = 0; i < RetypePassword.Length; i++)
							{
								if(Convert.ToInt32(RetypePassword.ToCharArray()[i]) > 255)
								{
									RetypePassword = RetypePassword.Remove(i,1);
									i--;
								}
								
							}
							// The comparison runs after cleaning, so two entries that differ only
							// in characters above 255 count as equal.
							if(NewPassword == RetypePassword)
							{
								// New passwords must match the RGXPassword pattern from
								// _ProfileSettings before any request is sent.
								if(!_ProfileSettings.RGXPassword.IsMatch(NewPassword))
								{
									message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
								}
								else
								{	
									if(GameEngine.IsInternetConnection())
									{
										statusCode = ZalraVio.Gaming.Engine._WebServiceManager.ChangePassword( _PGS.CurrentProfile.EMailID, OldPassword, NewPassword,_PGS.CurrentProfile.UserID);
										message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
										
										// Only status 103 counts as a successful change. On
										// success all three statics are cleared; on any other code
										// they keep their values.
										if(statusCode != 103)
										{
											success = false;
										}
										else
										{
											OldPassword = string.Empty;
											NewPassword = string.Empty;
											RetypePassword = string.Empty;
										}
									}
									else
									{
										message = "Internet Connection Not Available";
										success = false;						
									}
								}
							}
							else
							{
								success = false;
								message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
							}
							// One alert reports whichever password outcome set message: mismatch,
							// pattern, connection or server response.
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");	
						}
						
						// On success it leaves edit mode and applies the same button layout as
						// OnProfile for logged-in and guest profiles.
						if(success)
						{
							FirstName = string.Empty;
							LastName = string.Empty;
							OldPassword = string.Empty;
							NewPassword = string.Empty;
							RetypePassword = string.Empty;

							GroupEditProfileInfo.SetActive(false);
							GroupProfileInfo.SetActive(true);

							if(!IsCloseButton)
							{
								PInfoCloseButton.SetActive(false);
								PInfoEditCloseButton.SetActive(false);
							}

                            if (_PGS.CurrentProfile.Status.ToLower() != "logout")
							{
								ButtonSignUp.SetActive(false);
								ButtonLogin.SetActive(false);
								if(_PGS.CurrentProfile.RegType != "EMail")
								{
									ButtonEditProfile.SetActive(false);
									// Sets the change-profile button's local X to 0 and keeps its
									// Y and Z, because the edit button is hidden.
									ButtonChangeProfile.transform.localPosition = new Vector3 ( 0,ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
								}
							}
							else
							{
								ButtonEditProfile.SetActive(false);
								ButtonChangeProfile.SetActive(false);
							}

						}
					}
						// Reached after every confirm that was not cut short by a blank name,
						// whether or not it succeeded.
						ProfileDialogBox.SetActive(false);
						break;
						
					// Logs the profile out, flags a profile change, forces the photo to be fetched
					// again, saves, and reloads _PGS.SceneName.
					case "05_Proceed":
					_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						_PGS.IsLoginForScreen = false;
						_PGS.CurrentProfile.Status = "logout";
                    	_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.SaveLoginInformation();
                    				
						Application.LoadLevel(_PGS.SceneName);
						break;
						
					case "04_Back":
					_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						ProfileDialogBox.SetActive(false);
						break;
						
					// Same steps as "05_Proceed".
					case "07_Log In":
					_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						_PGS.IsLoginForScreen = false;
						_PGS.CurrentProfile.Status = "logout";
                    	_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.SaveLoginInformation();
                    				
						    Application.LoadLevel(_PGS.SceneName);
						break;
						
					// Differs from log in only in setting IsLoginForScreen to true.
					case "06_Sign Up":
					_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						_PGS.IsLoginForScreen = true;	
						_PGS.CurrentProfile.Status = "logout";
                    	_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.SaveLoginInformation();                    				
						    Application.LoadLevel(_PGS.SceneName);
						break;
						
					case "08_CloseButton":
					case "12_CloseButton":
						_SFXController.AudioPlaySFX( _PGS.ClickClipNo );
						// Close is ignored while the confirmation dialog is open.
						if(ProfileDialogBox.activeSelf)
						{
							return;
						}
						if(keyboard != null)
						{
							keyboard.active = false;
						}
						OffProfile();
						break;
				}
			}
		}


		// Moves the camera 25% of the remaining distance each frame, so the speed depends on the
		// frame rate. For example, going from 0 toward a target of -2 gives -0.5, then -0.875,
		// then about -1.16.
		if(isMoveScreen)
		{
			ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x, 
                                                             Mathf.Lerp(ProfileCam.transform.localPosition.y, camYOffset, 0.250f), 
                                                             ProfileCam.transform.localPosition.z);
		}
		else if(!isMoveScreen)
		{
			// Without keyboard focus the camera eases back toward local Y 0 at the same 25% per
			// frame.
			ProfileCam.transform.localPosition = Vector3.Lerp(ProfileCam.transform.localPosition, 
                                                              new Vector3(ProfileCam.transform.localPosition.x, 
                                                                          0, 
                                                                          ProfileCam.transform.localPosition.z), 
                                                              0.250f);
		}
		
		// Toggles the cursor every 0.8 s. Tapping a field resets cursorDateTime, so the cursor phase
		// restarts on every tap.
		if(cursorDateTime.AddSeconds(_PGS.CURSOR_SPEED) < DateTime.UtcNow)
		{
			isCursor = !isCursor;	
			cursorDateTime = DateTime.UtcNow;
		}
		
		// While the keyboard is open the text is capped at 15 characters by cutting the keyboard's
		// own text, so the extra characters are dropped at the source.
		if(isFirstName && keyboard.active)
		{
			if(keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0,15);
			}	
			
			FirstName = keyboard.text;			
			if(isCursor)
			{
				TMFirstName.text = FirstName + _PGS.Cursor;
			}
			else
			{
				TMFirstName.text = FirstName;
			}
		}
		
		// When the keyboard finishes, the final text is shown without the cursor and focus and the
		// camera offset are released.
		if(isFirstName && keyboard.done)
		{	
			string typedText = keyboard.text;	
			TMFirstName.text = typedText;	
			FirstName = typedText;
			isFirstName = false;
			isMoveScreen = false;
		}
			
		if(isLastName && keyboard.active)
		{
			if(keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0,15);
			}	
			
			LastName = keyboard.text;
			
			if(isCursor)
			{
				
				TMLastName.text = LastName + _PGS.Cursor;
			}
			else
			{
				TMLastName.text = LastName;
			}
		}
		
		if(isLastName && keyboard.done)
		{	
			string typedText = keyboard.text;	
			TMLastName.text = typedText;				
			LastName = typedText;
			isLastName = false;
			isMoveScreen = false;
		}
		
		// Clears the display and mask first, because both are rebuilt from the full keyboard text
		// on each frame.
		if(isOldPassword && keyboard.active)
		{
			TMOldPassword.text = string.Empty;
			passwordMask = string.Empty;
			
			if(keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0,15);
			}	
			
			OldPassword = keyboard.text;
			
			for (int i = 0; i < OldPassword.Length; i++)
			{
				passwordMask += "*"; 
			}
			
			if(isCursor)
			{
				TMOldPassword.text = passwordMask + _PGS.Cursor;
			}
			else
			{
				TMOldPassword.text = passwordMask;
			}
		}
		
		if(isOldPassword && keyboard.done)
		{		
			OldPassword = keyboard.text;	
			
			isOldPassword = false;
			isMoveScreen = false;
			
			
			// An empty result shows eight placeholder asterisks in FontMat[0]; otherwise one
			// asterisk per character in FontMat[1].
			if(string.IsNullOrEmpty(keyboard.text))
			{
				TMOldPassword.text = "********";
				TMOldPassword.gameObject.GetComponent<Renderer>().material = FontMat[0];
			}
			else
			{
				TMOldPassword.text = new string('*', keyboard.text.Length);
				TMOldPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
			}
		}
		
		if(isNewPassword && keyboard.active)
		{
			TMNewPassword.text = string.Empty;
			passwordMask = string.Empty;
			
			if(keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0,15);
			}	
			
			NewPassword = keyboard.text;
			for (int i = 0; i < NewPassword.Length; i++)
			{
				passwordMask += "*"; 
			}
			
			if(isCursor)
			{
				TMNewPassword.text = passwordMask + _PGS.Cursor;
			}
			else
			{
				TMNewPassword.text = passwordMask;
			}

		}
		
		if(isNewPassword && keyboard.done)
		{
			NewPassword = keyboard.text;
		
			isNewPassword = false;
			isMoveScreen = false;
			
			if(string.IsNullOrEmpty(keyboard.text))
			{
				TMNewPassword.text = "********";
				TMNewPassword.gameObject.GetComponent<Renderer>().material = FontMat[0];
			}
			else
			{
				TMNewPassword.text = new string('*', keyboard.text.Length);
				TMNewPassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
			}
		}
		
		if(isRetypeNewPassword && keyboard.active)
		{
			TMRetypePassword.text = string.Empty;
			passwordMask = string.Empty;
			
			if(keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0,15);
			}	
			RetypePassword = keyboard.text;
			
			for (int i = 0; i < RetypePassword.Length; i++)
			{
				passwordMask += "*"; 
			}
			
			if(isCursor)
			{
				TMRetypePassword.text = passwordMask + _PGS.Cursor;
			}
			else
			{
				TMRetypePassword.text = passwordMask;
			}
		}
		
		if(isRetypeNewPassword && keyboard.done)
		{
			RetypePassword = keyboard.text;
			isRetypeNewPassword = false;
			isMoveScreen = false;

			if(string.IsNullOrEmpty(keyboard.text))
			{
				TMRetypePassword.text = "********";
				TMRetypePassword.gameObject.GetComponent<Renderer>().material = FontMat[0];
			}
			else
			{
				TMRetypePassword.text = new string('*', keyboard.text.Length);
				TMRetypePassword.gameObject.GetComponent<Renderer>().material = FontMat[1];
			}
		}

		// Closing the keyboard by any means, not only through done, sends the camera back to Y 0.
		if(keyboard != null)
		{
			if(!keyboard.active)
			{
				isMoveScreen = false;
			}
		}
	}
	
	public void OffProfile()
	{
        // Does nothing, apart from logging, when _PGS.IsLoginFormAllowed is false; OnProfile has
        // the same guard.
        if (!_PGS.IsLoginFormAllowed)
        {
            MyDebug.Log("Login Screen not Allowd from PGS...., Please set value in Editor mode");
            return;
        }
        if(CloseButtonCall != null)
        {
            CloseButtonCall();
        }
        GroupProfileInfo.SetActive(false);
        GroupEditProfileInfo.SetActive(false);
        ProfileDialogBox.SetActive(false);
        _PGS.IsProfileOn = false;
        
        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "EnableButtons"));

        // Restores the layer that OnProfile saved, so OffProfile is meant to follow OnProfile.
        GameEngine.CurrentLayer = lastLayer;
	}
	
	public void OnProfile()
	{
        if (!_PGS.IsLoginFormAllowed)
        {
            MyDebug.Log("Login Screen not Allowd from PGS...., Please set value in Editor mode");
            return;
        }

        _PGS.IsProfileOn = true;
        
        // Saved before switching so OffProfile can restore it; the DisableButtons notification
        // pairs with EnableButtons in OffProfile.
        lastLayer = GameEngine.CurrentLayer;
        GameEngine.CurrentLayer = "Profile";
        NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "DisableButtons"));
                    	
		GroupProfileInfo.SetActive(true);

		if(!IsCloseButton)
		{
			PInfoCloseButton.SetActive(false);
			PInfoEditCloseButton.SetActive(false);
		}

		// Logged-in profiles show their name and email and lose the sign-up and log-in buttons,
		// and only EMail registrations keep the edit button. Guests see "Guest" and lose both the
		// edit and change buttons.
		if(_PGS.CurrentProfile.Status.ToLower() != "logout")
		{
			TMProfileName.text = _PGS.CurrentProfile.FirstName+" "+_PGS.CurrentProfile.LastName ;
			TMProfileEmailId.text = _PGS.CurrentProfile.EMailID;
			
			ButtonSignUp.SetActive(false);
			ButtonLogin.SetActive(false);
			if(_PGS.CurrentProfile.RegType != "EMail")
			{
				ButtonEditProfile.SetActive(false);
				ButtonChangeProfile.transform.localPosition = new Vector3 ( 0,ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
			}
		}
		else
		{
			TMProfileName.text 		= "Guest";
			TMProfileEmailId.text 	= string.Empty;
			ButtonEditProfile.SetActive(false);
			ButtonChangeProfile.SetActive(false);
		}
	}
	
	public IEnumerator GetPhoto(string url)
	{
		// The first download writes the bytes to ProfilePhoto.jpg under persistentDataPath, saves
		// that path and the URL, marks the photo as downloaded, and then reads the file back to
		// build the texture. Later calls skip the download and load the cached file.
		if(!_PGS.CurrentProfile.IsPhotoDownloaded)
		{
			using WWW www = new WWW(url);
	        yield return www;
	        if (string.IsNullOrEmpty(www.error))
	        {			        
				// The file is written before the profile is saved, so IsPhotoDownloaded is only
				// stored once a file exists.
				System.IO.File.WriteAllBytes(Application.persistentDataPath + "/ProfilePhoto.jpg", www.bytes);
				_PGS.CurrentProfile.PhotoPath = Application.persistentDataPath + "/ProfilePhoto.jpg";
				_PGS.CurrentProfile.PhotoUrl = url;
				_PGS.CurrentProfile.IsPhotoDownloaded = true;
			    _PGS.SaveLoginInformation();
	            // Get and use texture here
	            Texture2D tex = new Texture2D(0, 0);
				byte[] imageData = System.IO.File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
				if(imageData != null)
				{
	            	tex.LoadImage(imageData);
					ProfilePictureMat.mainTexture = tex;
				}
	        }
			else
			{
				// On a download error the profile stays unchanged and the current material texture
				// is kept.
				MyDebug.Log("ProfileMainMenu::GetPhoto => Error: " + www.error);
			}
		}
		else
		{
            // Get and use texture here
            Texture2D tex = new Texture2D(0, 0);
			byte[] imageData = System.IO.File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
			if(imageData != null)
			{
            	tex.LoadImage(imageData);
				ProfilePictureMat.mainTexture = tex;
			}
		}
	}
}
