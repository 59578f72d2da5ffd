/*
 * Rocks the object's local rotation on one axis between its starting angle and target forever,
 * using an iTween ping-pong loop started once in Start.
 */
using UnityEngine;

/// <summary>
/// Rotation.
/// </summary>

public class Rotation : MonoBehaviour {

  public enum Direction {
    X,
    Y,
    Z,
    None
  }


  [Range(0.1f, 100)]
  public float speed;
  public float target;
  public Direction Dir;
  public iTween.EaseType easetype = new iTween.EaseType();

  // Use this for initialization
  void Start () {

    // Dir None starts no tween. Target is an absolute local angle in degrees for the chosen axis,
    // and speed is iTween's speed rather than a duration.
    switch ( Dir ) {
      case Direction.X:
      iTween.RotateTo(this.gameObject, iTween.Hash("x", target, "speed", speed, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", easetype));
      break;

      case Direction.Y:
      iTween.RotateTo(this.gameObject, iTween.Hash("y", target, "speed", speed, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", easetype));
      break;

      case Direction.Z:
      iTween.RotateTo(this.gameObject, iTween.Hash("z", target, "speed", speed, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", easetype));
      break;
    }
  }
	

}
