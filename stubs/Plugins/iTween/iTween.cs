// Stand-in for the iTween plug-in (tween library): a small working tween engine driven by the host's frame loop.
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds one iTween component to the target object. After "delay" it takes the start
/// values, moves them towards the targets over "time" (or distance / "speed") along the ease,
/// then ends or loops, and at each end sends "oncomplete" to "oncompletetarget" (else the target).
/// Time is scaled unless "ignoretimescale" is true. A tween that starts ends a running one of
/// the same kind on the same object, as iTween does.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only five ease types exist here. Any other ease name iTween defines, such as easeInQuad or
	/// spring, given as text makes Enum.Parse in Parse throw instead of easing.
	/// </summary>
	public enum EaseType
	{
		easeOutExpo,
		easeInOutExpo,
		linear,
		easeOutBounce,
		easeInOutBack
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	private enum Kind { MoveTo, ScaleTo, RotateTo, RotateBy, ColorTo, ShakePosition, ShakeRotation }

	private Kind kind;
	private Hashtable args;
	private EaseType ease;
	private LoopType loop;
	private bool isLocal, realTime, started, stopped, paused, reverse;
	private float delay, time, runningTime;
	private Vector3 from, to;
	private GUITexture guiTexture;
	private Renderer[] renderers;
	private Color[] fromColors, toColors;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// iTween's Hash logs an error and returns null for an odd number of arguments. This loop
		// instead drops the unpaired last argument and still returns a table.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }

	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }

	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ColorTo); }

	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition); }

	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents(typeof(iTween)))
		{
			tween.Dispose();
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents(typeof(iTween)))
		{
			tween.paused = true;
			tween.enabled = false;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.GetComponents(typeof(iTween)))
		{
			tween.paused = false;
			tween.enabled = true;
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.ease = args.Contains("easetype") ? Parse<EaseType>(args["easetype"]) : EaseType.easeOutExpo;
		tween.loop = args.Contains("looptype") ? Parse<LoopType>(args["looptype"]) : LoopType.none;
		tween.isLocal = args.Contains("islocal") && System.Convert.ToBoolean(args["islocal"]);
		tween.realTime = args.Contains("ignoretimescale") && System.Convert.ToBoolean(args["ignoretimescale"]);
		tween.delay = Float(args, "delay", 0f);
	}

	private static T Parse<T>(object value)
	{
		return value is T ? (T)value : (T)System.Enum.Parse(typeof(T), value.ToString(), true);
	}

	private static float Float(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	/// <summary>The vector under key (else start), with any x, y, z keys put in.</summary>
	private Vector3 Target(Vector3 start, string key)
	{
		Vector3 value = args.Contains(key) ? (Vector3)args[key] : start;
		return new Vector3(Float(args, "x", value.x), Float(args, "y", value.y), Float(args, "z", value.z));
	}

	void Update()
	{
		if (stopped || paused)
		{
			return;
		}
		float delta = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started)
		{
			if (delay > 0f)
			{
				delay -= delta;
				return;
			}
			Begin();
			delta = 0f;
		}
		runningTime += delta;
		float percent = time > 0f ? Mathf.Clamp01(runningTime / time) : 1f;
		Apply(reverse ? 1f - percent : percent);
		if (percent < 1f)
		{
			return;
		}
		if (loop == LoopType.none)
		{
			Dispose();
		}
		else
		{
			runningTime = 0f;
			reverse = loop == LoopType.pingPong && !reverse;
		}
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (receiver != null)
			{
				receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	private void Begin()
	{
		started = true;
		foreach (iTween other in GetComponents(typeof(iTween)))
		{
			if (other != this && other.started && !other.stopped && other.kind == kind)
			{
				other.Dispose();
			}
		}
		Transform t = transform;
		float distance = 0f;
		switch (kind)
		{
			case Kind.MoveTo:
				from = isLocal ? t.localPosition : t.position;
				to = Target(from, "position");
				distance = Vector3.Distance(from, to);
				break;
			case Kind.ScaleTo:
				from = t.localScale;
				to = Target(from, "scale");
				distance = Vector3.Distance(from, to);
				break;
			case Kind.RotateTo:
				from = isLocal ? t.localEulerAngles : t.eulerAngles;
				to = Target(from, "rotation");
				// Each angle turns the short way round, as iTween does.
				to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
				distance = Vector3.Distance(from, to);
				break;
			case Kind.RotateBy:
				// Amounts are whole turns.
				from = isLocal ? t.localEulerAngles : t.eulerAngles;
				to = from + Target(Vector3.zero, "amount") * 360f;
				distance = Vector3.Distance(from, to);
				break;
			case Kind.ShakePosition:
				from = isLocal ? t.localPosition : t.position;
				to = Target(Vector3.zero, "amount");
				break;
			case Kind.ShakeRotation:
				from = t.eulerAngles;
				to = Target(Vector3.zero, "amount");
				break;
			case Kind.ColorTo:
				guiTexture = GetComponent<GUITexture>();
				renderers = guiTexture != null ? new Renderer[0] : GetComponentsInChildren<Renderer>();
				int count = guiTexture != null ? 1 : renderers.Length;
				fromColors = new Color[count];
				toColors = new Color[count];
				for (int i = 0; i < count; i++)
				{
					Color c = guiTexture != null ? guiTexture.color : renderers[i].material.color;
					fromColors[i] = c;
					// Only the r, g, b and a keys set the target colour here. A "color" argument,
					// which iTween's ColorTo also reads, is ignored, so a tween given only "color"
					// leaves every colour unchanged.
					toColors[i] = new Color(Float(args, "r", c.r), Float(args, "g", c.g), Float(args, "b", c.b), Float(args, "a", c.a));
				}
				if (count > 0)
				{
					distance = Vector3.Distance(new Vector3(fromColors[0].r, fromColors[0].g, fromColors[0].b), new Vector3(toColors[0].r, toColors[0].g, toColors[0].b));
				}
				break;
		}
		bool shake = kind == Kind.ShakePosition || kind == Kind.ShakeRotation;
		time = args.Contains("speed") && !shake ? distance / Float(args, "speed", 1f) : Float(args, "time", 1f);
	}

	private static float Turn(float start, float end)
	{
		return ((end - start) % 360f + 540f) % 360f - 180f;
	}

	private void Apply(float percent)
	{
		Transform t = transform;
		float e = Ease(ease, percent);
		Vector3 value = from + (to - from) * e;
		float left = 1f - percent;
		switch (kind)
		{
			case Kind.MoveTo:
				if (isLocal) t.localPosition = value; else t.position = value;
				break;
			case Kind.ScaleTo:
				t.localScale = value;
				break;
			case Kind.RotateTo:
			case Kind.RotateBy:
				if (isLocal) t.localEulerAngles = value; else t.eulerAngles = value;
				break;
			case Kind.ShakePosition:
				Vector3 offset = new Vector3(Random.Range(-to.x * left, to.x * left), Random.Range(-to.y * left, to.y * left), Random.Range(-to.z * left, to.z * left));
				if (isLocal) t.localPosition = from + offset; else t.position = from + offset;
				break;
			case Kind.ShakeRotation:
				t.eulerAngles = from;
				t.Rotate(new Vector3(Random.Range(-to.x * left, to.x * left), Random.Range(-to.y * left, to.y * left), Random.Range(-to.z * left, to.z * left)));
				break;
			case Kind.ColorTo:
				for (int i = 0; i < fromColors.Length; i++)
				{
					Color c = fromColors[i], d = toColors[i];
					Color now = new Color(c.r + (d.r - c.r) * e, c.g + (d.g - c.g) * e, c.b + (d.b - c.b) * e, c.a + (d.a - c.a) * e);
					if (guiTexture != null) guiTexture.color = now; else renderers[i].material.color = now;
				}
				break;
		}
	}

	/// <summary>Share of the way from start to end at time share p (0..1) of the tween.</summary>
	private static float Ease(EaseType type, float p)
	{
		switch (type)
		{
			case EaseType.easeOutExpo:
				return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
			case EaseType.easeInOutExpo:
				if (p <= 0f || p >= 1f) return p;
				return p < 0.5f ? Mathf.Pow(2f, 20f * p - 10f) / 2f : (2f - Mathf.Pow(2f, 10f - 20f * p)) / 2f;
			case EaseType.easeOutBounce:
				if (p < 1f / 2.75f) return 7.5625f * p * p;
				if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			case EaseType.easeInOutBack:
				const float s = 1.70158f * 1.525f;
				float q = 2f * p;
				return q < 1f ? q * q * ((s + 1f) * q - s) / 2f : ((q - 2f) * (q - 2f) * ((s + 1f) * (q - 2f) + s) + 2f) / 2f;
			default:
				return p;
		}
	}
}
