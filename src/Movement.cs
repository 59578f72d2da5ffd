/*
 * Moves the object back and forth along one local axis forever, between its starting position and
 * target, using an iTween ping-pong loop started once in Start.
 */
using UnityEngine;

/// <summary>
/// Movement.
/// </summary>

public class Movement : MonoBehaviour {

  public enum Direction {
    X,
    Y,
    Z,
    None
  }


  [Range(0.1f, 5)]
  public float speed;
  public float target;
  public Direction Dir;
  public iTween.EaseType easetype = new iTween.EaseType();

  // Use this for initialization
  void Start () {

    // Dir None matches no case, so the object stays still. Target is an absolute local coordinate
    // on the chosen axis, not an offset.
    switch ( Dir ) {
      case Direction.X:
      iTween.MoveTo(this.gameObject, iTween.Hash("x", target, "speed", speed, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", easetype));
      break;

      case Direction.Y:
      iTween.MoveTo(this.gameObject, iTween.Hash("y", target, "speed", speed, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", easetype));
      break;

      case Direction.Z:
      iTween.MoveTo(this.gameObject, iTween.Hash("z", target, "speed", speed, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", easetype));
      break;
    }
	  
    
    
	}
	

}
