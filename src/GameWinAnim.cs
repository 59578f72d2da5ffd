/*
 * Runs the level-won screen: Start finds the score, coin and bullet labels, pops in up to three
 * earned stars in turn through iTween completion callbacks, and may relabel the next-level button.
 * Once the star pops are done, caseNo becomes 1. From then on, each Update advances
 * GameWonTextAnim one step through the count-up phases. The component destroys itself when the
 * bullet count-down ends.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;

public class GameWinAnim : MonoBehaviour
{
	public GameObject scriptHolder;
	public AudioClip[] clips;
	/// <summary>
	/// Start fixes the label order: 0 level score, 1 time bonus, 2 total, 3 coins, 4 bullets.
	/// </summary>
	exSpriteFont[] textArr;
	GameObject[] starArr;
	/// <summary>
	/// count is the value the current phase shows, step its increase per frame, and caseNo the
	/// phase, which stays 0 until checkStarAnim sets it to 1.
	/// </summary>
	int count, step, caseNo;
	// Use this for initialization
	void Start ()
	{
		textArr = new exSpriteFont[5];
		textArr [0] = transform.FindChild ("ScoreTexts").FindChild ("LevelScore").GetComponent<exSpriteFont> ();
		textArr [1] = transform.FindChild ("ScoreTexts").FindChild ("TimeBonus").GetComponent<exSpriteFont> ();
		textArr [2] = transform.FindChild ("ScoreTexts").FindChild ("TotalScore").GetComponent<exSpriteFont> ();
		textArr [3] = transform.FindChild ("TextBox").FindChild ("Coins").GetComponent<exSpriteFont> ();
		textArr [4] = transform.FindChild ("TextBox").FindChild ("Bullets").GetComponent<exSpriteFont> ();
		textArr [2].text = "0";
		Transform stars = transform.FindChild ("Stars");
		// There is one slot per earned star, but only the first three are looked up, so any
		// further slots stay null.
		starArr = new GameObject[LevelManager.CurrLevelStars];
		for (int i = 0; i < LevelManager.CurrLevelStars; i++) {
			if (i < 3) {
				starArr [i] = stars.FindChild ("GStar" + (i + 1).ToString ()).gameObject;
				// Each star starts at scale 6 and is tweened down to 0.6, and its renderer is
				// switched on only when its turn comes.
				starArr [i].transform.localScale = new Vector3 (6, 6, 6);
				if (i == 0) {
					if (SoundManager.IsBGSound) {
						SoundManager.PlaySound (16, 1f);
					}
					starArr [0].GetComponent<Renderer> ().enabled = true;
					// The oncomplete callback chains to setStarAnim for the second star, and
					// ignoretimescale keeps the tween running while game time is paused.
					iTween.ScaleTo (starArr [0], iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "ignoretimescale", true, "oncomplete", "setStarAnim", "oncompletetarget", gameObject));
				}
			}
		}
		textArr [3].text = "0";
		textArr [4].text = MainClass.TotalBullets.ToString ();
		// The step is ten percent of the score without bonus, so the count-up takes about ten
		// frames; for example, 500 with bonus 100 gives 40. The floor of 1 stops small scores from
		// stalling.
		step = (LevelManager.CurrLevelScores - LevelManager.CurrTimeBonus) * 10 / 100;
		if (step <= 0) {
			step = 1;
		}
		if (LevelManager.NewCompletedLevel == 12 && LevelManager.SelectedZone == 5) {
			GameObject nxt = transform.FindChild ("Buttons").FindChild ("NextLevel").gameObject;
			nxt.name = "MainMenu";
			nxt.transform.FindChild ("Text").GetComponent<exSpriteFont> ().text = "Main Menu";
		} else if (LevelManager.SelectedLevel == 6 && LevelManager.SelectedZone < 5) {
			transform.FindChild ("Buttons").FindChild ("NextLevel").FindChild ("Text").GetComponent<exSpriteFont> ().text = "Next";
		}
		StartCoroutine (checkStarAnim ());
	}

	IEnumerator checkStarAnim ()
	{
		// This waits one tenth per star, matching the 0.1 duration of each chained star tween,
		// before the counters start.
		yield return StartCoroutine (GameEngine.Wait (starArr.Length * 0.1f));
		caseNo = 1;
		if (SoundManager.IsBGSound) {
			GetComponent<AudioSource> ().clip = clips [0];
			GetComponent<AudioSource> ().Play ();
		}
	}

	void setStarAnim ()
	{
		if (starArr.Length > 1 && starArr [1] != null) {
			if (SoundManager.IsBGSound) {
				SoundManager.PlaySound (16, 1f);
			}
			// The burst is spawned on the star that just landed while the next star begins its
			// tween.
			GameObject partical = Instantiate (scriptHolder.GetComponent<BulletFire> ().BoxHitParticle);
			partical.transform.position = starArr [0].transform.position;
			starArr [1].GetComponent<Renderer> ().enabled = true;
			iTween.ScaleTo (starArr [1], iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "ignoretimescale", true, "oncomplete", "setStarAnim1", "oncompletetarget", gameObject));
		}
	}

	void setStarAnim1 ()
	{
		if (starArr.Length > 2 && starArr [2] != null) {
			if (SoundManager.IsBGSound) {
				SoundManager.PlaySound (16, 1f);
			}
			GameObject partical = Instantiate (scriptHolder.GetComponent<BulletFire> ().BoxHitParticle);
			partical.transform.position = starArr [1].transform.position;
			starArr [2].GetComponent<Renderer> ().enabled = true;
			iTween.ScaleTo (starArr [2], iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce, "ignoretimescale", true, "oncomplete", "setStarAnim2", "oncompletetarget", gameObject));
		}
	}

	void setStarAnim2 ()
	{
		if (starArr.Length > 2 && starArr [2] != null) {
			GameObject partical = Instantiate (scriptHolder.GetComponent<BulletFire> ().BoxHitParticle);
			partical.transform.position = starArr [2].transform.position;
		}
	}

	public void GameWonTextAnim ()
	{
		switch (caseNo) {
		case 1:
			count += step;
			// For example, with score 500, bonus 100 and step 40, the label shows 40 up to 400;
			// the next add gives 440, so the exact 400 is shown and the time-bonus phase starts
			// with step 10.
			if (LevelManager.CurrLevelScores - LevelManager.CurrTimeBonus >= count) {
				textArr [0].text = count.ToString ();
			} else {
				if (SoundManager.IsBGSound) {
					GetComponent<AudioSource> ().clip = clips [1];
					GetComponent<AudioSource> ().Play ();
				}
				textArr [0].text = (LevelManager.CurrLevelScores - LevelManager.CurrTimeBonus).ToString ();
				caseNo = 2;
				count = 0;
				step = LevelManager.CurrTimeBonus * 10 / 100;
				if (step <= 0) {
					step = 1;
				}
			}
			break;
		case 2:
			count += step;
			if (LevelManager.CurrTimeBonus >= count) {
				textArr [1].text = count.ToString ();
			} else {
				if (SoundManager.IsBGSound) {
					GetComponent<AudioSource> ().clip = clips [2];
					GetComponent<AudioSource> ().Play ();
				}
				textArr [1].text = LevelManager.CurrTimeBonus.ToString ();
				caseNo = 3;
				count = 0;
				step = LevelManager.CurrLevelScores * 10 / 100;
				if (step <= 0) {
					step = 1;
				}
			}
			break;
		case 3:
			count += step;
			if (LevelManager.CurrLevelScores >= count) {
				textArr [2].text = count.ToString ();
			} else {	
				if (MainClass.TotalBullets > 0) {
					if (SoundManager.IsBGSound) {
						GetComponent<AudioSource> ().clip = clips [3];
						GetComponent<AudioSource> ().loop = false;
						GetComponent<AudioSource> ().Play ();
					}
				} else {
					GetComponent<AudioSource> ().Stop ();
				}
				textArr [2].text = LevelManager.CurrLevelScores.ToString ();
				caseNo = 4;
				count = MainClass.TotalBullets;
			}
			break;
		case 4:
			count--;
			textArr [4].text = count.ToString ();
			// Each spent bullet adds 15 to the shown coins, and at the end the label is replaced
			// by the stored level coins.
			textArr [3].text = ((MainClass.TotalBullets - count) * 15).ToString ();
			if (count <= 0) {
				caseNo = 8;
				textArr [4].text = "0";
				textArr [3].text = LevelManager.CurrLevelCoins.ToString ();
				// Removing the component stops further Update calls.
				Destroy (GetComponent<GameWinAnim> ());
			}
			break;
		case 5:
			
			break;
		case 8:
			
			break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		GameWonTextAnim ();
	}
}
