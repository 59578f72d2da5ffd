/*
 * Checks that GameInfo.xml is created in the empty data folder, saved and read back, and that
 * HighScoreManager keeps a zone's best rows up to a set count.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : EngineTest
{
	[Fact]
	public void GameInfoIsCreatedSavedAndReloaded()
	{
		string file = Path.Combine(DataPath, "GameInfo.xml");
		Assert.True(XMLParsingClass.getGameInfo());
		Assert.True(File.Exists(file));

		XMLParsingClass.PlayerSelection.TotalCoins = 250;
		XMLParsingClass.PlayerSelection.Scores[7] = 900;
		Assert.True(XMLParsingClass.SavePlayerPrefabs());

		XMLParsingClass.getGameInfo();
		Assert.Equal(250, XMLParsingClass.PlayerSelection.TotalCoins);
		Assert.Equal(900, XMLParsingClass.PlayerSelection.Scores[7]);
	}

	[Fact]
	public void HighScoresKeepTheTopRowsBestFirst()
	{
		// With a cap of 3, the scores 40, 90, 10 and 70 keep 90, 70 and 40, and every row ends in
		// a newline.
		HighScoreManager.setMaxNoOfRecords(3);
		foreach (int score in new[] { 40, 90, 10, 70 })
			HighScoreManager.saveHighScore(score, "P" + score, "Zone1");

		string[] rows = HighScoreManager.displayHighScore("Zone1");
		Assert.Equal("P90\nP70\nP40\n", rows[0]);
		Assert.Equal("90\n70\n40\n", rows[1]);
		Assert.Equal(3, PlayerPrefs.GetInt("TotalPlayer" + "Zone1"));
	}
}
