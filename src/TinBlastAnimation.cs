using UnityEngine;

public class TinBlastAnimation : MonoBehaviour {
    float speed;
	// Use this for initialization
	void Start () {
        // The integer overload excludes the maximum, so the spin is 5 to 11 degrees per frame.
        speed = Random.Range(5, 12);
	}
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.forward * speed);
	}
}
