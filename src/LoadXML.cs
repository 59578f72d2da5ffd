/*
 * Loads the game's XML configuration from a Resources text asset and spreads it into static fields
 * that the rest of the game reads. Start calls LoadXMLInitializers, which deserializes the asset
 * into XmlInfo. Start then copies app identity values into _PGS, sorts ad network and social
 * entries into named slots, and takes the in-app, leaderboard, achievement and mission lists.
 * Finally it may start an analytics session and builds _PGS.InAppIDS. The statics start as empty
 * objects and lists, so readers see non-null defaults until Start replaces them.
 */
using UnityEngine;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

public class LoadXML : MonoBehaviour 
{
	private static string currentConfigurations = string.Empty;

	static public IxlaVel.Gaming.Engine.Config.Configurations XmlInfo = new IxlaVel.Gaming.Engine.Config.Configurations();
	static public string AdsAppCode = string.Empty;
	static public List<IxlaVel.Gaming.Engine.Config.Products> InAppInfo = new List<IxlaVel.Gaming.Engine.Config.Products>();
	static public string OS = string.Empty;
	static public IxlaVel.Gaming.Engine.Config.Network AdMobInfo = new IxlaVel.Gaming.Engine.Config.Network();
	static public IxlaVel.Gaming.Engine.Config.Network RevMobInfo = new IxlaVel.Gaming.Engine.Config.Network();
	static public IxlaVel.Gaming.Engine.Config.Network ChartboostInfo = new IxlaVel.Gaming.Engine.Config.Network();
	static public IxlaVel.Gaming.Engine.Config.Network AdColonyInfo = new IxlaVel.Gaming.Engine.Config.Network();
	static public IxlaVel.Gaming.Engine.Config.Network InMobiInfo = new IxlaVel.Gaming.Engine.Config.Network();
	static public IxlaVel.Gaming.Engine.Config.Network UnityAdInfo = new IxlaVel.Gaming.Engine.Config.Network();
	static public IxlaVel.Gaming.Engine.Config.Network TrialPayInfo = new IxlaVel.Gaming.Engine.Config.Network();
	static public IxlaVel.Gaming.Engine.Config.Network MobclixInfo = new IxlaVel.Gaming.Engine.Config.Network();
    static public IxlaVel.Gaming.Engine.Config.Media FacebookInfo = new IxlaVel.Gaming.Engine.Config.Media();
    static public IxlaVel.Gaming.Engine.Config.Media TwitterInfo = new IxlaVel.Gaming.Engine.Config.Media();
	static public List<IxlaVel.Gaming.Engine.Config.Leaderboard> LeaderBoardsInfo = new List<IxlaVel.Gaming.Engine.Config.Leaderboard>();
	static public List<IxlaVel.Gaming.Engine.Config.Achievement> AchievementsInfo = new List<IxlaVel.Gaming.Engine.Config.Achievement>();
	static public List<IxlaVel.Gaming.Engine.Config.Mission> MissionInfo = new List<IxlaVel.Gaming.Engine.Config.Mission>();

	public bool IsDebugInAppInfo = true;
	public bool IsDebugLeaderboardInfo = true;
	public bool IsDebugAchivementInfo = true;
	public bool IsDebugMissionInfo = true;
	public bool IsDebugQuabeFenInfo = true;
	public bool IsDebugFacebookInfo = true;
	public bool IsDebugLeadboltInfo = true;

