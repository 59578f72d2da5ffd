#region Namespaces

using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using UnityEngine;

#endregion

namespace IxlaVel.Gaming.Engine.Config
{

	/// <summary>
	/// Configurations.
	/// </summary>
	[Serializable][XmlInclude(typeof(Network))][XmlInclude(typeof(Leaderboard))][XmlInclude(typeof(Achievement))][XmlInclude(typeof(Mission))][XmlInclude(typeof(AnalyticsData))][XmlInclude(typeof(Event))][XmlInclude(typeof(GameCenterData))][XmlInclude(typeof(AdNetwork))][XmlInclude(typeof(AdType))][XmlInclude(typeof(Media))][XmlInclude(typeof(Products))]
	public class Configurations
	{
		/// <summary>
		/// The name of the app.
		/// </summary>
		[XmlElement("AppName")]
		public string AppName;

		/// <summary>
		/// The Ios url.
		/// </summary>
		[XmlElement("AppURL_iOS")]
		public string AppURL_iOS;
		
		/// <summary>
		/// The A ndroi d_ UR.
		/// </summary>
		[XmlElement("AppURL_Android")]
		public string AppURL_Android;

		/// <summary>
		/// The support EM ail.
		/// </summary>
		public string SupportEMail;

		/// <summary>
		/// The app I.
		/// </summary>
		public string AppID;

		/// <summary>
		/// The I d_ i os_.
		/// </summary>
		[XmlElement("BundleID_iOS")]
		public string BundleID_iOS;

		/// <summary>
		/// The I d_ A ndroid_.
		/// </summary>
		[XmlElement("BundleID_Android")]
		public string BundleID_Android;

		/// <summary>
		/// The os.
		/// </summary>
		public string OS;

		/// <summary>
		/// The analytics.
		/// </summary>
		public AnalyticsData Analytics;

		/// <summary>
		/// The ads.
		/// </summary>
		public AdNetwork Ads;

		/// <summary>
		/// The social.
		/// </summary>
		public List<Media> Social;

		/// <summary>
		/// The in ap ps.
		/// </summary>
		public List<Products> InApps;

		/// <summary>
		/// The game center.
		/// </summary>
		public GameCenterData GameCenter;

		/// <summary>
		/// XmlSerializer calls this constructor before reading elements, so any element missing
		/// from the file keeps the default set here.
		/// </summary>
		public Configurations()
		{
			this.SetDefult();
		}

		/// <summary>
		/// Every nested object and list is replaced by a new instance. References held elsewhere to
		/// the old ones no longer follow this configuration.
		/// </summary>
		public void SetDefult()
		{
			this.AppName = string.Empty;
			this.AppURL_iOS = string.Empty;
			this.AppURL_Android = string.Empty;
			this.AppID = string.Empty;
			this.BundleID_iOS = string.Empty;
			this.OS = string.Empty;
			this.Ads = new AdNetwork();
			this.Social = new List<Media>();
			this.InApps = new List<Products>();
			this.GameCenter = new GameCenterData();
			this.Analytics = new AnalyticsData();
		}
	}

	/// <summary>
	/// Ad network.
	/// </summary>
	[Serializable][XmlInclude(typeof(AdType))][XmlInclude(typeof(Network))]
	public class AdNetwork
	{
		/// <summary>
		/// The app code ios.
		/// </summary>
		public string AppCode_iOS;
		
		/// <summary>
		/// The app code android.
		/// </summary>
		public string AppCode_Android;

		/// <summary>
		/// The networks.
		/// </summary>
		public List<Network> Networks = new List<Network>();

		/// <summary>
		/// Networks is already built by its initializer; the reset below replaces that list with
		/// another empty one.
		/// </summary>
		public AdNetwork()
		{
			this.SetDefult();
		}

		/// <summary>
		/// Calling this later discards all configured networks, not just the two codes.
		/// </summary>
		public void SetDefult()
 		{
 			this.AppCode_iOS = string.Empty;
			this.AppCode_Android = string.Empty;
			this.Networks = new List<Network>();
		}
	}

	/// <summary>
	/// Network.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(Plateform))]
	public class Network
	{

		/// <summary>
		/// The name.
		/// </summary>
		[XmlElement("Name", typeof(string))]
		public string Name;

		/// <summary>
		/// The ios.
		/// </summary>
		[XmlElement("iOS")]
		public Plateform iOS;

		/// <summary>
		/// The android.
		/// </summary>
		[XmlElement("Android")]
		public Plateform Android;

		public Network()
		{
			this.SetDefault();
		}

