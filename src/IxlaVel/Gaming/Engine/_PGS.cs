/*
 * Starts the game from a scene object. Awake copies inspector settings into static fields and
 * picks the portrait or landscape profile scene. Start sets the encryption switch, key, cursor and
 * keyboard camera offsets from the camera's aspect, then restores the saved profile. A profile
 * whose Status is LOGIN skips the login form through GotoGame, which logs analytics and then
 * either plays the promo video or calls LoadMenu. LoadMainGame loads the player's progress, merges
 * the configured lists into it, saves it back and loads the next scene. Each Save/Load pair
 * serializes one shared static object to XML, encrypts it when IsEncrypt is on, and stores it
 * under a fixed key or one built from the email.
 */
using System;
using System.Collections.Generic;
using ZalraVio.Gaming.Engine;
using Prime31;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    // SuperClass for Project Game Start
    public abstract class _PGS : MonoBehaviour
    {
        #region Instance Variable
        // Global Variables
        public Camera Cam;
        public string VideoName;
        /// <summary>
        /// Copied into IsLoginFormAllowed in Awake, where it decides whether LoadMenu shows the
        /// profile scene.
        /// </summary>
        public bool IsLoginSystem = true;
        public bool IsEncryptDataFile = true;
        /// <summary>
        /// Copied into SecurityKey in Start; every Encrypt and Decrypt call here uses that static
        /// copy, not this field.
        /// </summary>
        public string EncryptionKey ="ENCRYPTION_KEY_PLACEHOLDER";
        /// <summary>
        /// Copied into VideoType in Awake; GotoGame also reads this instance field directly, and
        /// NONE turns off the video branch.
        /// </summary>
        public SplashType PromoType = SplashType.NONE;
        public string NextScene = string.Empty;
        /// <summary>
        /// Start copies only the first character of this string into Cursor.
        /// </summary>
        public string CursorChar="_";
        /// <summary>
        /// Start copies this into ClickClipNo and TouchSoundClipNo into TouchClipNo.
        /// </summary>
        public int ClickSoundClipNo=-1;
        public int TouchSoundClipNo=-1;
        public const float CURSOR_SPEED = 0.8f;
        /// <summary>
        /// Holds GotoGame's roll from Random.Range(0, 4).
        /// </summary>
        private int videoLoad;
        private int count;
        #endregion Instance Variable

        #region Static Variable

        /// <summary>
        /// LoadLoginInformation replaces this when it finds a stored profile. Its EMailID builds
        /// the key for the player's progress, so it must be loaded before Load or
        /// SavePlayerPreferences runs.
        /// </summary>
        public static Profile CurrentProfile = new Profile();
        /// <summary>
        /// Every LoadPlayerPreferences call replaces this object, so a reference taken before a
        /// load points at the discarded instance.
        /// </summary>
        public static global::PlayerPreferance PlayerProgress = new global::PlayerPreferance();
        public static InAppInfo InAppData = new InAppInfo();
        /// <summary>
        /// Start overwrites this from IsEncryptDataFile; before that, saves and loads encrypt.
        /// </summary>
        public static bool IsEncrypt = true;
        public static string PromoFileName = string.Empty;
        public static string SceneToLoad = string.Empty;
        public static string Language = string.Empty;
        public static string SysLanguage = string.Empty;
        public static string IPAddress = string.Empty;
        public static string MACAddress = string.Empty;
        public static string Country = string.Empty;
        public static string DeviceToken = string.Empty;

        public static bool IsFBLoaded = false;
        public static bool IsUIAccess = true;
        public static bool IsLoginForScreen = false;
        public static bool IsProfileChangeCall = false;
        public static bool IsLoadGame = false;
        public static bool IsProfileOn = false;
        public static string SceneName = string.Empty;
        /// <summary>
        /// Start sets this from the camera aspect, whereas Awake picks SceneName from the screen
        /// size.
        /// </summary>
        public static bool IsLandscape = false;
        /// <summary>
        /// alertButtonClicked acts only while this is true, and clears it on an OK or Cancel
        /// answer.
        /// </summary>
        public static bool IsInReview= false;
        //Global Data
        public static float MainAspectRatio;
        public static SplashType VideoType = SplashType.NONE;
        public static ProfileSettings PSettings ;
        public static string BundleIdentifier;
        public static string ApplicationName;
        public static string ApplicationURL;
        public static string ApplicationID;
        public static string SupportEMail;
        public static string SecurityKey;
        public static char Cursor;
        public static int ClickClipNo;
        public static int TouchClipNo;
        /// <summary>
        /// Start sets this for the three portrait ratios and 1.775; the 1.5 and 1.333 cases leave
        /// it unchanged, 0 unless something set it before.
        /// </summary>
        public static float CamYOffsetKeyboard;
        public static float CamYKeyboard;
        public static string[] InAppIDS;
        public static bool IsLoginFormAllowed;
        public static string MLProfileMessageBoxTitle;
        #endregion Static Variable

        #region Private Function
        /// <summary>
        /// Unity runs this before Start, so these statics are ready when Start calls GotoGame and
        /// LoadMenu. A width less than the height picks the portrait scene; a square or wider
        /// screen, such as 1920x1080, picks the landscape one.
        /// </summary>
        void Awake()
        {
            if (Screen.width < Screen.height)
            {
                SceneName = "ProfileUI";
            }
            else
            {
                SceneName = "ProfileUILandscape";
            }
            PromoFileName = VideoName;
            VideoType = PromoType;
            SceneToLoad = NextScene;
           // Cam must be assigned, because Start reads its aspect again.
           MainAspectRatio=Cam.aspect;
            IsLoginFormAllowed = IsLoginSystem;
        }
        /// <summary>
        /// The order matters here. IsEncrypt and SecurityKey are set before LoadLoginInformation so
        /// the profile is decrypted with this object's settings, and the profile must be loaded
        /// before its Status decides whether to skip the login form.
        /// </summary>
        void Start()
        {
            // Creates the Time preference as 0 only when it is absent, so a stored value is never
            // reset here.
            if (!PlayerPrefs.HasKey("Time"))
            {
                PlayerPrefs.SetFloat("Time", 0f);
            }
            IsEncrypt = IsEncryptDataFile;
            SecurityKey = EncryptionKey;
            // CursorChar must hold at least one character, or indexing the empty array throws.
            Cursor = CursorChar.ToCharArray()[0];
            ClickClipNo = ClickSoundClipNo;
            TouchClipNo = TouchSoundClipNo;

            // Matches on the rounded aspect as text, for example 9/16 = 0.5625 gives "0.562" or
            // "0.563", and 4/3 gives "1.333", with a point whatever the device's culture.
            // Unlisted ratios leave the keyboard offsets at 0 and IsLandscape unchanged.
            switch (((float)Math.Round(Cam.aspect, 3)).ToString(System.Globalization.CultureInfo.InvariantCulture))
            {
                case "0.562":
                case "0.563":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = -1.6f;
                    break;
                case "0.667":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = 1.9f;
                    break;
                case "0.75":
                    IsLandscape = false;
                    CamYKeyboard = -4.4f;
                    CamYOffsetKeyboard = 0f;
                    break;
                case "1.775":
                    IsLandscape = true;
                    CamYKeyboard = -21f;
                    CamYOffsetKeyboard = 9f;
                    break;
                // The 1.5 and 1.333 cases set only CamYKeyboard, so CamYOffsetKeyboard keeps its
                // previous value.
                case "1.5":
                    IsLandscape = true;
                    CamYKeyboard = -21.5f;
                    break;
                case "1.333":
                    IsLandscape = true;
                    CamYKeyboard = -20.66f;
                    break;
            }

            EtceteraAndroid.hideProgressDialog();
            LoadLoginInformation();

            // Every start reads the profile alerts' title, with the Language value from before
            // GotoGame forces it to "English".
            MLProfileMessageBoxTitle = MultilingualManager.GetRegionalText("PROFILE_MESSAGE_BOX_TITLE", Language).Message;

            // ToUpper makes the match ignore case, so a stored "login" or "Login" counts, while
            // the default "logout" does not.
            if (CurrentProfile.Status.ToUpper() == "LOGIN")
            {
                if (CurrentProfile.RegType == "Facebook")
                {
                    IsFBLoaded = true;
                }
                // IsLoadGame and, for Facebook registrations, IsFBLoaded are set before GotoGame
                // so the scenes it loads see them.
                IsLoadGame = true;
                GotoGame();
            }
            
        }
        // Application Pause
        void OnApplicationPause(bool isPause)
        {
        }
        void OnEnable()
        {
        }
        void OnDisable()
        {
        }

        /// <summary>
        /// Only the four OK spellings grant 200 coins and mark the game rated. Any text other than
        /// those and the two Cancel spellings leaves IsInReview set, so a later answer can still
        /// count.
        /// </summary>
        void alertButtonClicked(string text)
        {
            if (IsInReview)
            {
                if (text == "OK!" || text == "Ok!" || text == "OK" || text == "Ok")
                {
                    PlayerProgress.Coins += 200;
                    PlayerProgress.IsAleradyRated = true;
                    IsInReview = false;
                }
                if (text == "Cancel" || text == "CANCEL")
                {
                    IsInReview = false;
                }
            }

        }

        /// <summary>
        /// Builds one parameter dictionary and reuses it. It first holds Country, the forced
        /// Language and the device model for the Download and GameLaunch events, then is cleared
        /// and refilled with the weekday name for the Day event.
        /// </summary>
        void GotoGame()
        {
            count++;
            Language = "English";
            Dictionary<string, string> para = new Dictionary<string, string>();
            para.Add("Country", Country);
            para.Add("Language", Language);
            para.Add("Device", SystemInfo.deviceModel.ToString());
            // Download is logged once per stored profile: the flag is saved at once, so later
            // launches that load this profile skip the event.
            if (!CurrentProfile.IsDownloaded)
            {
                Prime31.FlurryAnalytics.logEvent("Download", para);
                CurrentProfile.IsDownloaded = true;
                SaveLoginInformation();
            }
            Prime31.FlurryAnalytics.logEvent("GameLaunch", para);
            para.Clear();
            para.Add("Day", DateTime.Now.DayOfWeek.ToString());
            Prime31.FlurryAnalytics.logEvent("Day", para);

            // The integer overload excludes its upper bound and returns 0 to 3. The promo video
            // therefore plays on about one launch in four when PromoType is not NONE; the other
            // launches go to LoadMenu.
            videoLoad = UnityEngine.Random.Range(0, 4);
            if (videoLoad == 0 && PromoType != SplashType.NONE)
            {
                Application.LoadLevel("VideoPlay");
            }
            else
            {
                LoadMenu();
            }

        }

        #endregion Private Function
        #region Public Function
        /// <summary>
        /// With the login form disabled, goes straight to LoadMainGame; otherwise it loads the
        /// profile scene picked in Awake.
        /// </summary>
        public static void LoadMenu()
        {
            if (!IsLoginFormAllowed)
            {
                LoadMainGame();
            }
            else
            {
                Application.LoadLevel(SceneName);
            }
        }
        /// <summary>
        /// The order matters here. LoadPlayerPreferences replaces PlayerProgress, so the merges
        /// must come after it. The save that follows then writes the merged lists back under the
        /// profile's email key before the next scene loads.
        /// </summary>
        public static void LoadMainGame()
        {
            MyDebug.Log("PGS::LoadMainGame => Loading User Info");
            LoadPlayerPreferences();
            MyDebug.Log("PGS::LoadMainGame => User Info Loaded");

            // Merges the configured entries into the lists restored from the save; entries already
            // stored are kept, not added again.
            PlayerProgress.Leaderboards.Add(LoadXML.LeaderBoardsInfo);
            PlayerProgress.Achievements.Add(LoadXML.AchievementsInfo);
            PlayerProgress.Missions.Add(LoadXML.MissionInfo);
            MyDebug.Log("PGS::LoadMainGame => Leaderboard Info Updated");
            // Posted once the merged lists are in place on the newly loaded PlayerProgress.
            NotificationCentre.PostNotification(null, "UserPrefrenceLoaded");

            MyDebug.Log("PGS::LoadMainGame => Updating Version Setting");
            
            SavePlayerPreferences();

            MyDebug.Log("PGS::LoadMainGame => Reading Ads Settings");
            // The service read is requested only when the restored or default progress has ads
            // turned on.
            if (PlayerProgress.IsShowAds)
            {
                NotificationCentre.PostNotification(null, "ReadXMLFromService");
            }
            MyDebug.Log("PGS::LoadMainGame => Ads Setting Reading Complete");

            MyDebug.Log("PGS::LoadMainGame => Updated Player info saved");
            IsProfileOn = false;
            // SceneToLoad holds the NextScene value copied in Awake.
            Application.LoadLevel(SceneToLoad);
        }
        // Review Game on Play Store
        public static void AskForReview(string message)
        {            
            EtceteraAndroid.askForReviewNow(ApplicationName, message, false);
        }

        // Get Feedback or Support from User
        public static void SendFeedback()
        {
 
        // This will direct E-Mail
            EtceteraAndroid.showEmailComposer(SupportEMail,ApplicationName + " | Support / Feedback / Question", string.Empty, true);
 
        }
        /// <summary>
        /// The web service's status code becomes the lookup key for the alert text; for example, a
        /// code of 3 looks up the key "3" in the current Language. The alert title is the one read
        /// in Start.
        /// </summary>
        public static void AskForSupport(string feedback)
        {
            string email = CurrentProfile.EMailID;
            // An empty first or last name still leaves the single space between the two parts.
            string name = CurrentProfile.FirstName + " " + CurrentProfile.LastName;
            string subject = ApplicationName ;

            int statusCode = _WebServiceManager.UserSupport(email, name, feedback, subject);
            string message = MultilingualManager.GetRegionalText(statusCode.ToString(), Language).Message;
            EtceteraAndroid.showAlert(MLProfileMessageBoxTitle, message, "OK!");
        }
        // Save Players Preferences.
        public static bool SavePlayerPreferences()
        {
            bool IsSaved = false;
            try
            {
                // Get string from XML Serialization
                string strPlayerData = string.Empty;
                strPlayerData = GameEngine.Serialize(typeof(global::PlayerPreferance), PlayerProgress, SerializationType.XML);

                if (IsEncrypt)
                {
                    strPlayerData = Encryption.Encrypt(strPlayerData, SecurityKey);
                }
                IsSaved = GameEngine.SavePlayerData(CurrentProfile.EMailID.Replace("@","+"), strPlayerData);
            }
            catch (Exception e)
            {
                // Any failure is logged and the app is asked to quit, yet this method still
                // returns false to its caller.
                Debug.LogError(e.Message + '\n' + e.Data);
                IsSaved = false;
                Application.Quit();
            }
            return IsSaved;
        }
        // Load Players Preferences.
        public static bool LoadPlayerPreferences()
        {
            // Returns true only when stored data was found and deserialized to a non-null object.
            // A missing record, a null result or any exception resets PlayerProgress to a fresh
            // default instead.
            bool IsLoaded = false;
            bool IsFound = false;
            string strData = string.Empty;
            try
            {
                IsFound = GameEngine.LoadPlayerData(CurrentProfile.EMailID.Replace("@", "+"), ref strData);
                
                // Decrypts only data that was actually found, using the current SecurityKey.
                if (IsEncrypt && IsFound)
                {
                    strData = Encryption.Decrypt(strData, SecurityKey);
                }

                if (IsFound)
                {
                    global::PlayerPreferance userData =
                        (global::PlayerPreferance)GameEngine.Deserialize(typeof(global::PlayerPreferance), strData, SerializationType.XML);
                    if (userData != null)
                    {
                        PlayerProgress = userData;
                        strData = string.Empty;
                        IsLoaded = true;
                    }
                    else{
                        PlayerProgress = new global::PlayerPreferance();
                    }
                }
                else{
                    PlayerProgress = new global::PlayerPreferance();
                    
                
                }
            }
            catch
            {
                IsLoaded = false;
                PlayerProgress = new global::PlayerPreferance();
            }
            return IsLoaded;
        }
        // Save Profile Data 
        public static bool SaveLoginInformation()
        {
            // Stores the profile under the fixed key "GameAnaxDetail", so every save and load of
            // the profile shares that one key whatever the email.
            bool IsSaved = false;
            try
            {
                // Get string from XML Serialization
                string strProfileData = string.Empty;
                strProfileData = GameEngine.Serialize(typeof(Profile), CurrentProfile, SerializationType.XML);

                if (IsEncrypt)
                {
                    strProfileData = Encryption.Encrypt(strProfileData, SecurityKey);
                }
                IsSaved = GameEngine.SavePlayerData("GameAnaxDetail", strProfileData);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + '\n' + e.Data);
                IsSaved = false;
                Application.Quit();
            }
            return IsSaved;
        }
        // Load Profile Data 
        public static bool LoadLoginInformation()
        {
            // Unlike LoadPlayerPreferences, an exception here leaves CurrentProfile as it was
            // instead of resetting it. A missing record or null result still replaces it with a
            // default Profile.
            bool IsLoaded = false;
            bool IsFound = false;
            string strData = string.Empty;
            try
            {
                IsFound = GameEngine.LoadPlayerData("GameAnaxDetail", ref strData);

                if (IsEncrypt && IsFound)
                {
                    strData = Encryption.Decrypt(strData, SecurityKey);
                }

                if (IsFound)
                {
                    Profile profileData =
                        (Profile)GameEngine.Deserialize(typeof(Profile), strData, SerializationType.XML);
                    if (profileData != null)
                    {
                        CurrentProfile = profileData;
                        strData = string.Empty;
                        IsLoaded = true;
                    }
                    else
                    {
                        CurrentProfile = new Profile();
                    }
                }
                else
                {
                    CurrentProfile = new Profile();
                }
            }
            catch
            {
                IsLoaded = false;
            }
            return IsLoaded;
        }
        #endregion Public Function
        #region Private Function
        private static bool SaveInAppInformation()
        {
            // Follows the same steps as SaveLoginInformation, with InAppData stored under the
            // fixed key "ExtraInfo".
            bool IsSaved = false;
            try
            {
                // Get string from XML Serialization
                string strInAppData = string.Empty;
                strInAppData = GameEngine.Serialize(typeof(InAppInfo), InAppData, SerializationType.XML);

                if (IsEncrypt)
                {
                    strInAppData = Encryption.Encrypt(strInAppData, SecurityKey);
                }
                IsSaved = GameEngine.SavePlayerData("ExtraInfo", strInAppData);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + '\n' + e.Data);
                IsSaved = false;
                Application.Quit();
            }
            return IsSaved;
        }

        private static bool LoadInAppInformation()
        {
            // As in LoadLoginInformation, an exception keeps the current InAppData, while a
            // missing record or null result gives a default InAppInfo.
            bool IsLoaded = false;
            bool IsFound = false;
            string strData = string.Empty;
            try
            {
                IsFound = GameEngine.LoadPlayerData("ExtraInfo", ref strData);

                if (IsEncrypt && IsFound)
                {
                    strData = Encryption.Decrypt(strData, SecurityKey);
                }

                if (IsFound)
                {
                    InAppInfo inAppData =
                        (InAppInfo)GameEngine.Deserialize(typeof(InAppInfo), strData, SerializationType.XML);
                    if (inAppData != null)
                    {
                        InAppData = inAppData;
                        strData = string.Empty;
                        IsLoaded = true;
                    }
                    else
                    {
                        InAppData = new InAppInfo();
                    }
                }
                else
                {
                    InAppData = new InAppInfo();
                }
            }
            catch
            {
                IsLoaded = false;
            }
            return IsLoaded;
        }
        #endregion Private Function
    }
}
