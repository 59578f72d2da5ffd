using UnityEngine;

public class PlayerPrefeb {
	public int UnLockZone;		//後人要解的區域
	public int UnLockLevel;		//該區已解開的關卡
	public int NewZone;			//首次開始遊戲的區域
	public int NewLevel;		//首次遊玩的關卡
	public int[] Scores;		//分數
	public int[] Coins;			//獲得金幣
	public int[] Stars;			//星
	public int[] GunUpGrade;	//武器升級
	public int  TotalCoins;

	public PlayerPrefeb() {
		//依照總數初始化
		Scores = new int[36];
		Coins = new int[36];
		Stars = new int[36];
		GunUpGrade = new int[4];
	}
}
