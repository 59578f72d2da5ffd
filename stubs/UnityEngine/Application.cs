// Stand-in for Unity's Application, Screen and SystemInfo (the engine is not on this machine): an Android player whose scenes the host builds.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		internal static string s_PersistentDataPath = "", s_LoadedLevelName = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath { get { return s_PersistentDataPath; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static void OpenURL(string url) { EngineHost.RaiseUrlOpened(url); }
		public static void Quit() { EngineHost.QuitRequested = true; }
		// The scene is built at the end of the frame.
		public static void LoadLevel(string name) { Engine.RequestScene(name); }
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.s_SceneOrder.Count) { Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			Engine.RequestScene(Engine.s_SceneOrder[index]);
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get { return 320f; } }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class SystemInfo
	{
		static string s_Model;
		// The machine's model name where the system tells it, else the machine name.
		public static string deviceModel
		{
			get
			{
				if (s_Model == null)
				{
					string path = "/sys/devices/virtual/dmi/id/product_name";
					try { s_Model = File.Exists(path) ? File.ReadAllText(path).Trim() : ""; } catch (Exception) { s_Model = ""; }
					if (s_Model.Length == 0) s_Model = Environment.MachineName;
				}
				return s_Model;
			}
		}
	}
}
