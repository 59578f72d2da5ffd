/*
 * Holds the player's saved progress and settings as public fields for XML serialization, with
 * XmlInclude naming the leaderboard and achievement types the serializer must know. Construction
 * calls SetDefaults, which restores the settings, clears leaderboards, achievements and missions,
 * and sets starting values such as 100 coins and the first-login flag. ResetSttings and
 * ResetLeaderbords each restore only their own group.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using IxlaVel.Gaming.Engine;

using IxlaVel.Gaming.Engine.Leaderboard;

/// <summary>
/// Player Preferance 
/// </summary>
[Serializable]
//Type of the classes we are going to serialise
[XmlInclude(typeof(Achievement))]
[XmlInclude(typeof(Leaderboard))]
[XmlInclude(typeof(Leaderboards))]
[XmlInclude(typeof(Score))]
[XmlInclude(typeof(Achievements))]
public class PlayerPreferance
{
	public float AppVersion;
    public float Coins;
    public bool IsFirstTimeLogin;
    public bool IsAleradyRated;
    public bool IsShowHelp;
    public bool IsShowAds;

    public bool IsSFX;
    public bool IsMusic;
    public float SFXVolume;
    public float MusicVolume;
    
    public int ConsecutiveDays;
    public DateTime LastPlayedDate;

    public Leaderboards Leaderboards;
    public Achievements Achievements;
    public Missions Missions;
    
    bool isReset = false;
    #region ==================  CONSTRUCTORS METHODS  =================

    public PlayerPreferance()
    {
        SetDefaults();
    }

    public void SetDefaults()
    {
        ResetSttings();
        
        ResetLeaderbords();

		AppVersion = 1.0f;
        IsFirstTimeLogin = true;
        IsAleradyRated = false;
        Coins = 100;
        IsShowAds = true;
        
        ConsecutiveDays = 0;
        // TryParse reads the fixed past timestamp using the current culture; if parsing fails,
        // LastPlayedDate becomes DateTime.MinValue. Either way, the first daily-bonus check sees a
        // gap of many days.
        DateTime.TryParse("01-Jan-2014 12:00:00", out LastPlayedDate);

        Leaderboards = new Leaderboards();
        Achievements = new Achievements();
        Missions = new Missions();
    }

    public void ResetSttings()
    {
        IsSFX = true;
        SFXVolume = 0.4f;
        IsMusic = true;
        MusicVolume = 0.3f;
        IsShowHelp = true;
    }

    public void ResetLeaderbords()
    {
        Leaderboards = new Leaderboards();
        Achievements = new Achievements();
        Missions = new Missions();
    }

    #endregion
}
