using UnityEngine;


/// <summary>
/// Glow 2d Object.
/// </summary>
public class GlowEx2dObj : MonoBehaviour {

  public bool isPaused;

  private Color currColor;

  public float GlowSpeed;

  public Color TargetColor;



  
  // Use this for initialization
  void Start () {
    GlowSpeed = 0.5f;
    TargetColor = new Color(0xE9/(float) 0xFF, 0x4C/(float) 0xFF, 0x0E/(float) 0xFF);
    currColor = GetComponent<exSpriteBorder>().color;
    isPaused = false;
  }
	
	// Update is called once per frame
	void Update () {
    if ( !isPaused ) {
      // Glow runs 0 to 1 and back every 2 × GlowSpeed seconds; at Time.time 0.75, PingPong gives
      // 0.25, so glow is 0.5.
      float glow = Mathf.PingPong(Time.time, GlowSpeed) / GlowSpeed;
      GetComponent<exSpriteBorder>().color = Color.Lerp(currColor, TargetColor, glow);
    } else {
      // Pausing is one-way: the original colour comes back and this component removes itself.
      GetComponent<exSpriteBorder>().color = currColor;
      Destroy(GetComponent<GlowEx2dObj>());
    }
	}
}
