using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every instance sits in one static list, so a finger latched by one stick is released by the
/// others.
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {

	public Vector2 deadZone = Vector2.zero;
	public bool touchPad, fadeGUI, normalize;
	public Rect touchZone;
	/// <summary>
	/// Starts at -1, then reads 0 whenever the tap window has run out.
	/// </summary>
	public int tapCount = -1;

	private float tapTimeWindow;
	/// <summary>
	/// -1 means no finger is latched.
	/// </summary>
	private int lastFingerId = -1;
	private Vector2 fingerDownPos;
	private float firstDeltaTime;
	private GUITexture gui;
	private Rect defaultRect;
	private Boundary guiBoundary = new Boundary();
	private Vector2 guiTouchOffset,guiCenter;
private static List<Joystick> joysticks;
private static bool enumeratedJoysticks;
private static string joysticksTag = "joystick";
private static float tapTimeDelta = 0.3f;
	public bool isFingerDown {
	get {
		return lastFingerId != -1;
	}
}

/// <summary>
/// Setting a finger id releases this stick if it holds the same finger, so one finger drives only
/// one stick.
/// </summary>
public int latchedFinger
{
	set
	{
		// if another joystick has latched this finger, then we must release it
		if (lastFingerId == value)
		{
		print(lastFingerId + "latchedFinger match with currfingerid" + value);
			Restart();
		}
	}
}

public Vector2 position
{get;private set;}
	/// <summary>
	/// Runs when the component is added in the editor, and requires the joystick tag to exist.
	/// </summary>
	void Reset() 
	{
			try
			{
				gameObject.tag = joysticksTag;
			}
			catch
			{
				Debug.LogError("The \"" + joysticksTag + "\" tag has not yet been defined in the Tag Manager.");
				throw;
			}
	}
	void Awake() {
		Rect inset;
		inset = gameObject.GetComponent<GUITexture> ().pixelInset;
		// Named pads size themselves to the screen: the left pad covers two thirds of the width
		// and the right pad one third. Example: at 1920 wide, 1280 and 640 pixels.
		if (name == "LeftTouchPad") {
						gameObject.GetComponent<GUITexture> ().pixelInset = new Rect (0, 
                                                                                     inset.y, 
                                                                                     Screen.width - Screen.width/3f,
                                                                                     Screen.height);
				} 

		if (name == "RightTouchPad") {
						gameObject.GetComponent<GUITexture> ().pixelInset = new Rect (Screen.width - Screen.width / 3f, 
                                                                                     0f, 
                                                                                     Screen.width / 3f,
                                                                                     Screen.height);
				}

		// A square one seventh of the screen width, placed 4% in from the left.
		if (name == "LeftTouchPad2") {
			gameObject.GetComponent<GUITexture> ().pixelInset = new Rect (Screen.width*0.04f, 
			                                                              inset.y, 
			                                                              Screen.width/7,
			                                                              Screen.width/7);
		}
		gui = GetComponent<GUITexture>();
		
		// Make sure there is a texture assigned to the GUITexture!
		if (gui.texture == null)
		{
			Debug.LogError("Joystick object requires a valid texture!");
			gameObject.active = false;
			return;
		}

		// The static list is built by the first Awake, and again by the first stick of a later
		// scene, which is not in it.
		if(!enumeratedJoysticks || !joysticks.Contains(this))	//更新标识
		{
			try
			{
				GameObject[] goJoysticks = GameObject.FindGameObjectsWithTag(joysticksTag);
				joysticks = new List<Joystick>(goJoysticks.Length);
				foreach (GameObject j in goJoysticks)
				{
					var joystick = j.GetComponent<Joystick>();
					if (joystick == null)
						throw new NullReferenceException("Joystick gameObject found without a suitable Joystick component.");

					joysticks.Add(joystick);
				}
				enumeratedJoysticks = true;
			}
			catch (Exception ex)
			{
				Debug.LogError("Error collecting Joystick objects: " + ex.Message);
				throw;
			}
		}

		// Store the default rect for the gui, so we can snap back to it
		defaultRect = gui.pixelInset;
		
		// Transform x and y are read as screen fractions and folded into the pixel rect. The
		// transform is then zeroed so that only pixelInset places the texture.
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		
		transform.position = new Vector3(0,0,transform.position.z);
		
		if (touchPad)
		{
			// If a texture has been assigned, then use the rect ferom the gui as our touchZone
			touchZone = defaultRect;
		}
		else
		{
			// This is an offset for touch input to match with the top left
			// corner of the GUI
			guiTouchOffset.x = defaultRect.width * 0.5f;
			// Example: a 100x100 knob at x 50 gives a centre x of 100 and travel bounds of 0..100.
			guiTouchOffset.y = defaultRect.height * 0.5f;
			
			// snap offset
			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;
			
			// Cache the screenpos - this assumes that screens rects will not move through the game.
			guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
			guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
			guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
			guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
		}
	}	
	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}

	/// <summary>
	/// Snaps the knob back, drops the finger and zeroes the output. A fading pad returns to almost
	/// transparent.
	/// </summary>
	public void Restart()
	{
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		position = Vector2.zero;
		fingerDownPos = Vector2.zero;
		
		if (touchPad && fadeGUI)
		{
			gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.025f);
		}
	}	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime is the fixed step, so the tap window counts down in fixed
	/// steps.
	/// </summary>
	void FixedUpdate() {
		
		int i = 0;
		int touchCount = Input.touchCount;
		
		#region HANDLE TAP TIMING
		if (tapTimeWindow > 0)
		{
			// Note: tapTimeDelta must be larger than the time of one frame. Otherwise it might never count.
			tapTimeWindow -= Time.deltaTime;
		}
		else
		{
			tapCount = 0;
		}
		#endregion

		// With no touches at all, the stick is released every step.
		if (touchCount == 0)	
		{
			Restart();
		}
		else
		{
			for (; i < touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				Vector2 guiTouchPos = touch.position - guiTouchOffset;
				bool shouldLatchFinger = false;
				
				if (touchPad && touchZone.Contains(touch.position))
				{
					shouldLatchFinger = true;
				}
				else if (gui.HitTest(touch.position))
				{
					shouldLatchFinger = true;
				}

				// Latch the finger if this is a new touch
				if (shouldLatchFinger)
				{
					// A new finger inside the zone takes over even while another finger is
					// latched.
					if ((lastFingerId == -1 || lastFingerId != touch.fingerId))
					{

						if (touchPad)
						{
							if (fadeGUI)
							{
								gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.15f);
							}
						
							lastFingerId = touch.fingerId;
							fingerDownPos = touch.position;
						}

						lastFingerId = touch.fingerId;

						// Accumulate taps if it is within the time window
						if (tapTimeWindow > 0)
						{
							// Taps within 0.3 s of the first are counted. Later taps do not extend
							// the window.
							tapCount++;
						}
						else
						{
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}
						//遍历场景下的所有摇杆
						foreach (Joystick j in joysticks)
						{
							if (j == this) continue;
							// Tells every other stick to let go of this finger.
							j.latchedFinger = touch.fingerId;
						}
					}
				}
			
				if (lastFingerId == touch.fingerId)
				{
					// Override the tap count with what the iPhone SDK reports if it is greater.
					// This is a workaround, since the iPhone SDK does not currently track taps
					// for multiple touches.
					if (touch.tapCount > tapCount)
					{
						tapCount = touch.tapCount;
					}
					
					if (touchPad)
					{
						position = new Vector2(
							Mathf.Clamp((touch.position.x - fingerDownPos.x) / (touchZone.width / 2), -1, 1),
							Mathf.Clamp((touch.position.y - fingerDownPos.y) / (touchZone.height / 2), -1, 1));
						// Touch pads report the raw per-frame finger delta in pixels, so the dead
						// zone and normalizing act in pixel units.
						position = new Vector2 (touch.deltaPosition.x,touch.deltaPosition.y);
					}
					else
					{
						gui.pixelInset = new Rect(
							Mathf.Clamp(guiTouchPos.x, guiBoundary.min.x, guiBoundary.max.x),
							Mathf.Clamp(guiTouchPos.y, guiBoundary.min.y, guiBoundary.max.y),
							gui.pixelInset.width,
							gui.pixelInset.height);
					}

					// Ended or cancelled touches reset the stick after their final move, so the
					// output reads zero.
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						Restart();
					}
				}
			}
		}

		if (!touchPad)
		{
			// Knob offset as -1..1. In the example above, an inset x of 100 gives (100+50-100)/50
			// = 1.
			position = new Vector2(
				(gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x, 
				(gui.pixelInset.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y);
		}

		float absoluteX = Mathf.Abs(position.x);
		float absoluteY = Mathf.Abs(position.y);

		// The dead zone is in output units. With deadZone.x 0.2 and normalize on, 0.6 becomes
		// (0.6-0.2)/0.8 = 0.5.
		if (absoluteX < deadZone.x)
		{
			// Report the joystick as being at the center if it is within the dead zone
			position = new Vector2(0, position.y);
		}
		else if (normalize)
		{
			// Rescale the output after taking the dead zone into account
			position = new Vector2(Mathf.Sign(position.x) * (absoluteX - deadZone.x) / (1 - deadZone.x), position.y);
		}

		if (absoluteY < deadZone.y)
		{
			// Report the joystick as being at the center if it is within the dead zone
			position = new Vector2(position.x, 0);
		}
		else if (normalize)
		{
			// Rescale the output after taking the dead zone into account
			position = new Vector2(position.x, Mathf.Sign(position.y) * (absoluteY - deadZone.y) / (1 - deadZone.y));
		}
	}

}
