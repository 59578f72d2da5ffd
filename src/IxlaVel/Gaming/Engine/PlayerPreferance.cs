/*
 * Holds one player's settings and progress as an XML-serializable record whose root element is
 * UserInfo. It covers sound switches and volumes, lives, coins, the unlocked level, stats,
 * leaderboard, mission and achievement lists, and social, ad and rating flags. The public
 * constructor runs SetDefault, so every new instance starts from fixed values, some taken from
 * GameConstant. XmlSerializer builds objects through this parameterless constructor before it
 * fills in the elements it finds, so a field missing from a stored document keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine
{
    [Serializable()]
    [XmlRoot("UserInfo")]
    public class PlayerPreferance
    {
        #region Public Variable

        [XmlArray("Statistics"), XmlArrayItem("Stat")]
        public Stats Statistics;
        public bool IsSoundEnable;
        public bool IsBGMusicEnb;
        public string SoundTheme;
        public float SoundFXVolume;
        public float BGMusicVolume;       
        public float MasterVolume;
        public int Lives;
        public float LifeSinceLastPlay;
        public float Coins;
        public int LevelUnlocked;
        /// <summary>
        /// SetDefault does not touch this field, so it starts at 0 from this initializer alone.
        /// </summary>
        public int PlayerMoney = 0;

        [XmlArray("LeaderBoardInfo"), XmlArrayItem("LeaderBoards")]
        public List<Leaderboards> Leaderboards = new List<Leaderboards>();

        [XmlArray("MissionInfo"), XmlArrayItem("Missions")]
        public List<Missions> Missions = new List<Missions>();

        [XmlArray("AchievementsInfo"), XmlArrayItem("Achievements")]
        public List<Achievements> Achievements = new List<Achievements>();
      
        public bool IsNotifyOnService;
        public bool IsFacebookPosted;
        public bool IsEmailPosted;
        public bool IsLoggedIn;
        public bool IsScoreUploaded;
        public bool IsShowAds;
        public bool IsAleradyRated;
        public bool IsInReviewed;
        #endregion Public Variable

        #region Public Function
        public PlayerPreferance()
        {
            SetDefault();
        }
        private void SetDefault()
        {
            IsSoundEnable = true;
            IsBGMusicEnb = true;
            SoundFXVolume = 85;
            BGMusicVolume = 75;
            MasterVolume = 100;
            SoundTheme = GameConstant.SCIFI_THEME;
            Lives = GameConstant.LIFE_COUNT;
            LifeSinceLastPlay = 0;
            Coins = GameConstant.DEF_COIN;
            
            LevelUnlocked = 0;

            // The field initializers have just created these lists, so the calls find them empty
            // and leave empty, non-null lists for the serializer to fill.
            Missions.Clear();
            Achievements.Clear();
            Leaderboards.Clear();
            Statistics = new Stats { SinglePlayerHelp = 3, SinglePlayerUndo = 3, SinglePlayerHint = 3 };

            IsNotifyOnService = true;
            IsFacebookPosted = false;
            IsEmailPosted = false;
            IsScoreUploaded = false;
            IsLoggedIn = false;

            IsShowAds = true;
            IsAleradyRated = false;
            // Unlike the other status flags, this one starts true.
            IsInReviewed = true;
        }     
        #endregion Public Function
    }
}