	// Use this for initialization
	void Start () 
	{
		// The bool result is not checked; if loading fails, XmlInfo keeps its earlier value (at
		// first, the empty Configurations) and the copying below runs on that.
		LoadXMLInitializers();

		_PGS.ApplicationName = XmlInfo.AppName;
		OS = XmlInfo.OS;
        _PGS.BundleIdentifier = XmlInfo.BundleID_Android;
        _PGS.ApplicationURL = XmlInfo.AppURL_Android;
        // OS ends up as "Android" whatever XmlInfo.OS holds, because this assignment replaces the
        // one above.
        OS = "Android";
        AdsAppCode = XmlInfo.Ads.AppCode_Android;
		_PGS.ApplicationID = XmlInfo.AppID;
		_PGS.SupportEMail = XmlInfo.SupportEMail;

		// Each name gets a case-insensitive substring test in a fixed order, so an entry fills at
		// most one slot; e.g. a name containing "AdMob" goes to AdMobInfo. A later entry matching
		// the same slot replaces an earlier one, and names that match nothing are skipped.
		for (int i = 0; i < XmlInfo.Ads.Networks.Count; i++) 
		{
			if(XmlInfo.Ads.Networks[i].Name.ToLower().Contains("admob"))
			{
				AdMobInfo = XmlInfo.Ads.Networks[i];
			}
			else if(XmlInfo.Ads.Networks[i].Name.ToLower().Contains("revmob"))
			{
				RevMobInfo = XmlInfo.Ads.Networks[i];
			}
			else if(XmlInfo.Ads.Networks[i].Name.ToLower().Contains("chartboost"))
			{
				ChartboostInfo = XmlInfo.Ads.Networks[i];
			}
			else if(XmlInfo.Ads.Networks[i].Name.ToLower().Contains("adcolony"))
			{
				AdColonyInfo = XmlInfo.Ads.Networks[i];
			}
			else if(XmlInfo.Ads.Networks[i].Name.ToLower().Contains("inmobi"))
			{
				InMobiInfo = XmlInfo.Ads.Networks[i];
			}
			else if(XmlInfo.Ads.Networks[i].Name.ToLower().Contains("mobclix"))
			{
				MobclixInfo = XmlInfo.Ads.Networks[i];
			}
			else if(XmlInfo.Ads.Networks[i].Name.ToLower().Contains("everyplay"))
			{
				UnityAdInfo = XmlInfo.Ads.Networks[i];
			}
		}

		for (int i = 0; i < XmlInfo.Social.Count; i++) 
		{
			// Platform names are compared exactly and case-sensitively, so "facebook" would not
			// match; a later duplicate overwrites an earlier one.
			if(XmlInfo.Social[i].Plateform == "Facebook")
			{
				FacebookInfo = XmlInfo.Social[i];
			}
			else if(XmlInfo.Social[i].Plateform == "Twitter")
			{
				TwitterInfo = XmlInfo.Social[i];
			}
		}

		InAppInfo = XmlInfo.InApps;
		LeaderBoardsInfo = XmlInfo.GameCenter.Leaderboards;
        AchievementsInfo = XmlInfo.GameCenter.Achievements;
		MissionInfo = XmlInfo.GameCenter.Missions;

		//Analytics
		if(!string.IsNullOrEmpty(XmlInfo.Analytics.AppID_Android))
		{
			MyDebug.Log ("LoadXML::Start => "+XmlInfo.Analytics.AppID_Android);
			Prime31.FlurryAnalytics.startSession(XmlInfo.Analytics.AppID_Android,false);
		}

		// The array is rebuilt with one slot per product, in list order, each holding that
		// product's ID_iOS; with no products it is empty.
		_PGS.InAppIDS = new string[InAppInfo.Count];
		for (int i = 0; i < InAppInfo.Count; i++) 
		{
			_PGS.InAppIDS[i] = InAppInfo[i].ID_iOS;
		}
	}
	
	private void CheckInAppRecieved()
	{
	}

	private void CheckGameCetnerLogin()
	{
	}

    /// <summary>
    /// Load and initialize the cms based sttings like google, advertisements, rate, twitter and facebook.
    /// </summary>
    public static bool LoadXMLInitializers()
     {
        bool isLoaded = false;

        try
        {
            // Resources.Load returns null for a missing asset, so reading .text throws and the
            // catch below returns false.
            TextAsset response = (TextAsset)Resources.Load("Config/gameconfiguration", typeof(TextAsset));
            currentConfigurations = response.text;
            
            IxlaVel.Gaming.Engine.Config.Configurations configurations = new IxlaVel.Gaming.Engine.Config.Configurations();
            configurations = (IxlaVel.Gaming.Engine.Config.Configurations)IxlaVel.Gaming.Engine.GameEngine.Deserialize(typeof(IxlaVel.Gaming.Engine.Config.Configurations), currentConfigurations, IxlaVel.Gaming.Engine.SerializationType.XML);

            // A null result leaves XmlInfo untouched and returns false, with the raw text still
            // held in currentConfigurations.
            if (configurations != null)
            {
                XmlInfo = configurations;

                // The raw text is kept only until a successful parse; clearing it drops the copy
                // once XmlInfo holds the result.
                currentConfigurations = string.Empty;
                isLoaded = true;
            }
        }
        catch (System.Exception ex)
        {
            // Any exception from loading or parsing is logged with its source and stack trace, and
            // is reported to the caller only through the false return.
            MyDebug.Log(ex.Message + "\n" + ex.Source + "\n" + ex.StackTrace);
            isLoaded = false;
        }

        return isLoaded;
    }
}
