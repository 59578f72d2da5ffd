using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Carried as the Data of a button's notifications: Container is the touched object.
    /// </summary>
    public class ButtonEventArgs
    {
        public GameObject Container;
    }

    /// <summary>
    /// Touch button. Pressing it posts "gotFocusEvent", releasing posts "lostFocusEvent", and a
    /// release over it posts EventName, each with ButtonEventArgs as Data. It reacts only while
    /// Layer equals GameEngine.CurrentLayer and it is not disabled. A Ray button is hit when its
    /// collider is the nearest one on its object's layer along Cam's ray; a Rect button when its
    /// screen rect holds the point.
    /// </summary>
    public abstract class _Button : MonoBehaviour
    {
        public string EventName;
        public string Layer = "Base";
        public Camera Cam;
        public ButtonType Type = ButtonType.Ray;
        public bool IsDisabled;

        bool isPressed;

        protected virtual void Update()
        {
            if (IsTouched(_IxlaVelInput.TouchDown))
            {
                isPressed = true;
                Post("gotFocusEvent");
            }
            else if (isPressed && _IxlaVelInput.TouchUp != _IxlaVelInput.InvalidTouch)
            {
                isPressed = false;
                Post("lostFocusEvent");
                if (IsTouched(_IxlaVelInput.TouchUp))
                {
                    Post(EventName);
                }
            }
        }

        bool IsTouched(Vector2 point)
        {
            Camera cam = Cam != null ? Cam : Camera.main;
            if (point == _IxlaVelInput.InvalidTouch || IsDisabled || Layer != GameEngine.CurrentLayer || cam == null)
            {
                return false;
            }
            if (Type == ButtonType.Rect)
            {
                return GameEngine.GetBoundingRect(transform, cam).Contains(point);
            }
            // The nearest collider on the button's object layer must be the button's own.
            RaycastHit hit;
            Ray ray = cam.ScreenPointToRay(new Vector3(point.x, Screen.height - point.y, 0f));
            return Physics.Raycast(ray, out hit, float.MaxValue, 1 << gameObject.layer) && hit.collider == GetComponent<Collider>();
        }

        void Post(string name)
        {
            NotificationCentre.PostNotification(new Notification(this, name, new ButtonEventArgs { Container = gameObject }));
        }
    }
}

public class Button : IxlaVel.Gaming.Engine._Button
{
}