		/// <summary>
		/// Each platform gets its own Plateform instance, so editing the iOS settings never changes
		/// the Android ones.
		/// </summary>
		public void SetDefault()
		{
			this.Name = string.Empty;
			this.iOS = new Plateform();
			this.Android = new Plateform();
		}
	}

	/// <summary>
	/// Plateform.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(Placenment))]
	[XmlInclude(typeof(AdType))]
	public class Plateform
	{

		/// <summary>
		/// The publisher key.
		/// </summary>
		[XmlElement("PublisherKey", typeof(string))]
		public string PublisherKey;

		/// <summary>
		/// The banner ad I.
		/// </summary>
		[XmlElement("BannerADID", typeof(string))]
		public string BannerADID;

		/// <summary>
		/// The placenments.
		/// </summary>
		public Placenment Placenments;
		
		/// <summary>
		/// The app I.
		/// </summary>
		[XmlElement("AppID", typeof(string))]
		public string AppID;
		
		/// <summary>
		/// The game I.
		/// </summary>
		[XmlElement("GameID", typeof(string))]
		public string GameID;
		
		/// <summary>
		/// The app token.
		/// </summary>
		[XmlElement("AppToken", typeof(string))]
		public string AppToken;
		
		/// <summary>
		/// The app signature.
		/// </summary>
		[XmlElement("AppSignature", typeof(string))]
		public string AppSignature;
		
		/// <summary>
		/// The secret.
		/// </summary>
		[XmlElement("Secret", typeof(string))]
		public string Secret;
		
		/// <summary>
		/// The app GUID.
		/// </summary>
		[XmlElement("GUIID", typeof(Guid))]
		public Guid AppGUIID;
		
		/// <summary>
		/// The ad mob publisher I.
		/// </summary>
		[XmlElement("AdMobID", typeof(string))]
		public string AdMobPublisherID;
		
		/// <summary>
		/// The campaign I.
		/// </summary>
		[XmlElement("CampaignID", typeof(string))]
		public string CampaignID;
		
		/// <summary>
		/// The version.
		/// </summary>
		[XmlElement("Version", typeof(string))]
		public string Version;

		/// <summary>
		/// The V4V c zone.
		/// </summary>
		[XmlElement("V4VCZone", typeof(string))]
		public string V4VCZone;
		
		/// <summary>
		/// The ad types.
		/// </summary>
		public List<AdType> AdTypes = new List<AdType>();

		public Plateform()
		{
			this.SetDefult();
		}

		/// <summary>
		/// Every string field ends up empty and AdTypes becomes a new, empty list, which drops any
		/// ad types added earlier.
		/// </summary>
		public void SetDefult()
		{
			this.PublisherKey = string.Empty;
			this.BannerADID = string.Empty;
			this.Placenments = new Placenment();
			this.AppID = string.Empty;
			this.GameID = string.Empty;
			this.AppToken = string.Empty;
			this.AppSignature = string.Empty;
			this.Secret = string.Empty;
			this.AppGUIID = Guid.Empty;
			this.AdMobPublisherID = string.Empty;
			this.CampaignID = string.Empty;
			this.Version = string.Empty;
			this.V4VCZone = string.Empty;
			this.AdTypes = new List<AdType>();
		}
	}

	/// <summary>
	/// To ad type.
	/// </summary>
	public class AdType
	{
		/// <summary>
		/// The section I.
		/// </summary>
		public string SectionID;

		/// <summary>
		/// The type.
		/// </summary>
		public string Type;

		public AdType()
		{
			this.SetDefult();
		}

		public void SetDefult()
		{
			this.SectionID = string.Empty;
			this.Type = string.Empty;
		}
	}

	/// <summary>
	/// Placenment.
	/// </summary>

	public class Placenment
	{
		/// <summary>
		/// The general.
		/// </summary>
		public string General;
		
		/// <summary>
		/// The main menu.
		/// </summary>
		public string MainMenu;
		
		/// <summary>
		/// The pause menu.
		/// </summary>
		public string PauseMenu;
		
		/// <summary>
		/// The game over.
		/// </summary>
		public string GameOver;
		
		/// <summary>
		/// The game win.
		/// </summary>
		public string GameWin;
		
		/// <summary>
		/// The level selection.
		/// </summary>
		public string LevelSelection;
		
		/// <summary>
		/// The help menu.
		/// </summary>
		public string HelpMenu;
		
		/// <summary>
		/// The records menu.
		/// </summary>
		public string RecordsMenu;
		
		/// <summary>
		/// The missions.
		/// </summary>
		public string Missions;
		
		/// <summary>
		/// The achievements.
		/// </summary>
		public string Achievements;
		
		/// <summary>
		/// The setting menu.
		/// </summary>
		public string SettingMenu;
		
