/*
 * Tweens the object's color toward white at the given speed and back again, repeating endlessly in
 * a ping-pong loop.
 */
using UnityEngine;

/// <summary>
/// Glow.
/// </summary>
public class GlowObj : MonoBehaviour {

  [Range(0.1f, 5)]
  public float speed;
  public iTween.EaseType easetype = new iTween.EaseType();
  
  // Use this for initialization
  void Start () {
    iTween.ColorTo(this.gameObject, iTween.Hash("r", 1.0f, "g", 1.0f, "b", 1.0f, "speed",speed, "looptype", iTween.LoopType.pingPong, "easetype", easetype));
  
  
  }
	
}
