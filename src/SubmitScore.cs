/*
 * Collects name and score pairs in submission order, and GetPlayerDataList returns that same list,
 * so sorting it elsewhere reorders it here too.
 */
using System.Collections.Generic;

public class SubmitScore
{

	private PlayerData playerData;
	List<PlayerData> submitScore = new List<PlayerData> ();

	public void SetData (string PlayerName, int PlayerScore)
	{
		playerData = new PlayerData ();
		playerData.Name = PlayerName;
		playerData.Score = PlayerScore;
		submitScore.Add (playerData);
	}

	public List<PlayerData> GetPlayerDataList ()
	{
		return submitScore;
	}
}
