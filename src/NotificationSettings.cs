/*
 * An empty Unity component with no fields or methods.
 */
using UnityEngine;

using IxlaVel.Gaming.Engine;

public class NotificationSettings : MonoBehaviour {
	
}
