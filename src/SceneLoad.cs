using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Has no behaviour. Start and Update are empty.
/// </summary>
public class SceneLoad : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
