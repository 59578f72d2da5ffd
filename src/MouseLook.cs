/*
 * Aims a target object from touchpad or mouse input within yaw and pitch limits, and drives the
 * gun's idle sway and reload tilt with iTween. Start turns the limits into ranges around the
 * target's starting angles and begins the sway, and MouseUpdate, called from outside, feeds in
 * rotation each time it runs. A reload stops the sway and tilts the gun, and the sway restarts
 * once the gun has returned.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{

    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 5F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -20F;
    public float maximumY = 20f;
    /// <summary>
    /// Shared extra sensitivity added to both touch axes; the settings slider writes it as its
    /// pointer's x divided by 6.
    /// </summary>
    public static float dynamicSensivity;
    float rotationY = 0f;
    float rotationX = 0F;

    public GameObject LeftTouchPad;

    public GameObject TargetObject;
    GameObject gunObj;
    Joystick leftTouchPad;
    float speed;
    public GameObject temp;

	Transform crossHair;

	Vector3 currPos, targPos,fixedPos;
	float timer,tspeed;
	Vector3 tempPos;
	Quaternion rot;
    void Start()
    {
		speed=0.4f;
        // TargetObject needs a child named Gun that has a child named CrossHair, or these lookups
        // fail.
        gunObj = TargetObject.transform.FindChild("Gun").gameObject;
		crossHair = gunObj.transform.FindChild("CrossHair");
		leftTouchPad = LeftTouchPad.GetComponent<Joystick>();
        // The limits become absolute angles around the start pose: a target at yaw 90 with the
        // defaults gets -270 to 450, and a pitch of 10 gets -10 to 30.
        minimumX = TargetObject.transform.localEulerAngles.y + minimumX;
        maximumX = TargetObject.transform.localEulerAngles.y + maximumX;
        minimumY = TargetObject.transform.localEulerAngles.x + minimumY;
        maximumY = TargetObject.transform.localEulerAngles.x + maximumY;
        rotationY = TargetObject.transform.localEulerAngles.x;
        rotationX = TargetObject.transform.localEulerAngles.y;
        shakeTarget();
		fixedPos = temp.transform.position;
		targPos = fixedPos+new Vector3(Random.insideUnitSphere.x,Random.insideUnitSphere.y,0)*4f;
		currPos = fixedPos;
		timer = Time.time;
		tspeed = 1;
		rot = temp.transform.localRotation;
    }
    public void ReloadAnimation()
    {
        iTween.Stop(gunObj);
		// The crosshair is moved off the gun so it stays still while the gun tilts down.
		crossHair.parent = TargetObject.transform;
        iTween.RotateTo(gunObj, iTween.Hash("x", 60f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "reloadUp", "oncompletetarget", gameObject));
    }
    void reloadUp()
    {
        // After a 1.4 s pause the gun returns to level, and shakeTarget then restarts the sway and
        // puts the crosshair back on the gun.
        iTween.RotateTo(gunObj, iTween.Hash("x", 0f, "time", 0.2f, "delay", 1.4f, "islocal", true, "easetype",iTween.EaseType.linear, "oncomplete", "shakeTarget", "oncompletetarget", gameObject));
    }
    void shakeTarget()
    {
        float gunRote = 1.2f;
        float gunSpeed = speed;
        // When the first upgrade entry is 1, the sway is smaller and slower.
        if (LevelManager.GunUpGrade[0] == 1)
        {
            gunRote = 0.5f;
            gunSpeed = speed / 1.5f;
        }
		crossHair.parent = gunObj.transform;
        iTween.RotateTo(gunObj, iTween.Hash("x",gunRote , "speed", gunSpeed, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    public void MouseUpdate()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            RotateCamera();
        }
        else
        {
            if (Input.GetMouseButton(0))
            RotateCameraByMouse();
            
        }
    }
    void RotateCamera()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            rotationX += leftTouchPad.position.x * (sensitivityX+dynamicSensivity);
            rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
            // Pitch is subtracted here but added in the mouse path, so the two inputs turn pitch
            // with opposite signs.
            rotationY -= leftTouchPad.position.y * (sensitivityY+dynamicSensivity);
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            Vector3 aimRotation = new Vector3(rotationY, rotationX, 0);
            // Slerp covers a share of the remaining turn each frame, so the aim eases toward the
            // clamped angles instead of jumping.
            TargetObject.transform.localRotation = Quaternion.Slerp(TargetObject.transform.localRotation, Quaternion.Euler(aimRotation),Time.deltaTime*7.0f);
        }
    }
    void RotateCameraByMouse()
    {
        
        if (axes == RotationAxes.MouseXAndY)
        {
            rotationX += Input.GetAxis("Mouse X") *5;
            rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
            rotationY += Input.GetAxis("Mouse Y") *5;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            Vector3 aimRotation = new Vector3(rotationY, rotationX, 0);
            TargetObject.transform.localRotation = Quaternion.Slerp(TargetObject.transform.localRotation, Quaternion.Euler(aimRotation), Time.deltaTime * 5.0f);
        }
    } 
}
