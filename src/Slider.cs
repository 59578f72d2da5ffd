/*
 * Drag handle that sets the touch aim sensitivity. A click on the object named slider, found by a
 * ray from the GUI camera, starts a drag. The pointer then follows the mouse x between minX and
 * MaxX, and on release its x divided by 6 is stored in MouseLook.dynamicSensivity.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
    GameObject guiCam;
    bool isSlider;
    Vector3 currPos, screenPos;
    public GameObject Pointer;
    public float minX, MaxX;
    float smoothX;
	// Use this for initialization
	void Start () {
        minX = -1.6f;
        MaxX = 2.4f;
        isSlider = false;
        guiCam = GameObject.FindGameObjectWithTag("GUICamera");
        // This reverses the release mapping, so a stored 0.4 puts the pointer at x 2.4, and zero
        // leaves it where the scene placed it.
        if (MouseLook.dynamicSensivity != 0)
            Pointer.transform.localPosition = new Vector3(MouseLook.dynamicSensivity * 6, Pointer.transform.localPosition.y, Pointer.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = guiCam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.name == "slider")
                {
                    isSlider = true;
                    screenPos =  guiCam.GetComponent<Camera>().WorldToScreenPoint(Pointer.transform.position);
                    currPos = guiCam.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
                    smoothX = Pointer.transform.localPosition.x;
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (isSlider)
            {
                Vector3 touchPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z);
                // Subtracting the camera position and the pointer parent's local position gives a
                // value comparable with the pointer's local x.
                currPos = guiCam.GetComponent<Camera>().ScreenToWorldPoint(touchPoint)- (guiCam.transform.position + Pointer.transform.parent.localPosition);
                if (Application.loadedLevelName == "MainMenu")
                {
                    smoothX = Mathf.Lerp(smoothX, currPos.x,15f * Time.deltaTime);
                }
                else { smoothX = Mathf.Lerp(smoothX, currPos.x, 0.16f); }

                smoothX = Mathf.Clamp(smoothX, minX, MaxX);
                Pointer.transform.localPosition = new Vector3(smoothX, Pointer.transform.localPosition.y, Pointer.transform.localPosition.z);
              
            }
        }else if (Input.GetMouseButtonUp(0))
        {
            if (isSlider)
	        {  
                // The clamp range of -1.6 to 2.4 gives sensitivities from about -0.27 to 0.4.
                float sensitivity = smoothX / 6f;
                MouseLook.dynamicSensivity = sensitivity;
                     print(smoothX +    "sensivity================>" + sensitivity);
                    		
                isSlider = false;
	         }
        }
	}
}
