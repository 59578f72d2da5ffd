using UnityEngine;

/// <summary>
/// Glow for Target
/// </summary>
public class GlowTarget : MonoBehaviour {

  public bool isPaused;
  
  private Color currColor;

  private float GlowSpeed;
	// Use this for initialization
	void Start () {
    GlowSpeed = 0.5f;
    currColor = GetComponent<Renderer>().material.color;
    isPaused = false;
	}
	
	// Update is called once per frame
	void Update () {
    if ( !isPaused ) {
      // With GlowSpeed 0.5, glow goes 0 to 1 and back each second.
      float glow = Mathf.PingPong(Time.time, GlowSpeed) / GlowSpeed;
      GetComponent<Renderer>().material.color = Color.Lerp(currColor, Color.white, glow);
    } else {
      // Pausing restores the starting colour, then this component removes itself.
      GetComponent<Renderer>().material.color = currColor;
      Destroy(GetComponent<GlowTarget>());
    }

    
	}
}
