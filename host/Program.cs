using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The program's start: loads "Splash", then runs the frame loop and the commands given as
/// arguments (separated by ';') or, with none, read from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShootingGallery");
		if (args.Length >= 2 && args[0] == "--data")
		{
			data = args[1];
			args = args.Skip(2).ToArray();
		}
		Start(data);
		IEnumerable<string> commands = args.Length > 0
			? string.Join(" ", args).Split(';')
			: ReadLines(Console.In);
		foreach (string line in commands)
		{
			if (!Run(line.Trim()))
				break;
		}
		return 0;
	}

	static IEnumerable<string> ReadLines(TextReader reader)
	{
		string line;
		while ((line = reader.ReadLine()) != null)
			yield return line;
	}

	/// <summary>The stand-in of the game's servers on 127.0.0.1, started once for the process.</summary>
	public static readonly GameServer Server = new GameServer();

	/// <summary>Resets the engine on a data folder, registers the scenes and loads the first one.</summary>
	public static void Start(string persistentDataPath)
	{
		Directory.CreateDirectory(persistentDataPath);
		EngineHost.Reset(persistentDataPath);
		Scenes.RegisterAll();
		Application.LoadLevel(Scenes.Names[0]);
		EngineHost.Step();
	}

	static void Listen()
	{
		EngineHost.SceneRequested += name => Console.WriteLine("[Host] request for scene \"" + name + "\"");
		EngineHost.SceneLoaded += name => Console.WriteLine("[Host] scene \"" + name + "\" loaded");
		EngineHost.UrlOpened += url => Console.WriteLine("[Host] URL opened: " + url);
	}

	static Program()
	{
		Listen();
	}

	/// <summary>Runs one command; false when the program should stop.</summary>
	public static bool Run(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
			return true;
		string[] word = line.Split(' ', 2);
		string arg = word.Length > 1 ? word[1].Trim() : "";
		switch (word[0])
		{
			case "frames":
				EngineHost.Run(int.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "seconds":
				EngineHost.Run((int)Math.Ceiling(float.Parse(arg, CultureInfo.InvariantCulture) / EngineHost.FrameDeltaTime));
				break;
			case "tap":
				if (!Tap(arg))
					Console.WriteLine("[Host] no visible object \"" + arg + "\"");
				break;
			case "drag":
				float[] v = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				Drag(new Vector3(v[0], v[1], 0), new Vector3(v[2], v[3], 0), v.Length > 4 ? (int)v[4] : 10);
				break;
			case "type":
				if (TouchScreenKeyboard.Opened == null)
					Console.WriteLine("[Host] no keyboard is open");
				else
				{
					TouchScreenKeyboard.Opened.text = arg;
					TouchScreenKeyboard.Opened.done = true;
					EngineHost.Step();
				}
				break;
			case "print":
				Console.WriteLine("[Host] " + arg + ": " + TextOf(arg));
				break;
			case "aim":
				Player.Aim(arg);
				break;
			case "fire":
				Player.Fire();
				break;
			case "reload":
				Player.Reload();
				break;
			case "pause":
				Player.Pause();
				break;
			case "answer":
				if (!Prime31.EtceteraAndroid.AnswerDialog(arg))
					Console.WriteLine("[Host] the open dialog has no button \"" + arg + "\": " + string.Join(", ", Prime31.EtceteraAndroid.OpenDialogButtons));
				else
					EngineHost.Step();
				break;
			case "background":
				// The phone leaves the game for S seconds of real time (the resume ad counts real time).
				EngineHost.SendApplicationPause(true);
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(arg, CultureInfo.InvariantCulture)));
				EngineHost.SendApplicationPause(false);
				EngineHost.Step();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("[Host] unknown command: " + line);
				break;
		}
		return !EngineHost.QuitRequested;
	}

	/// <summary>Presses and releases the mouse at the screen point of a named object.</summary>
	public static bool Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
			return false;
		Vector3? point = ScreenPointOf(target);
		if (point == null)
			return false;
		Input.SetMouse(point.Value, true);
		EngineHost.Step();
		Input.SetMouse(point.Value, false);
		EngineHost.Step();
		return true;
	}

	/// <summary>Holds the mouse down from one screen point to another over some frames.</summary>
	public static void Drag(Vector3 from, Vector3 to, int frames)
	{
		for (int i = 0; i <= frames; i++)
		{
			Input.SetMouse(Vector3.Lerp(from, to, (float)i / frames), true);
			EngineHost.Step();
		}
		Input.SetMouse(to, false);
		EngineHost.Step();
	}

	/// <summary>The on-screen point of an object as seen by a camera whose ray through it hits it.</summary>
	public static Vector3? ScreenPointOf(GameObject target)
	{
		Collider collider = target.GetComponent<Collider>();
		Vector3 centre = collider != null ? collider.bounds.center : target.transform.position;
		foreach (Camera camera in Camera.allCameras)
		{
			Vector3 point = camera.WorldToScreenPoint(centre);
			RaycastHit hit;
			if (point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height
				&& Physics.Raycast(camera.ScreenPointToRay(point), out hit)
				&& (hit.transform == target.transform || hit.transform.IsChildOf(target.transform)))
				return new Vector3(point.x, point.y, 0);
		}
		return null;
	}

	public static string TextOf(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
			return "(not found)";
		TextMesh text = target.GetComponentInChildren<TextMesh>();
		exSpriteFont font = target.GetComponentInChildren<exSpriteFont>();
		return text != null ? text.text : font != null ? font.text : "(no text)";
	}
}
