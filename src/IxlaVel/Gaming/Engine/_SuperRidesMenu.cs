/*
 * Turns this object into a circular menu that spins about z when dragged inside its screen rect.
 * Awake finds the GUI camera, registers with NotificationCentre under "SendRotation", computes a
 * degree step for each touch location child and records their world positions. Each frame Update
 * tracks press, drag and release against the rect. A drag is turned into a signed angle by
 * GetAngle, using the quadrant of the drag start, and applied through SendRotation. A release
 * either moves one step in the fling direction or snaps to the nearest multiple of the step. After
 * any rotation DrawRect measures the rect again with the menu unrotated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace IxlaVel.Gaming.Engine
{
    public abstract class _SuperRidesMenu : MonoBehaviour
    {
        public bool IsReplaceTitle = true;
        public GameObject TouchPositionContainer;
        public float RegularScale = 0.8f;
        public float SelectedScale = 1.5f;
        public float RotationSpeed = 1f;
        /// <summary>
        /// Angle between neighbouring slots; its absolute value is the snap and fling step, so -15
        /// gives 15-degree steps.
        /// </summary>
        public int TouchDegreeOffset = -15;
        /// <summary>
        /// Index of the slot whose entry in DegreeSteps is 0.
        /// </summary>
        public int TouchPosition;
        public bool IsDistBaseSize;

        [HideInInspector] public Transform[] TouchLocations;
        [HideInInspector] public Vector3[] TouchPositions;
        [HideInInspector] public int[] DegreeSteps;
        /// <summary>
        /// Reciprocal of the local scale's length; scale (1, 1, 1) gives 1/√3, about 0.577.
        /// </summary>
        [HideInInspector] public float ScaleMagnitude;


        Rect rectMenuCircle;
        Vector2 touchPointCenter;
        Vector2 touchTopCenter = Vector2.zero;
        float lastAcctualRotataionAngle;
        float acctualRotaionAngle;
        float rotationAngleMod;
        float rotationModAngleDiff;
        float lastMenuElulerZ;
        float touchReleseSpeed;
        float touchAngleSpeedDiff;
        float time = 0.5f;
        int touchPositionCounter;
        int lastTouchZone;
        int touchZone = 1;
        float touchDeltaTime;
        /// <summary>
        /// InvalidTouch marks no active touch for these three points.
        /// </summary>
        Vector2 touchDown = _IxlaVelInput.InvalidTouch;
        Vector2 touchPressed = _IxlaVelInput.InvalidTouch;
        Vector2 touchUp = _IxlaVelInput.InvalidTouch;
        /// <summary>
        /// Lowest and highest z angle, in degrees, that rotation may reach; SetClamp replaces it.
        /// </summary>
        Vector2 circleClamp = new Vector2(0, 360);

        Camera guiCam;
        Quaternion lastRotaion;

        #region MONOBEHAVIOUR

        protected virtual void Awake()
        {
            ScaleMagnitude = 1 / transform.localScale.magnitude;
            guiCam = GameObject.FindWithTag("GUICamera").GetComponent<Camera>();
            // Registers this component with NotificationCentre under the name SendRotation.
            NotificationCentre.AddObserver(this, "SendRotation");
            // GetTouchDegree sizes TouchPositions, which GetNewTouchPosition then fills, so this
            // order is needed.
            GetTouchDegree();
            GetNewTouchPosition();
        }

        protected virtual void Start()
        {
            DrawRect();
        }

        protected virtual void Update()
        {
            // Keeps the touch location container at the menu's position every frame.
            TouchPositionContainer.transform.position = transform.position;
            if (rectMenuCircle.Contains(_IxlaVelInput.TouchDown))
            {
                // A press inside the rect records the drag start, its time and the z angle at
                // press; the release step measures from that z.
                touchDown = _IxlaVelInput.TouchDown;
                touchDeltaTime = Time.time;
                lastMenuElulerZ = transform.eulerAngles.z;

            }
            else if (rectMenuCircle.Contains(_IxlaVelInput.TouchPressed))
            {
                touchPressed = _IxlaVelInput.TouchPressed;
                if (touchDown == _IxlaVelInput.InvalidTouch)
                {
                    // A drag that began outside the rect starts from the first pressed point
                    // inside it.
                    touchDown = touchPressed;
                }

                acctualRotaionAngle = GetAngle(touchDown, touchPressed, rectMenuCircle);
                acctualRotaionAngle = acctualRotaionAngle * RotationSpeed;

                // Applied only when the angle changed; the start then moves to the current point,
                // so each frame adds only the new movement.
                if (lastAcctualRotataionAngle != acctualRotaionAngle)
                {
                    SendRotation(acctualRotaionAngle);
                    lastAcctualRotataionAngle = acctualRotaionAngle;
                    touchDown = touchPressed;
                    touchDeltaTime = Time.time;
                }


            }
            else if (rectMenuCircle.Contains(_IxlaVelInput.TouchUp) || (!rectMenuCircle.Contains(_IxlaVelInput.MousePosition) && touchDown != _IxlaVelInput.InvalidTouch))
            {
                // Also treats leaving the rect during an active drag as a release, using the
                // current mouse position as the release point.
                if (!rectMenuCircle.Contains(_IxlaVelInput.MousePosition) && touchDown != _IxlaVelInput.InvalidTouch)
                {
                    touchUp = _IxlaVelInput.MousePosition;
                }
                else
                {
                    touchUp = _IxlaVelInput.TouchUp;
                }


                // Measures from the last drag point and time, so this ratio is degrees per second
                // for the final movement.
                touchAngleSpeedDiff = GetAngle(touchDown, touchUp, rectMenuCircle);
                touchReleseSpeed = Time.time - touchDeltaTime;

                // Mathf.Abs of an int returns an int, so step 15 gives 15/2 + 1 = 8; releasing at
                // 8 degrees per second or faster moves one full step from the press-time z.
                if ((touchAngleSpeedDiff / touchReleseSpeed) >= Mathf.Abs(TouchDegreeOffset) / 2 + 1)
                {
                    SetAngle(lastMenuElulerZ + Mathf.Abs(TouchDegreeOffset));
                }
                else if ((touchAngleSpeedDiff / touchReleseSpeed) <= -(Mathf.Abs(TouchDegreeOffset) / 2 + 1))
                {
                    SetAngle(lastMenuElulerZ - Mathf.Abs(TouchDegreeOffset));
                }
                else
                {
                    // A slower release snaps to the nearest step. For example, z = 37 with step 15
                    // gives remainder 7 and 15-7 = 8. Since 7 < 8, the menu turns back by 7 to 30.
                    rotationAngleMod = transform.localEulerAngles.z % Mathf.Abs(TouchDegreeOffset);

                    // A zero remainder means the menu already sits on a step.
                    if (rotationAngleMod != 0)
                    {
                        rotationModAngleDiff = Mathf.Abs(TouchDegreeOffset) - rotationAngleMod;

                        // A tie goes forward: z = 22.5 with step 15 gives remainder 7.5 and 7.5,
                        // so the menu turns +7.5 to 30.
                        if (rotationAngleMod >= rotationModAngleDiff)
                        {
                            Rotate(rotationModAngleDiff);
                        }
                        if (rotationAngleMod < rotationModAngleDiff)
                        {
                            Rotate(-rotationAngleMod);
                        }

                    }
                }

                // Clearing the points keeps the next frame from treating the old drag as active;
                // GetAngle sets the zone again before it is used.
                touchDown = touchPressed = touchUp = _IxlaVelInput.InvalidTouch;
                touchZone = 0;
            }
            else if (transform.rotation != lastRotaion)
            {
                // Measures the rect again when rotation changed with no touch handling this frame,
                // such as during a tween.
                DrawRect();
            }
            lastRotaion = transform.rotation;
        }

        protected virtual void OnBecameInvisible()
        {
            // A zero-size rect contains no point, so all touches are ignored while the menu is
            // invisible.
            rectMenuCircle = new Rect(0, 0, 0, 0);
        }

        protected virtual void OnBecameVisible()
        {
            DrawRect();
        }

        #endregion

        #region TOUCH_POSITION_MANIPULATIONS

        /// <summary>
        /// GetComponentsInChildren also returns the container itself, hence Length - 1 slots. Each
        /// step is (index - TouchPosition) * TouchDegreeOffset; TouchPosition 2 with -15 gives 30,
        /// 15, 0, -15 and -30 for five slots.
        /// </summary>
        protected virtual void GetTouchDegree()
        {
            TouchLocations = TouchPositionContainer.GetComponentsInChildren<Transform>();
            DegreeSteps = new int[TouchLocations.Length - 1];
            TouchPositions = new Vector3[TouchLocations.Length - 1];
            touchPositionCounter = 0;
            foreach (Transform t in TouchLocations)
            {
                if (t != TouchPositionContainer.transform)
                {
                    DegreeSteps[touchPositionCounter] = (touchPositionCounter - TouchPosition) * TouchDegreeOffset;
                    touchPositionCounter++;
                }
            }
        }

        /// <summary>
        /// Fills the world positions in the same order as DegreeSteps, then asks each direct child
        /// of the menu to run its own GetNewTouchPosition.
        /// </summary>
        protected virtual void GetNewTouchPosition()
        {
            touchPositionCounter = 0;
            foreach (Transform t in TouchLocations)
            {
                if (t != TouchPositionContainer.transform)
                {
                    TouchPositions[touchPositionCounter] = t.position;
                    touchPositionCounter++;
                }
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).SendMessage("GetNewTouchPosition", SendMessageOptions.DontRequireReceiver);
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Treats the straight drag length as arc length on a circle whose radius is half the rect
        /// height. For example, 20 pixels on a rect 200 high gives 0.2 radians, about 11.5 degrees.
        /// The sign comes from the quadrant of the start point.
        /// </summary>
        protected virtual float GetAngle(Vector2 startPoint, Vector2 endPoint, Rect rectOfCircle)
        {
            int tempDirection = 0;
            float tempAngle;

            Vector2 tempTDist = endPoint - startPoint;

            GetTouchZone(startPoint);


            tempAngle = Mathf.Abs(Mathf.Sqrt(Mathf.Pow(tempTDist.x, 2) + Mathf.Pow(tempTDist.y, 2)));
            tempAngle = (tempAngle / (rectOfCircle.height / 2)) * Mathf.Rad2Deg;


            tempDirection = GetABSDirection(tempTDist);

            tempAngle *= tempDirection;

            return tempAngle;
        }

        /// <summary>
        /// Only drags whose x and y move with the same sign or the opposite sign count, depending
        /// on the quadrant; any other direction returns 0. Zone 0 also returns 0, which makes the
        /// angle 0.
        /// </summary>
        protected virtual int GetABSDirection(Vector2 tempTDist)
        {
            int tempDirection = 0;
            switch (touchZone)
            {
                case 1:
                    if (tempTDist.x >= 0.0 && tempTDist.y >= 0.0)
                    { tempDirection = 1; }
                    else if (tempTDist.x <= 0.0 && tempTDist.y <= 0.0)
                    { tempDirection = -1; }
                    else { tempDirection = 0; }
                    break;
                case 2:
                    if (tempTDist.x <= 0.0 && tempTDist.y >= 0.0)
                    { tempDirection = 1; }
                    else if (tempTDist.x >= 0.0 && tempTDist.y <= 0.0)
                    { tempDirection = -1; }
                    else { tempDirection = 0; }
                    break;
                case 3:
                    if (tempTDist.x >= 0.0 && tempTDist.y >= 0.0)
                    { tempDirection = -1; }
                    else if (tempTDist.x <= 0.0 && tempTDist.y <= 0.0)
                    { tempDirection = 1; }
                    else { tempDirection = 0; }
                    break;
                case 4:
                    if (tempTDist.x >= 0.0 && tempTDist.y <= 0.0)
                    { tempDirection = 1; }
                    else if (tempTDist.x <= 0.0 && tempTDist.y >= 0.0)
                    { tempDirection = -1; }
                    else { tempDirection = 0; }
                    break;
            }
            return tempDirection;
        }

        /// <summary>
        /// Splits the rect at its centre: zones 1 and 2 are the right half, with y from yMin to
        /// centre and from centre to yMax. Zones 3 and 4 are the left half, with y from centre to
        /// yMax and from yMin to centre. A point outside the rect keeps the previous zone.
        /// </summary>
        protected virtual void GetTouchZone(Vector2 touchPoint)
        {
            if (GameEngine.Between(touchPoint.x, rectMenuCircle.center.x, rectMenuCircle.xMax) && GameEngine.Between(touchPoint.y, rectMenuCircle.yMin, rectMenuCircle.center.y))
            {
                touchZone = 1;
            }
            else if (GameEngine.Between(touchPoint.x, rectMenuCircle.center.x, rectMenuCircle.xMax) && GameEngine.Between(touchPoint.y, rectMenuCircle.center.y, rectMenuCircle.yMax))
            {
                touchZone = 2;
            }
            else if (GameEngine.Between(touchPoint.x, rectMenuCircle.xMin, rectMenuCircle.center.x) && GameEngine.Between(touchPoint.y, rectMenuCircle.center.y, rectMenuCircle.yMax))
            {
                touchZone = 3;
            }
            else if (GameEngine.Between(touchPoint.x, rectMenuCircle.xMin, rectMenuCircle.center.x) && GameEngine.Between(touchPoint.y, rectMenuCircle.yMin, rectMenuCircle.center.y))
            {
                touchZone = 4;
            }
        }

        /// <summary>
        /// Zeroes the rotation so the screen rect is measured for the unrotated menu, then restores
        /// only z. touchTopCenter ends up as the offset from centre to the top edge, (0,
        /// -height/2).
        /// </summary>
        protected virtual void DrawRect()
        {
            float tempRotaionZ = transform.eulerAngles.z;
            transform.eulerAngles = new Vector3(0, 0, 0);
            rectMenuCircle = GameEngine.GetBoundingRect(transform, guiCam);
            transform.eulerAngles = new Vector3(0, 0, tempRotaionZ);
            touchPointCenter = new Vector2(rectMenuCircle.x + rectMenuCircle.width / 2, rectMenuCircle.y + rectMenuCircle.height / 2);
            touchTopCenter.y = rectMenuCircle.y;
            touchTopCenter.x = touchPointCenter.x;
            touchTopCenter -= touchPointCenter;
        }

        protected virtual void SetClamp(Vector2 clampAngle)
        {
            circleClamp = clampAngle;
        }

        #endregion

        #region ROTATION

        /// <summary>
        /// Adds the angle to the local z and clamps it. With the default clamp, z 350 plus 20 stops
        /// at 360 rather than wrapping. The rect is measured again after GameEngine.Wait(0).
        /// </summary>
        protected virtual void SendRotation(float angle)
        {
            angle = transform.localEulerAngles.z + angle;
            angle = Mathf.Clamp(angle, circleClamp.x, circleClamp.y);
            transform.eulerAngles = new Vector3(0, 0, angle);
            StartCoroutine(WaitForSec(0f));
        }

        protected virtual void SetRotation(Vector3 angle)
        {
            transform.eulerAngles = Vector3.zero;
            transform.eulerAngles = angle;
            DrawRect();
        }

        /// <summary>
        /// Clamps the target and tweens to it over a fixed 0.5 seconds.
        /// </summary>
        protected virtual void SetAngle(float angle)
        {
            angle = Mathf.Clamp(angle, circleClamp.x, circleClamp.y);
            Rotate(0, 0, angle, 0.5f);
        }

        /// <summary>
        /// Duration is half a second per full step, capped at 0.5; a 7-degree turn with step 15
        /// takes 7 × 0.5 / 15, about 0.23 seconds.
        /// </summary>
        protected virtual void Rotate(float angle)
        {
            time = ((Mathf.Abs(angle) * 0.5f) / (Mathf.Abs(TouchDegreeOffset)));
            time = time > 0.5f ? 0.5f : time;
            angle = transform.localEulerAngles.z + angle;
            angle = Mathf.Clamp(angle, circleClamp.x, circleClamp.y);
            Rotate(0, 0, angle, time);
        }

        protected virtual void Rotate(float x, float y, float z, float rTime)
        {
            // ignoretimescale lets the tween run while the time scale is 0.
            iTween.RotateTo(gameObject, iTween.Hash("name", "CircleMenu", "time", rTime, "rotation", new Vector3(x, y, z), "ignoretimescale", true));
            // Measures the rect again 0.04 seconds after the tween's duration, once the menu has
            // settled.
            StartCoroutine(WaitForSec(rTime + 0.04f));
        }

        protected virtual IEnumerator WaitForSec(float t)
        {
            yield return StartCoroutine(GameEngine.Wait(t));
            DrawRect();
        }

        #endregion
    }
}
