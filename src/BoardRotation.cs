/*
 * Swings the object's local rotation on one axis back and forth between targetAngle and currAngle,
 * holding for one second after each arrival at targetAngle. iTween's completion callback drives
 * the cycle, not a loop type.
 */
using UnityEngine;




/// <summary>
/// Board rotation.
/// </summary>
public class BoardRotation : MonoBehaviour {

  public enum Direction {
    X,
    Y,
    Z,
    None
  }


  [Range(0.1f, 100)]
  public float speed;
  // start Rotation
  public float targetAngle;
  public float currAngle;
  public Direction Dir;
  public iTween.EaseType easetype = new iTween.EaseType();

  private float currTarget;

  // Use this for initialization
  void Start () {
    print(transform.eulerAngles);
    currTarget = targetAngle;
    
    RotateBoard();
  }

  private void RotateBoard()
  {
    switch ( Dir ) {
      case Direction.X:
      // iTween finds the oncomplete method by its string name, so it must match
      // OnCompleteFirstMove exactly. With Dir None, no tween or callback starts and the object
      // never moves.
      iTween.RotateTo(this.gameObject, iTween.Hash("x", currTarget, "speed", speed, "islocal", true, "easetype", easetype, "oncomplete", "OnCompleteFirstMove", "oncompletetarget", this.gameObject));
      break;

      case Direction.Y:
      iTween.RotateTo(this.gameObject, iTween.Hash("y", currTarget, "speed", speed, "islocal", true, "easetype", easetype, "oncomplete", "OnCompleteFirstMove", "oncompletetarget", this.gameObject));
      break;

      case Direction.Z:
      iTween.RotateTo(this.gameObject, iTween.Hash("z", currTarget, "speed", speed, "islocal", true, "easetype", easetype, "oncomplete", "OnCompleteFirstMove", "oncompletetarget", this.gameObject));
      break;
    }

  }

  private void OnCompleteFirstMove()
  {
    // On arriving at targetAngle, start the return tween toward currAngle, pause it at once, and
    // resume it one second later through delayFunc.
    if ( currTarget == targetAngle ) {
      currTarget = currAngle;
      RotateBoard();
      iTween.Pause(this.gameObject);
      Invoke("delayFunc", 1.0f);

      
    } else {
      currTarget = targetAngle;
      RotateBoard();
    }
  }

  private void delayFunc()
  {
    iTween.Resume(this.gameObject);
  }

	
}
