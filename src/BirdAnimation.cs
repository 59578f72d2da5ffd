using UnityEngine;

/// <summary>
/// Bird
/// </summary>
public class BirdAnimation : MonoBehaviour {



  public GameObject birdPrefab;

  private Vector3 leftPos;
  private Vector3 rightPos;
  // Use this for initialization
  void Start () {
    // The flight's start and end points mirror each other across x = 0.
    leftPos = new Vector3(-36, 5, 80);
    rightPos = new Vector3(36, 5, 80);
  }

}
