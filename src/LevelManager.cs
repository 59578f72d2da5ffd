/*
 * Sets up the selected level, tracks its score and stars, and records progress when it is cleared.
 * InitLevelSelection maps zone and level to an index into LevelArray, activates that level, and
 * writes the play time and bullet count into MainClass's static fields. setLevelInfo recounts the
 * live targets and updates the progress bar and stars. When no live target remains, it marks the
 * level complete, unlocks achievements and calls SaveGameData. Most progress lives in static
 * fields, and the persistent record is XMLParsingClass.PlayerSelection, which SavePlayerPrefabs
 * writes out.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	/// <summary>
	/// Star totals indexed by zone. SaveGameData compares the current zone's stars with the entry
	/// for SelectedZone+1, so zone 0 needs 15 stars to open zone 1.
	/// </summary>
	public static int[] RequireStars = new int[7]{0,15,30,50,50,0,15};
	/// <summary>
	/// In the shown code this threshold is used only for zones 4 and up, where reaching it sets
	/// NewZone to 2.
	/// </summary>
	public static int MinStarInZone   = 15;
	/// <summary>
	/// Ids passed to Play Game Services by AchievementCompleted, used at indexes 0 to 4 in the
	/// order of its completed-level checks.
	/// </summary>
	public static string[] AchivementID = new string[] {
		"ACHIEVEMENT_ID_1",
		"ACHIEVEMENT_ID_2",
		"ACHIEVEMENT_ID_3",
		"ACHIEVEMENT_ID_4",
		"ACHIEVEMENT_ID_5",
	};
	
	/// <summary>
	/// One level object per zone and level pair, six per zone, indexed by the levelIndex that
	/// InitLevelSelection and SaveGameData compute.
	/// </summary>
	public GameObject[] LevelArray;
	
	
	public static int TotalZone;
	public static int CurrLevelStars;
	public static int CurrLevelScores;
	public static int CurrLevelCoins;
	public static int CompletedLevel;
	public static int CurrTimeBonus = 0;
	public static int TotalScore;
	public static int LastLevelScore = 0;
	public static int ZoneNo;
	public static int CurrLevel;
	public static int SelectedZone;
	public static int SelectedLevel;	
	public static int[] GunUpGrade;
	public static int[] UnLockNewLevels;
	public static int TotalCoins;
	
	/// <summary>
	/// Set by setLevelInfo once no live target remains; MainClass reads it during play to switch to
	/// the next-level state.
	/// </summary>
	public bool isLevelComplete;
	public GameObject CurrLevelObj;	
	
	public static int NewZoneNo;
	/// <summary>
	/// Counts progress through zones 4 and 5 as one run: zone 4 gives the level number, zone 5 adds
	/// 6. At the end of SaveGameData it is reset from the saved NewLevel.
	/// </summary>
	public static int NewCompletedLevel;
	
	private GameObject[] targetObjArray;
    private int MaxLevelScore;
	
	public exSpriteFont ScoreText;
	public exSpriteFont StarsText;
	
	private float Seconds; 
	private int Minutes;
	float[] LevelTimeArr;
	
	public int TargetCount;	
	
	#region Float value zone
	float ProgressBarValue;
	public GameObject ProgressBar;	
	#endregion	
		
	/// <summary>
	/// Adds five seconds of play time for zones 2 and above, and nothing for zones 0 and 1.
	/// </summary>
	float getExtraTime(int zoneNo)
	{
		if(zoneNo>=2)
		return 5;
		else
		return 0;
	}
	
	/// Init  Start Function
	public void InitLevelSelection()
	{		
		
		 // Base play time in seconds per level, indexed the same way as LevelArray.
		 LevelTimeArr= new float[]{26,23,32,31,27,104, 29,23,17,31,23,88, 19,80,73,73,59,69,69,33,56,54,99, 76,70,97,149, 76,78,60,133, 83, 123,107,133,135};
		
		// The static CurrLevel is left unchanged here. Example: zone 1, level 3 gives 6 + 3 - 1 = 8;
		// index 0 stays 0.
		int levelIndex = (SelectedZone * 6) + SelectedLevel;
		
		if(levelIndex>0)
		levelIndex--;
		
		// getStars only ever raises the star count, so values left from a previous level would
		// keep its star icons from being activated.
		CurrLevelStars = 0;
		CurrLevelScores = 0;
		
		CurrLevelObj = LevelArray[levelIndex];
		CurrLevelObj.SetActive(true);
		targetObjArray = CurrLevelObj.GetComponent<LevelInfo>().TargetObjects;
		 MaxLevelScore = CurrLevelObj.GetComponent<LevelInfo>().MaxLevelScore;
		// Here TargetCount is the full array length, including null or disabled slots;
		// setLevelInfo later replaces it with the live count.
		TargetCount = targetObjArray.Length;
		isLevelComplete = false;
		// Adds three seconds for every six targets (integer division) plus the zone bonus.
		// Example: index 8 has base 17; with 7 targets in zone 1 this gives 17 + 1*3 + 0 = 20
		// seconds.
		Seconds = ((LevelTimeArr[levelIndex]) + (TargetCount/6) * 3) + getExtraTime(SelectedZone);  
		// MainClass counts minutes on its own and derives seconds from GamePlayTimer modulo 60, so
		// both values are handed over.
		Minutes = (int)Seconds / 60;
		
		MainClass.minutes = Minutes;
		MainClass.GamePlayTimer = Seconds;
		// Bullets equal the full target count, plus one per completed block of six level indexes,
		// plus two. For example, 7 targets at index 8 give 7 + 1 + 2 = 10.
		MainClass.TotalBullets = TargetCount + (levelIndex/6) + 2;
			
		GetComponent<BulletFire>().gunUpgrade();
		
		// Writes the three star thresholds onto the score labels, using the same formula as
		// getStars.
		setScoreValues();
	}
	
	public void setLevelInfo()
	{
		// Counts only targets that still exist and are not tagged "Disable", so completion follows
		// the last live one.
		TargetCount = CurrLevelObj.GetComponent<LevelInfo>().getTargetObjCount();
		
		// Stars are updated before the completion check, so SaveGameData stores the final
		// CurrLevelStars.
		getStars();
		print("level no:" + XMLParsingClass.PlayerSelection.UnLockLevel);
		print("Zone no:" + XMLParsingClass.PlayerSelection.UnLockZone);
		print("Level No test:" + XMLParsingClass.PlayerSelection.NewLevel);
		print("Level no test 1:" + CurrLevel + "" + CompletedLevel);
		
		print("TargetCount:" + TargetCount);
		
			// The completion work runs only when the live count reaches zero; isLevelComplete is
			// what MainClass reads to leave the play state.
			if(TargetCount == 0)
			{
			   isLevelComplete = true;
			   AchievementCompleted();
			   SaveGameData();
			
			}
	}
	
	/// <summary>
	/// Unlocks one achievement when CompletedLevel equals 5, 11, 17, 23 or 24; any other value
	/// unlocks nothing. CompletedLevel is not set in this class.
	/// </summary>
	public void AchievementCompleted()
	{
		if(CompletedLevel == 5){
			Prime31.PlayGameServices.unlockAchievement(AchivementID[0],true);
		}
		if(CompletedLevel == 11){
			Prime31.PlayGameServices.unlockAchievement(AchivementID[1],true);
		}
		if(CompletedLevel == 17){
			Prime31.PlayGameServices.unlockAchievement(AchivementID[2],true);
		}
		if(CompletedLevel == 23){
			Prime31.PlayGameServices.unlockAchievement(AchivementID[3],true);
		}
		if(CompletedLevel == 24){
			Prime31.PlayGameServices.unlockAchievement(AchivementID[4],true);
		}
		
		
	}
	/// <summary>
	/// Records the finished level. It adds the time bonus to the score and turns unused bullets
	/// into coins. It keeps the best score, stars and coins per level, then updates unlock progress
	/// and saves.
	/// </summary>
	public void SaveGameData()
	{
		int levelIndex = (SelectedZone * 6) + SelectedLevel;
		
		if(levelIndex>0)
		levelIndex--;		
		
		// Each whole second left is worth 10 points; for example, 12.7 seconds left adds 120.
		CurrLevelScores = ((int)MainClass.GamePlayTimer * 10) + CurrLevelScores;
		CurrTimeBonus = ((int)MainClass.GamePlayTimer * 10);
		// Each bullet left in TotalBullets is worth 15 coins; PurchasedBullets are not counted
		// here.
		CurrLevelCoins = MainClass.TotalBullets * 15;
		
		XMLParsingClass.PlayerSelection.GunUpGrade = GunUpGrade;
		XMLParsingClass.PlayerSelection.TotalCoins = XMLParsingClass.PlayerSelection.TotalCoins + CurrLevelCoins;
		TotalCoins = XMLParsingClass.PlayerSelection.TotalCoins;
		
		// Keeps the previous best before it may be overwritten, for the earlier-zone branch below.
		LastLevelScore = XMLParsingClass.PlayerSelection.Scores[levelIndex];
		
		
		// Score, stars and coins are each kept as a separate maximum, so a replay can raise one
		// without lowering another.
		if(XMLParsingClass.PlayerSelection.Scores[levelIndex] < CurrLevelScores)
		XMLParsingClass.PlayerSelection.Scores[levelIndex] = CurrLevelScores;
		
		if(XMLParsingClass.PlayerSelection.Stars[levelIndex] < CurrLevelStars)
		XMLParsingClass.PlayerSelection.Stars[levelIndex] = CurrLevelStars;
		
		if(XMLParsingClass.PlayerSelection.Coins[levelIndex] < CurrLevelCoins)
		XMLParsingClass.PlayerSelection.Coins[levelIndex] = CurrLevelCoins;
		
		
		// Zones 4 and up track progress through NewZone and NewLevel instead of UnLockZone and
		// UnLockLevel.
		if(SelectedZone>=4)
        {
		
		
		
			// The != 2 check means the unlock flag is raised only the first time the zone's stars
			// reach MinStarInZone.
			if(GetComponent<InGameUIHandler>().getZoneStars(SelectedZone)>=MinStarInZone && XMLParsingClass.PlayerSelection.NewZone!=2)
			{
				
				InGameUIHandler.isUnlockNewLevel = true;
				XMLParsingClass.PlayerSelection.NewZone = 2;
				NewZoneNo = 2;
				
			}
			
			// A zone above 5 leaves NewCompletedLevel at its last value.
			if(SelectedZone==4)
			{
				
				NewCompletedLevel = SelectedLevel;
				
			}
			else if(SelectedZone==5)
			{
				
				NewCompletedLevel = 6 + SelectedLevel;
				
			}
			// NewLevel is raised only up to 12, and only when the new value is higher. For
			// example, zone 5 level 3 gives 9.
			if(NewCompletedLevel <=12)
			{
				if(XMLParsingClass.PlayerSelection.NewLevel < NewCompletedLevel)
				XMLParsingClass.PlayerSelection.NewLevel = NewCompletedLevel;
			}
			
			
		}
		else if(SelectedZone >= ZoneNo)
		{
				
				
			// Levels 1 to 5 unlock the next level when the played level is at or past CurrLevel;
			// level 6 may instead open the next zone.
			if(SelectedLevel <6)
			{
				if(SelectedLevel >= CurrLevel)
				{
					// Points UnLockLevel at the level after the one just played; for example,
					// finishing level 3 sets it to 4.
					XMLParsingClass.PlayerSelection.UnLockLevel = SelectedLevel+1;
					
				}
				
				GetComponent<InGameUIHandler>().checkForNextZone();
				
			}
			else if(SelectedZone < 3 &&  GetComponent<InGameUIHandler>().getCurrZoneStars(SelectedZone)>=RequireStars[SelectedZone+1])
			{
					
				// Opening the next zone needs a zone below 3 with stars at or above the next
				// zone's RequireStars entry; UnLockLevel restarts at 1.
				InGameUIHandler.isUnlockNewLevel = true;
				XMLParsingClass.PlayerSelection.UnLockZone = SelectedZone+1;
				XMLParsingClass.PlayerSelection.UnLockLevel = 1;
				
			}
			
			
		}
		else
		{
			
			// For zones before ZoneNo, only the next-zone check runs, and this level's previous
			// best is subtracted from TotalScore.
			GetComponent<InGameUIHandler>().checkForNextZone();
			TotalScore -= LastLevelScore;
			
		}
		
		
			
		// Reset to the saved NewLevel, so it reflects the best progress rather than only this run.
		NewCompletedLevel = XMLParsingClass.PlayerSelection.NewLevel;
		
		
		// Persists all the PlayerSelection changes made above in one call.
		XMLParsingClass.SavePlayerPrefabs();
		print("Save data called" + XMLParsingClass.PlayerSelection.UnLockLevel);
	}
	
	/// <summary>
	/// Returns the first target that still exists and is not tagged "Disable", or null when none
	/// remain.
	/// </summary>
	public GameObject getGlowObj()
    {
        for (int i = 0; i < targetObjArray.Length; i++)
        {
            if (targetObjArray[i] != null && targetObjArray[i].tag != "Disable")
            {
                return targetObjArray[i];
            }
        }
        return null;
    }
	
	void setScoreValues()
    {
        // Thresholds split 80% of MaxLevelScore into thirds; for example, 1000 gives 800, so stars
        // at 266, 532 and 798.
        int maxPercent = (MaxLevelScore - ((MaxLevelScore * 20) / 100));
        int perStarScore = maxPercent / 3;
        Transform scoreText = ProgressBar.transform.parent.FindChild("ScoreTexts");
        scoreText.FindChild("Score1").GetComponent<exSpriteFont>().text = perStarScore.ToString();
        scoreText.FindChild("Score2").GetComponent<exSpriteFont>().text = (perStarScore * 2).ToString();
        scoreText.FindChild("Score3").GetComponent<exSpriteFont>().text = (perStarScore * 3).ToString();

    }
	
	void getStars()
	{
		// Progress is the score as a fraction of MaxLevelScore; for example, 400 of 1000 gives
		// 0.4.
		float maxValue = 1 / (float)(MaxLevelScore);
		ProgressBarValue = (maxValue * CurrLevelScores);
		ProgressBar.GetComponent<Renderer>().material.SetFloat("_Progress",ProgressBarValue);
		
		int maxPercent = (MaxLevelScore - ((MaxLevelScore * 20) / 100));
        int perStarScore = maxPercent / 3;


        // Only one branch runs per call, so a score that jumps past several thresholds activates
        // only the highest star icon reached.
        if (CurrLevelScores >= (perStarScore * 3) && CurrLevelStars < 3)
        {
            CurrLevelStars = 3;
            ProgressBar.transform.parent.FindChild("Stars").FindChild("GStar3").gameObject.SetActive(true);

        }
        else if (CurrLevelScores >= (perStarScore * 2) && CurrLevelStars < 2)
        {
            CurrLevelStars = 2;
            ProgressBar.transform.parent.FindChild("Stars").FindChild("GStar2").gameObject.SetActive(true);
        }
        else if (CurrLevelScores >= (perStarScore) && CurrLevelStars < 1)
        {
            CurrLevelStars = 1;
            ProgressBar.transform.parent.FindChild("Stars").FindChild("GStar1").gameObject.SetActive(true);
        }
    }

}
