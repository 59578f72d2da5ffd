/*
 * Shows LevelManager.TotalCoins in the text object and moves the store button right to fit the
 * number's width.
 */
using UnityEngine;

public class SetCoinValue : MonoBehaviour {

	public Transform StoreButton;
	public exSpriteFont TextObj;
	public void setCointValue()
	{
		Vector3 buttonPos = StoreButton.localPosition;
		print (buttonPos);

		string coinText = LevelManager.TotalCoins.ToString();

		TextObj.text = coinText;

		int digitCount = coinText.Length;

		StoreButton.localPosition = new Vector3(1.9f,buttonPos.y,buttonPos.z);

		buttonPos = StoreButton.localPosition;

		// Each digit adds 0.31, so 250 coins (3 digits) gives 0.93 and puts the button at x 1.53.
		float val = (digitCount* .31f);

		StoreButton.localPosition = new Vector3(.6f+ val,buttonPos.y,buttonPos.z);
	}
}
