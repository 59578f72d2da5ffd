/*
 * Global game helper component: Awake subscribes it to three named notifications, and its handlers
 * and static helpers read and update the shared player progress in _PGS. Static helpers track
 * consecutive play days, read leaderboard score text, and reset scores, settings or the whole
 * game, saving preferences right after each change.
 */
using System;
using UnityEngine;
using Prime31;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Config;
using IxlaVel.Gaming.Engine.Leaderboard;

public class GS : MonoBehaviour
{
    public const float APPLICATION_VERSION = 1.0f;
	public static GameObject CurrentBikeObj;
	public static GameObject CurrentCharacterObj;

    private static string[] highscore;
    private string leaderboard;
    private string shareText;
    public static string NextScene = string.Empty;

    public static readonly string[] GameEndMessage = new string[]
    {
        "Cops caught you even\nbefore starting the engine.",
        "Just a warm up run.\nYou can do better.",
        "Good run!\nCops really had a hard time.",
        "Hell of a ride!\nYou made Cops taste the dirt."
    };

    #region ==================  UTILITY METHODS  =================

    void Awake()
    {
        // These names match the private handlers below, which nothing in this class calls
        // directly.
        NotificationCentre.AddObserver(this, "Share");
        NotificationCentre.AddObserver(this, "UserPrefrenceLoaded");
        NotificationCentre.AddObserver(this, "ShowLeaderboard");
    }

    private void UserPrefrenceLoaded()
    {
        MyDebug.Log("User Preferance Loaded");

        // Saved progress older than APPLICATION_VERSION, e.g. 0.9 against 1.0, is stamped with the
        // current version and saved; an equal or newer version is left alone.
        if(_PGS.PlayerProgress.AppVersion < APPLICATION_VERSION)
        {
            UpdateVersion();
        }

        // The lowercase compare also accepts "Login" or "LOGIN"; the flag is cleared in memory
        // only, with no save here.
        if(_PGS.CurrentProfile.Status.ToLower() == "login")
        {
            if(_PGS.PlayerProgress.IsFirstTimeLogin)
            {
                _PGS.PlayerProgress.IsFirstTimeLogin = false;
            }
        }
    }

    private void UpdateVersion()
    {
        _PGS.PlayerProgress.AppVersion = APPLICATION_VERSION;
        _PGS.SavePlayerPreferences();
    }

    /// <summary>
    /// Share the social media 
    /// </summary>
    /// <param name="args"></param>
    private void Share(ButtonEventArgs args)
    {
        // With a connection, shareText takes the first line of the stored score, e.g. "escaped 12
        // miles"; without one, both fields keep their old values.
        if (GameEngine.IsInternetConnection()) {
            leaderboard = "cmt2highscores";
            shareText = "escaped " + GetHighScore(leaderboard)[0] + " miles";
        }
    }

    /// <summary>
    /// Checks the consecutive days of the time when player play the game
    /// </summary>
    /// <returns></returns>
    static public int CheckDailyBonus()
    {
        // Subtracting the Date parts counts calendar days, so 23:59 yesterday to 00:01 today gives
        // 1.
        int days = (DateTime.Now.Date - _PGS.PlayerProgress.LastPlayedDate.Date).Days;

        // The same day or a negative count leaves the streak as it is; a gap of 2 or more days
        // resets it to 0.
        if(days == 1)
        {
            _PGS.PlayerProgress.ConsecutiveDays++;
        }
        else if(days > 1)
        {
            _PGS.PlayerProgress.ConsecutiveDays = 0;
        }

        _PGS.PlayerProgress.LastPlayedDate = DateTime.Now.Date;
        _PGS.SavePlayerPreferences();

        return _PGS.PlayerProgress.ConsecutiveDays;
    }

    #endregion

    #region ==================  GAME CENTER METHODS  =================

    private void ShowLeaderboard(ButtonEventArgs args)
    {
    }

	static public string[] GetHighScore(string leaderboard)
	{
		string[] score = { string.Empty, string.Empty };
        highscore = new string[2] {string.Empty,string.Empty};
        _PGS.PlayerProgress.Leaderboards.GetScores(leaderboard, out highscore);

        // Only score[0] is filled, from the first line of the second string; it stays empty if
        // fewer than two strings come back.
        if (highscore.Length > 1)
            score[0] = highscore[1].Split(new char[] { '\n' })[0];

		return score;
	}
	
	public static void DisplayHighScore(TextMesh playerName, TextMesh score, string leaderboard)
	{
        highscore = new string[2] { string.Empty, string.Empty };

        _PGS.PlayerProgress.Leaderboards.GetScores(leaderboard, out highscore);

        playerName.text = highscore[0];
        score.text = highscore[1];
	}

    //Resets Preference
    public static void ResetScore()
    {
        _PGS.PlayerProgress.ResetLeaderbords();
        _PGS.SavePlayerPreferences();
    }

    public static void ResetSettings()
    {
        _PGS.PlayerProgress.ResetSttings();
        _PGS.SavePlayerPreferences();
    }
    
    public static void ResetGame()
    {
        _PGS.PlayerProgress.SetDefaults();
        _PGS.SavePlayerPreferences();
    }

    #endregion
}
