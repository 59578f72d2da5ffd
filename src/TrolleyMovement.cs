/*
 * Moves an object back and forth along one local axis between target and currPos with iTween while
 * spinning its wheels. Each tween's completion calls OnCompleteFirstMove, which swaps the goal and
 * reverses the wheel spin.
 */
using UnityEngine;

public class TrolleyMovement : MonoBehaviour {

	// Use this for initialization
    public GameObject[] Wheels;
	public enum Direction{
		X,Y,Z,None
	}
	
	public float wSpeed;
	[Range(0.1f,5f)]
	public float speed;
	public float target;
	public float currPos;
	public Direction Dir;
	public iTween.EaseType easetype;
	
	public Vector3 wAngle;
	float currTarget;
	void Start () {
		currTarget = target;
		moveTrolley();
	}
	
	/// <summary>
	/// With Dir set to None, no tween starts, so no completion fires and the object stays put.
	/// </summary>
	void moveTrolley(){
		switch(Dir){
			
			case Direction.X:
			iTween.MoveTo(gameObject, iTween.Hash("x",currTarget,"speed",speed,"islocal",true,"easetype", easetype, "oncomplete", "OnCompleteFirstMove", "oncompletetarget", gameObject)); 
			
			break;
			
			case Direction.Y:
			iTween.MoveTo(gameObject, iTween.Hash("y",currTarget,"speed",speed,"islocal",true,"easetype",easetype, "oncomplete", "OnCompleteFirstMove", "oncompletetarget", gameObject)); 
			
			break;
			case Direction.Z:
			iTween.MoveTo(gameObject, iTween.Hash("z",currTarget,"speed",speed,"islocal",true,"easetype", easetype, "oncomplete", "OnCompleteFirstMove", "oncompletetarget", gameObject)); 
			
			break;
			
		}
	}
	// Update is called once per frame
	
	void Update () {
        if (Time.timeScale != 0)
        {
            for (int i = 0; i < Wheels.Length; i++)
            {
                // The rotation is applied per frame and is not scaled by time; it stops while the
                // time scale is 0.
                Wheels[i].transform.Rotate(wAngle * wSpeed);
            }
        }
	}
	
	void  OnCompleteFirstMove()
	{
		// currTarget alternates: target first, then currPos, then target again.
		if(currTarget == target){
			currTarget = currPos;
			moveTrolley();
			wSpeed = -wSpeed;
		 }else{
		 	currTarget = target;
			moveTrolley();
			wSpeed = -wSpeed;
		 }
	}
}