		/// <summary>
		/// The store menu.
		/// </summary>
		public string StoreMenu;
		
		/// <summary>
		/// The profile.
		/// </summary>
		public string Profile;
		
		/// <summary>
		/// The daily bonus.
		/// </summary>
		public string DailyBonus;
		
		/// <summary>
		/// The free coins.
		/// </summary>
		public string FreeCoins;
		
		/// <summary>
		/// The free continue.
		/// </summary>
		public string FreeContinue;
		
		/// <summary>
		/// The free level.
		/// </summary>
		public string FreeLevel;

		public Placenment()
		{
			this.SetDefult();
		}

		public void SetDefult()
		{
			this.General = string.Empty;
			this.MainMenu = string.Empty;
			this.PauseMenu = string.Empty;
			this.GameOver = string.Empty;
			this.GameWin = string.Empty;
			this.LevelSelection = string.Empty;
			this.HelpMenu = string.Empty;
			this.RecordsMenu = string.Empty;
			this.SettingMenu = string.Empty;
			this.StoreMenu = string.Empty;
			this.Profile = string.Empty;
			this.DailyBonus = string.Empty;
			this.FreeCoins = string.Empty;
			this.FreeContinue = string.Empty;
			this.FreeLevel = string.Empty;
		}

		/// <summary>
		/// Returns the non-empty placement values with duplicates removed. The last occurrence of
		/// each value is kept and the original order is otherwise preserved. Example: "a", "b", "",
		/// "a" becomes "b", "a".
		/// </summary>
		public string[] ToUniqueStringArray()
		{

			List<int> removeDuplicates = new List<int>();
			List<string> containers = new List<string>();
			containers.AddRange(this.ToStringArray());

			// Walking backwards keeps the indices still to be visited valid while entries are
			// removed.
			for (int i = containers.Count - 1; i >= 0; i--) {

				if(String.IsNullOrEmpty(containers[i])) {

					containers.RemoveAt(i);
				}
			}

			// For each entry, every earlier entry with the same text is marked for removal. This
			// is why the last copy survives.
			for (int i = containers.Count - 1; i >= 0; i--) {
				
				for (int t = i - 1; t >= 0; t--) {
					
					// Without the Contains check, an index shared by several later matches would
					// be listed twice, and two elements would be removed for one duplicate.
					if (containers[i] == containers[t] && !removeDuplicates.Contains(t)) {
						
						removeDuplicates.Add(t);
					}
				}
			}
			
			// Marks are gathered in no fixed order. After sorting, removal goes from the highest
			// index down so that lower marked indices do not shift.
			removeDuplicates.Sort();
			
			for (int i = removeDuplicates.Count - 1; i >= 0; i--) {

				containers.RemoveAt(removeDuplicates[i]);
			}

			return containers.ToArray();
		}
		
		/// <summary>
		/// The fixed field order here defines the order of both this array and ToUniqueStringArray.
		/// Entries can be null or empty.
		/// </summary>
		public string[] ToStringArray()
		{
			List<string> container;
			
			container = new List<string> {
				
				this.General,
				this.MainMenu,
				this.PauseMenu,
				this.GameOver,
				this.GameWin,
				this.LevelSelection,
				this.HelpMenu,
				this.RecordsMenu,
				this.Missions,
				this.Achievements,
				this.SettingMenu,
				this.StoreMenu,
				this.Profile,
				this.DailyBonus,
				this.FreeCoins,
				this.FreeContinue,
				this.FreeLevel,
			};
			return container.ToArray();
		}
	}

	/// <summary>
	/// Media.
	/// </summary>
	[Serializable]
	public class Media
	{
		/// <summary>
		/// The plateform.
		/// </summary>
		public string Plateform;

		/// <summary>
		/// The display name.
		/// </summary>
		public string DisplayName;

		/// <summary>
		/// The app I.
		/// </summary>
		public string AppID;

		/// <summary>
		/// The app secret.
		/// </summary>
		public string AppSecret;

		/// <summary>
		/// The consumer key.
		/// </summary>
		public string ConsumerKey ;

		/// <summary>
		/// The consumer secret.
		/// </summary>
		public string ConsumerSecret;

		public Media()
		{
			this.SetDefult();
		}
		
		public void SetDefult()
		{
				this.Plateform = string.Empty;
				this.DisplayName = string.Empty;
				this.AppID = string.Empty;
				this.AppSecret = string.Empty;
				this.ConsumerKey = string.Empty;
				this.ConsumerSecret = string.Empty;
		}
	}

