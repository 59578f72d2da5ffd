/*
 * Starts a looping local rotation about one axis chosen by Dir once the object starts; iTween's
 * RotateBy takes the amount in full turns.
 */
using UnityEngine;

public class Rotation360 : MonoBehaviour 
{
	public enum Direction
	{
		X,
		Y,
		Z,
		None
	}
	[Range(0.1f,100f)]
	
	public float speed ;

	[Range(0,5)]
	public float MultiPlyer;
	public Direction Dir;
	public iTween.EaseType easetype;


	void Start () 
	{
		// Direction.None matches no case, so no tween starts and the object stays still.
		switch (Dir) 
		{
			case Direction.X:
				// MultiPlyer is the turn count per loop, so 0.5 spins 180 degrees before the loop
				// repeats.
				iTween.RotateBy(gameObject,iTween.Hash("x", MultiPlyer, "speed", speed, "islocal", true, "looptype", iTween.LoopType.loop, "easetype", easetype));
				break;
			case Direction.Y:
				iTween.RotateBy(gameObject,iTween.Hash("y", MultiPlyer, "speed", speed, "islocal", true, "looptype", iTween.LoopType.loop, "easetype", easetype));
				break;
			case Direction.Z:
				iTween.RotateBy(gameObject,iTween.Hash("z", MultiPlyer, "speed", speed, "islocal", true, "looptype", iTween.LoopType.loop, "easetype", easetype));
				break;
		}
	}
}
