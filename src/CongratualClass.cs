/*
 * Animates a congratulation panel. Start moves the object to y 20 in 0.2 s, and when that ends,
 * nextText slides the title and message to local x 0 and spawns one particle effect per init
 * point, parented to this object.
 */
using UnityEngine;

public class CongratualClass : MonoBehaviour {
    public GameObject titleObj, msgObj;
    public GameObject[] particleInitPoints;
    public GameObject ParticlePrefab;
	// Use this for initialization
	void Start () {
        // Ignoring the time scale lets the tween run while the game is paused.
        iTween.MoveTo(gameObject, iTween.Hash("y", 20, "ignoretimescale", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "nextText", "oncompletetarget", gameObject));

	}

    void nextText()
    {
        iTween.MoveTo(msgObj, iTween.Hash("x", 0, "islocal", true, "ignoretimescale", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        iTween.MoveTo(titleObj, iTween.Hash("x", 0, "islocal", true, "ignoretimescale", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutBack));
        for (int i = 0; i < particleInitPoints.Length; i++)
        {
            GameObject obj = Instantiate(ParticlePrefab);
            obj.transform.position = particleInitPoints[i].transform.position;
            obj.transform.parent = transform;

        }
    }
}
