/*
 * Shakes a transform's local position for a set time and then snaps it back. shakeCamera records
 * the start position and arms the shake, and Update jitters around that position each frame until
 * the timer runs out.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    
    public Transform camTransform;
    // How long the object should shake for.
    public float shake;
    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    Vector3 originalPos;

    public bool isShakeCamera;


    void Awake() {
        if (camTransform == null) {
            camTransform = GetComponent(typeof(Transform)) as Transform; 
        }
    }



    public void shakeCamera(float time,float sAmount)
    {
        shake = time;
        shakeAmount = sAmount;
        isShakeCamera = true;
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (isShakeCamera)
        {
            if (shake > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                // With shake 0.5 and decreaseFactor 1 the jitter lasts about half a second of
                // scaled time, and a decreaseFactor of 2 halves that.
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shake = 0f;
                camTransform.localPosition = originalPos;
                isShakeCamera = false;
            }
        }
    }
}
