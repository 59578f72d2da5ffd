/*
 * Keeps local leaderboards in PlayerPrefs, one per name, under the keys TotalPlayer+name for the
 * row count and PlayerName or PlayerScore+name+position, with positions starting at 1. Saving
 * gathers the stored rows plus the new score into a SubmitScore, sorts them descending and writes
 * back the top MaxRecrods. Display reads the rows back into two newline-joined strings. The lists,
 * the loop counter i and the result strings are static and overwritten by each call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public struct PlayerData
{
	public int Score;
	public string Name;

	public class PlayerComparerByScore : IComparer<PlayerData>
	{
		public int Compare (PlayerData x, PlayerData y)
		{
			// This sorts in ascending score order, and callers Reverse the sorted list to put the
			// highest score first.
			return x.Score - y.Score;
		}
	}
}

public class HighScoreManager : MonoBehaviour
{

	public static List<PlayerData> playerData = new List<PlayerData> ();
	/// <summary>
	/// MaxRecrods caps how many rows saveHighScore keeps, and cnt holds the number written by the
	/// last save.
	/// </summary>
	public static int MaxRecrods = 5, cnt = 0;
	public static string stringToShow1, stringToShow2;
	public static int i;
	public static List<int> myInts;
	public static List<string> myStrs;
	public static SubmitScore score;

	public static void setMaxNoOfRecords (int maxNoOfRecods)
	{
		MaxRecrods = maxNoOfRecods;
	}

	public static void resetHighScore (string leaderboardName)
	{
		// An empty name, or a board whose count key is missing, is left untouched.
		if (!PlayerPrefs.HasKey ("TotalPlayer" + leaderboardName) || leaderboardName == string.Empty) {
			print ("leaderboard not found");
			return;
		}
		int totalPlayers = PlayerPrefs.GetInt ("TotalPlayer" + leaderboardName);
		if (totalPlayers != 0) {
			for (i = 0; i < totalPlayers; i++) {
				PlayerPrefs.DeleteKey ("PlayerName" + leaderboardName + (i + 1).ToString ());
				PlayerPrefs.DeleteKey ("PlayerScore" + leaderboardName + (i + 1).ToString ());
			}
			PlayerPrefs.DeleteKey ("TotalPlayer" + leaderboardName);
		}
		playerData.Clear ();
	}

	public static void saveHighScore (int scoreToSubmit, string leaderboardName)
	{
		print (scoreToSubmit + " dfsfsdf");
		saveHighScore (scoreToSubmit, string.Empty, leaderboardName);
	}

	public static void saveHighScore (int scoreToSubmit, string playerNameToSubmit, string leaderboardName)
	{
		// An empty board name is refused, while a missing board is created by the writes below.
		if (leaderboardName == string.Empty) {
			print ("Enter LeaderBoard Name.");
			return;
		}
		if (!PlayerPrefs.HasKey ("TotalPlayer" + leaderboardName)) {
			print ("leaderboard not found" + "\n" + "new leaderboard created with name : " + leaderboardName);
		}
		myInts = new List<int> ();
		myStrs = new List<string> ();
		myInts.Clear ();
		myStrs.Clear ();
		// The new score goes first, ahead of the stored rows, which are read in position order.
		myInts.Add (scoreToSubmit);
		myStrs.Add (playerNameToSubmit);
		score = new SubmitScore ();
		int totalPlayers = PlayerPrefs.GetInt ("TotalPlayer" + leaderboardName);
		if (totalPlayers != 0) {
			for (i = 0; i < totalPlayers; i++) {
				myStrs.Add (PlayerPrefs.GetString ("PlayerName" + leaderboardName + (i + 1).ToString ()));
				myInts.Add (PlayerPrefs.GetInt ("PlayerScore" + leaderboardName + (i + 1).ToString ()));
			}
		}
		for (i = 0; i < myInts.Count; i++) {
			score.SetData (myStrs [i], myInts [i]);
		}
		stringToShow1 = string.Empty;
		stringToShow2 = string.Empty;
		playerData = score.GetPlayerDataList ();
		PlayerData.PlayerComparerByScore pByScore = new PlayerData.PlayerComparerByScore ();
		playerData.Sort (pByScore);
		// For example, stored 300 and 200 plus a new 250 sort to 200, 250, 300 and reverse to 300,
		// 250, 200; with MaxRecrods 2, the 200 is not written back.
		playerData.Reverse ();
		if (playerData.Count < MaxRecrods)
			cnt = playerData.Count;
		else
			cnt = MaxRecrods;
		for (i = 0; i < cnt; i++) {

			stringToShow1 += i + 1 + ".  " + playerData [i].Name + "\n";
			stringToShow2 += playerData [i].Score + "\n";
			PlayerPrefs.SetString ("PlayerName" + leaderboardName + (i + 1).ToString (), playerData [i].Name);
			PlayerPrefs.SetInt ("PlayerScore" + leaderboardName + (i + 1).ToString (), playerData [i].Score);
			// The count and save are repeated for each row, and after the loop the stored count
			// equals cnt.
			PlayerPrefs.SetInt ("TotalPlayer" + leaderboardName, cnt);
			PlayerPrefs.Save ();
		}
	}

	public static string[] displayHighScore (string leaderboardName)
	{
		if (leaderboardName == string.Empty) {
			print ("Enter LeaderBoard Name.");
			// Null, not an empty array, signals an empty or unknown board name.
			return null;
		}
		if (!PlayerPrefs.HasKey ("TotalPlayer" + leaderboardName)) {
			print ("leaderboard not found");
			return null;
		}
		myInts = new List<int> ();
		myStrs = new List<string> ();
		myInts.Clear ();
		myStrs.Clear ();
		stringToShow1 = string.Empty;
		stringToShow2 = string.Empty;
		int totalPlayers = PlayerPrefs.GetInt ("TotalPlayer" + leaderboardName);
		if (totalPlayers != 0) {
			score = new SubmitScore ();
			for (i = 0; i < totalPlayers; i++) {
				myStrs.Add (PlayerPrefs.GetString ("PlayerName" + leaderboardName + (i + 1).ToString ()));
				myInts.Add (PlayerPrefs.GetInt ("PlayerScore" + leaderboardName + (i + 1).ToString ()));
				score.SetData (myStrs [i], myInts [i]);
			}
			playerData = score.GetPlayerDataList ();
			PlayerData.PlayerComparerByScore pByScore = new PlayerData.PlayerComparerByScore ();
			playerData.Sort (pByScore);
			playerData.Reverse ();


			for (i = 0; i < myInts.Count; i++) {
				stringToShow1 += playerData [i].Name + "\n";
				stringToShow2 += playerData [i].Score + "\n";
			}
		}

		// Element 0 holds the names and element 1 the scores, in the same descending order; both
		// are empty when the stored count is zero.
		string[] result = new string[2];
		result [0] = stringToShow1;
		result [1] = stringToShow2;
		print ("score on leaderboard :" + leaderboardName);
		return result;

	}
}