	/// <summary>
	/// Products.
	/// </summary>
	[Serializable]
	public class Products
	{
		/// <summary>
		/// The name of the reference.
		/// </summary>
		public string RefName;
		
		/// <summary>
		/// The I d_ i os_.
		/// </summary>
		public string ID_iOS;
		
		/// <summary>
		/// The I d_ A ndroi d.
		/// </summary>
		public string ID_Android;
		
		/// <summary>
		/// The type.
		/// </summary>
		public string Type;

		/// <summary>
		/// The app I.
		/// </summary>
		public string AppID;

		public Products()
		{
			this.SetDefaults();
		}
		
		public void SetDefaults()
		{
				this.RefName = string.Empty;
				this.ID_iOS = string.Empty;
				this.ID_Android = string.Empty;
				this.Type = string.Empty;
				this.AppID = string.Empty;
		}
	}

	/// <summary>
	/// Game center data.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(Leaderboard))]
	[XmlInclude(typeof(Achievement))]
	public class GameCenterData
	{
		/// <summary>
		/// The leaderboards.
		/// </summary>
		public List<Leaderboard> Leaderboards = new List<Leaderboard>();

		/// <summary>
		/// The achievements.
		/// </summary>
		public List<Achievement> Achievements = new List<Achievement>();

		/// <summary>
		/// The missions.
		/// </summary>
		public List<Mission> Missions = new List<Mission>();
	}

	/// <summary>
	/// Leaderboard.
	/// </summary>
	[Serializable]
	public class Leaderboard
	{
		/// <summary>
		/// The name of the reference.
		/// </summary>
		public string RefName;

		/// <summary>
		/// The I d_ i os_.
		/// </summary>
		public string ID_iOS;

		/// <summary>
		/// The I d_ A ndroi d_.
		/// </summary>
		public string ID_Android;

		/// <summary>
		/// The max scores.
		/// </summary>
		public int MaxScores;

		/// <summary>
		/// The type of the leaderboard.
		/// </summary>
		public string LeaderboardType;

		/// <summary>
		/// The short method.
		/// </summary>
		public string ShortMethod;

		/// <summary>
		/// These defaults apply unless the XML supplies values. The type and sort method are stored
		/// as plain text, so the serialized file carries exactly these words.
		/// </summary>
		public Leaderboard()
		{
			this.SetDefaults();
		}

		public void SetDefaults()
		{
			this.RefName = string.Empty;
			this.ID_iOS = string.Empty;
			this.ID_Android = string.Empty;
			this.MaxScores = 10;
			this.LeaderboardType = "Score";
			this.ShortMethod = "Descending";
		}
	}

	/// <summary>
	/// Achievement.
	/// </summary>
	[Serializable]
	public class Achievement
	{
		/// <summary>
		/// The name of the reference.
		/// </summary>
		public string RefName;

		/// <summary>
		/// The I d_ i os_.
		/// </summary>
		public string ID_iOS;

		/// <summary>
		/// The I d_ A ndroi d_.
		/// </summary>
		public string ID_Android;

		/// <summary>
		/// The points.
		/// </summary>
		public string Points;

		/// <summary>
		/// The is achieve multi time.
		/// </summary>
		public bool IsAchieveMultiTime;

		/// <summary>
		/// The is locked.
		/// </summary>
		public bool IsLocked;

		/// <summary>
		/// The master achievement.
		/// </summary>
		public string MasterAchievement;

		/// <summary>
		/// The master achievement time.
		/// </summary>
		public int MasterAchievementTime;

		public Achievement()
		{
			this.SetDefaults();
		}

		/// <summary>
		/// Points is kept as text ("0"), not a number. MasterAchievementTime starts at 1 instead of
		/// the int default of 0.
		/// </summary>
		public void SetDefaults()
		{
			this.RefName = string.Empty;
			this.ID_iOS = string.Empty;
			this.ID_Android = string.Empty;
			this.Points = "0";
			this.IsAchieveMultiTime = false;
			this.IsLocked = false;
			this.MasterAchievement = string.Empty;
			this.MasterAchievementTime = 1;
		}
	}
	/// <summary>
	/// Mission.
	/// </summary>
	public class Mission
	{
		/// <summary>
		/// The sequence.
		/// </summary>
		public int Sequence;

		/// <summary>
		/// The I.
		/// </summary>
		public string ID;

		/// <summary>
		/// The name.
		/// </summary>
		public string Name;

		/// <summary>
		/// The target value.
		/// </summary>
		public float TargetValue;

		/// <summary>
		/// The is locked.
		/// </summary>
		public bool IsLocked;

		/// <summary>
		/// The master mission.
		/// </summary>
		public string MasterMission;
	}
}
