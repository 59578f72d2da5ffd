/*
 * Spins the object without end about its local y axis and, if a bird prefab is set, spawns a bird
 * every 20 to 29 seconds.
 */
using UnityEngine;

public class WindMillRotation : MonoBehaviour 
{
	public GameObject birdPrefab ;
	float Angle;

	float Speed;

	void Start () 
	{
		Angle = 50;
		Speed = 60;

		iTween.RotateBy(gameObject,iTween.Hash("y", Angle, "speed", Speed, "islocal", true, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));

		if (birdPrefab != null) 
		{
			birdsInit();
		}
	}

	void birdsInit()
	{
		GameObject gameObj = Instantiate(birdPrefab);

		// The integer Random.Range excludes its maximum, so this picks 1 or 2, either side with
		// equal odds.
		if(Random.Range(1,3) == 1)
		{
			gameObj.transform.position = new Vector3(-36f,5,80);
		}
		else
		{
			gameObj.transform.position = new Vector3(36f,5,80);
			gameObj.transform.eulerAngles = new Vector3(0,270,0);
		}

		// The integer range gives whole seconds from 20 to 29 until the next spawn.
		Invoke("birdsInit" , Random.Range(20,30));
	}


}
