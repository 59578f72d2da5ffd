using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's hands in the level scenes, as the phone build reads them: a finger dragged on
/// the left touch pad aims (MouseLook), a tap on the right touch pad fires (BulletFire), a tap
/// on "Reload" reloads, and the HUD's Pause button pauses. Each prints what came of it.
/// </summary>
public static class Player
{
	const int AimFinger = 1, FireFinger = 2, ReloadFinger = 3;

	/// <summary>"aim NAME" turns until the crosshair is on the object; "aim DX DY [FRAMES]" drags.</summary>
	public static void Aim(string arg)
	{
		string[] word = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float dx, dy;
		if (word.Length >= 2 && float.TryParse(word[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
			&& float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
			Drag(dx, dy, word.Length > 2 ? int.Parse(word[2], CultureInfo.InvariantCulture) : 10);
		else
		{
			GameObject target = GameObject.Find(arg);
			Console.WriteLine("[Player] aim at \"" + arg + "\": " + (target == null ? "no such object" : AimAt(target) ? "on target" : "not on target"));
		}
	}

	/// <summary>Drags a finger over the left touch pad by (dx, dy) pixels.</summary>
	public static void Drag(float dx, float dy, int frames)
	{
		Vector2 finger = new Vector2(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.5f);
		Touch(AimFinger, finger, Vector2.zero, TouchPhase.Began);
		Vector2 step = new Vector2(dx, dy) / Math.Max(frames, 1);
		for (int i = 0; i < frames; i++)
		{
			finger += step;
			Touch(AimFinger, finger, step, TouchPhase.Moved);
		}
		Touch(AimFinger, finger, Vector2.zero, TouchPhase.Ended);
		Report("aimed");
	}

	/// <summary>
	/// Drags on the left pad, correcting a little each frame, until the gun's ray (camera to
	/// crosshair) rests on the first collider of the target not yet hit; false if it never does.
	/// </summary>
	public static bool AimAt(GameObject target)
	{
		BulletFire gun = UnityEngine.Object.FindObjectOfType<BulletFire>();
		MouseLook look = UnityEngine.Object.FindObjectOfType<MouseLook>();
		Collider spot = target.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled && c.tag != "Disable");
		if (gun == null || look == null || spot == null)
			return false;
		Vector2 finger = new Vector2(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.5f);
		Touch(AimFinger, finger, Vector2.zero, TouchPhase.Began);
		int steady = 0;
		for (int i = 0; i < 300 && steady < 3; i++)
		{
			Vector3 eye = gun.cameraObj.transform.position;
			Vector2 error = Angles(spot.bounds.center - eye) - Angles(gun.Crosshair.transform.position - eye);
			steady = error.magnitude < 0.2f && OnTarget(gun, spot) ? steady + 1 : 0;
			// Yaw grows with x; pitch (down positive) shrinks as the finger moves up.
			Vector2 move = new Vector2(0.1f * error.x / (look.sensitivityX + MouseLook.dynamicSensivity),
				-0.1f * error.y / (look.sensitivityY + MouseLook.dynamicSensivity));
			finger += move;
			Touch(AimFinger, finger, move, TouchPhase.Moved);
		}
		Touch(AimFinger, finger, Vector2.zero, TouchPhase.Ended);
		return OnTarget(gun, spot);
	}

	/// <summary>Taps the right touch pad.</summary>
	public static void Fire()
	{
		Vector2 pad = new Vector2(UnityEngine.Screen.width * 0.85f, UnityEngine.Screen.height * 0.5f);
		Touch(FireFinger, pad, Vector2.zero, TouchPhase.Began);
		Touch(FireFinger, pad, Vector2.zero, TouchPhase.Ended);
		Report("fired");
	}

	/// <summary>Taps the HUD's "Reload" prompt where the UI camera shows it; true when it went away.</summary>
	public static bool Reload()
	{
		GameObject reload = GameObject.Find("ReloadButton/Reload");
		Vector3? point = reload == null ? null : Program.ScreenPointOf(reload);
		if (point != null)
		{
			Touch(ReloadFinger, point.Value, Vector2.zero, TouchPhase.Began);
			Touch(ReloadFinger, point.Value, Vector2.zero, TouchPhase.Ended);
		}
		bool reloaded = reload != null && GameObject.Find("ReloadButton/Reload") == null;
		Report(reloaded ? "reloaded" : reload != null ? "reload prompt still there" : "no reload prompt");
		return reloaded;
	}

	/// <summary>Taps the HUD's Pause button.</summary>
	public static bool Pause()
	{
		bool tapped = Program.Tap("Pause/Button");
		Report(tapped ? "paused" : "no pause button");
		return tapped;
	}

	// One frame with one finger on the screen.
	static void Touch(int finger, Vector2 position, Vector2 delta, TouchPhase phase)
	{
		Input.SetTouches(new Touch { fingerId = finger, position = position, deltaPosition = delta, tapCount = 1, phase = phase });
		EngineHost.Step();
	}

	// Yaw right and pitch down in degrees of a direction.
	static Vector2 Angles(Vector3 d)
	{
		float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
		return new Vector2(yaw, pitch);
	}

	static bool OnTarget(BulletFire gun, Collider spot)
	{
		Vector3 eye = gun.cameraObj.transform.position;
		RaycastHit hit;
		return Physics.Raycast(eye, (gun.Crosshair.transform.position - eye).normalized, out hit, 200f) && hit.collider == spot;
	}

	static void Report(string what)
	{
		if (GameObject.Find("ScriptHolder") == null)
			Console.WriteLine("[Player] " + what);
		else
			Console.WriteLine("[Player] " + what + ": score " + LevelManager.CurrLevelScores + ", stars " + LevelManager.CurrLevelStars
				+ ", bullets " + MainClass.TotalBullets + " + " + MainClass.PurchasedBullets + " bought, time " + MainClass.GamePlayTimer
				+ ", state " + MainClass.gamePStateObj);
	}
}
