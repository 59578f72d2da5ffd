using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The first touch, else the mouse, in GUI space (origin top-left, the space of
    /// GameEngine.GetBoundingRect). TouchDown/TouchPressed/TouchUp hold the point in the press
    /// frame / while held / in the release frame, else InvalidTouch; they stay invalid while a
    /// message box is on (its buttons read _IxlaVelInputMBox).
    /// </summary>
    public abstract class _IxlaVelInput : MonoBehaviour
    {
        public static readonly Vector2 InvalidTouch = new Vector2(-10000f, -10000f);

        public static Vector2 TouchDown { get { return GameEngine.IsMessageOn ? InvalidTouch : Read(TouchPhase.Began); } }
        public static Vector2 TouchPressed { get { return GameEngine.IsMessageOn ? InvalidTouch : Read(TouchPhase.Stationary); } }
        public static Vector2 TouchUp { get { return GameEngine.IsMessageOn ? InvalidTouch : Read(TouchPhase.Ended); } }

        public static Vector2 MousePosition
        {
            get
            {
                Vector2 point = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
                return new Vector2(point.x, Screen.height - point.y);
            }
        }

        /// <summary>
        /// Began: press frame; Ended: release frame; Stationary: any frame while held.
        /// </summary>
        internal static Vector2 Read(TouchPhase state)
        {
            bool isHit;
            if (Input.touchCount > 0)
            {
                TouchPhase phase = Input.GetTouch(0).phase;
                bool isEnded = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
                isHit = state == TouchPhase.Began ? phase == TouchPhase.Began : state == TouchPhase.Ended ? isEnded : !isEnded;
            }
            else
            {
                isHit = state == TouchPhase.Began ? Input.GetMouseButtonDown(0) : state == TouchPhase.Ended ? Input.GetMouseButtonUp(0) : Input.GetMouseButton(0);
            }
            return isHit ? MousePosition : InvalidTouch;
        }
    }

    /// <summary>
    /// Input of the message box: the release point in the release frame, else InvalidTouch.
    /// </summary>
    public abstract class _IxlaVelInputMBox : MonoBehaviour
    {
        public static Vector2 TouchUp { get { return _IxlaVelInput.Read(TouchPhase.Ended); } }
    }
}

public class IxlaVelInput : IxlaVel.Gaming.Engine._IxlaVelInput
{
}

public class IxlaVelInputMBox : IxlaVel.Gaming.Engine._IxlaVelInputMBox
{
}
