// Stand-in for Unity's Input and on-screen keyboard (the engine is not on this machine): the host or a test sets the mouse, touches and axes; the frame loop derives presses and releases.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class LocationService
	{
		public bool isEnabledByUser { get; set; }
	}

	public static class Input
	{
		static Vector3 s_Mouse;
		static bool s_Held, s_WasHeld, s_Down, s_Up;
		static Touch[] s_Touches = new Touch[0];
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly LocationService s_Location = new LocationService();

		// Host and tests: the mouse position and whether the left button is held; presses and releases are seen at the next frame.
		public static void SetMouse(Vector3 position, bool buttonHeld) { s_Mouse = position; s_Held = buttonHeld; }
		// Host and tests: the touches of the next frame. After that frame, Began/Moved become Stationary and Ended/Canceled touches are removed.
		public static void SetTouches(params Touch[] touches) { s_Touches = (Touch[])touches.Clone(); }
		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static float GetAxis(string axisName) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static DeviceOrientation deviceOrientation { get; set; }
		public static LocationService location { get { return s_Location; } }

		internal static void Reset()
		{
			s_Mouse = Vector3.zero;
			s_Held = s_WasHeld = s_Down = s_Up = false;
			s_Touches = new Touch[0];
			s_Axes.Clear();
			s_Location.isEnabledByUser = false;
			deviceOrientation = DeviceOrientation.LandscapeLeft;
		}
		internal static void BeginFrame()
		{
			s_Down = s_Held && !s_WasHeld;
			s_Up = !s_Held && s_WasHeld;
			s_WasHeld = s_Held;
		}
		internal static void EndFrame()
		{
			var next = new List<Touch>();
			foreach (Touch t in s_Touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				Touch n = t;
				n.phase = TouchPhase.Stationary;
				n.deltaPosition = Vector2.zero;
				next.Add(n);
			}
			s_Touches = next.ToArray();
		}
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	// The phone's keyboard: the host types into Opened.text and sets Opened.done.
	public sealed class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Opened;
		public static bool hideInput { get; set; }
		bool m_Active = true;
		public string text { get; set; }
		public bool done { get; set; }
		public bool active { get { return m_Active && !done; } set { m_Active = value; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			Opened = new TouchScreenKeyboard { text = text ?? "" };
			Debug.Log("[Keyboard] open (" + keyboardType + (secure ? ", secure" : "") + ")");
			return Opened;
		}
	}
}
