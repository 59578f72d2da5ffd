using UnityEngine;

public class SetCoinValue : MonoBehaviour {

	public Transform StoreButton;
	public exSpriteFont TextObj;
	public void setCointValue()
	{
		Vector3 temp1 = StoreButton.localPosition;
		print (temp1);

		string TempCoinValue = LevelManager.TotalCoins.ToString();

		TextObj.text = TempCoinValue;

		int CoinCountgetvalue = TempCoinValue.Length;

		StoreButton.localPosition = new Vector3(1.9f,temp1.y,temp1.z);

		temp1 = StoreButton.localPosition;

		// Button x grows 0.31 per digit, so 250 coins (3 digits) gives 0.6 + 0.93 = 1.53.
		float val = (CoinCountgetvalue* .31f);

		StoreButton.localPosition = new Vector3(.6f+ val,temp1.y,temp1.z);
	}
}
