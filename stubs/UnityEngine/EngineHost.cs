// Stand-in for the Unity engine's player loop (the engine is not on this machine): EngineHost is the host's control of it, Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Each Step hands this fixed value to Time.Advance, so frame length never follows the wall
		/// clock; Unity measures each frame's real duration.
		/// </summary>
		public static float FrameDeltaTime = 1f / 30f;
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool QuitRequested;
		public static event Action<string> SceneRequested;
		public static event Action<string> SceneLoaded;
		public static event Action<string> UrlOpened;

		public static void Reset(string persistentDataPath)
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Screen.SetResolution(1280, 720, true);
			// The random generator is reseeded with the same value on every Reset, so random
			// sequences repeat from run to run; Unity seeds its generator randomly at start-up.
			Random.rng = new System.Random(1);
			QuitRequested = false;
			AudioListener.pause = false;
			TouchScreenKeyboard.Opened = null;
			TouchScreenKeyboard.hideInput = false;
			Application.s_PersistentDataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Load();
		}
		public static void RegisterScene(string name, Action builder) { Engine.s_SceneOrder.Add(name); Engine.s_Scenes[name] = builder; }
		public static void RegisterResource(string path, Object asset)
		{
			List<Object> list;
			if (!Engine.s_Resources.TryGetValue(path, out list)) Engine.s_Resources[path] = list = new List<Object>();
			list.Add(asset);
			if (asset is GameObject) MakePrefab((GameObject)asset);
		}
		// Marks a GameObject built by the host as a prefab asset: out of the scene, no messages, kept across scene loads, Instantiate copies it.
		public static GameObject MakePrefab(GameObject prefab)
		{
			prefab.m_Prefab = true;
			return prefab;
		}
		// Sends OnApplicationPause(paused) to every active script, as when the phone leaves or re-enters the game.
		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Engine.s_Behaviours.ToArray())
				if (mb.m_Live) Engine.Message(mb, "OnApplicationPause", paused, true);
		}
		public static void Step() { Engine.Step(); }
		public static void Run(int frames) { for (int i = 0; i < frames && !QuitRequested; i++) Engine.Step(); }

		internal static void RaiseSceneRequested(string name) { if (SceneRequested != null) SceneRequested(name); }
		internal static void RaiseSceneLoaded(string name) { if (SceneLoaded != null) SceneLoaded(name); }
		internal static void RaiseUrlOpened(string url) { if (UrlOpened != null) UrlOpened(url); }
	}

	static class Engine
	{
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly List<string> s_SceneOrder = new List<string>();
		internal static readonly Dictionary<string, List<Object>> s_Resources = new Dictionary<string, List<Object>>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_PendingAwake = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_Destroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Tuple<MonoBehaviour, string, float>> s_Invokes = new List<Tuple<MonoBehaviour, string, float>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> s_Methods = new Dictionary<Tuple<Type, string>, MethodInfo[]>();
		internal static string s_PendingScene;
		static bool s_InFrame;
		static int s_Building;
		/// <summary>
		/// Outside a Step, Awake for a new or newly activated script waits in s_PendingAwake until
		/// the next Step's Flush. Unity runs Awake inside Instantiate, AddComponent or SetActive
		/// itself.
		/// </summary>
		static bool Defer { get { return !s_InFrame || s_Building > 0; } }

		internal static void Reset()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (mb.m_Live) { mb.m_Live = false; Message(mb, "OnDisable", null, false); }
			foreach (GameObject go in s_Objects.ToArray())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			s_Objects.Clear(); s_Behaviours.Clear(); s_PendingAwake.Clear(); s_Coroutines.Clear(); s_Destroy.Clear(); s_Invokes.Clear();
			s_Scenes.Clear(); s_SceneOrder.Clear(); s_Resources.Clear();
			s_PendingScene = null; s_InFrame = false; s_Building = 0;
			Application.s_LoadedLevelName = "";
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static GameObject[] Objects() { return s_Objects.Where(g => !g.m_Destroyed && !g.IsPrefab).ToArray(); }

		// Life cycle: Awake when the object is active (deferred while the host builds), OnEnable/OnDisable with the live state.
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			s_Behaviours.Add(mb);
			TryAwake(mb);
		}
		internal static void Created(GameObject root)
		{
			MonoBehaviour[] all = root.GetComponentsInChildren<MonoBehaviour>(true);
			s_Behaviours.AddRange(all);
			foreach (MonoBehaviour mb in all) TryAwake(mb);
		}
		static void TryAwake(MonoBehaviour mb)
		{
			if (mb.m_Awoken || mb.m_Destroyed || mb.m_GameObject.IsPrefab || !mb.m_GameObject.activeInHierarchy) return;
			if (Defer) { if (!s_PendingAwake.Contains(mb)) s_PendingAwake.Add(mb); return; }
			mb.m_Awoken = true;
			Message(mb, "Awake", null, false);
			UpdateLive(mb);
		}
		static void UpdateLive(MonoBehaviour mb)
		{
			bool live = mb.m_Awoken && !mb.m_Destroyed && mb.m_Enabled && !mb.m_GameObject.IsPrefab && mb.m_GameObject.activeInHierarchy;
			if (live == mb.m_Live) return;
			mb.m_Live = live;
			Message(mb, live ? "OnEnable" : "OnDisable", null, false);
		}
		internal static void ActiveChanged(GameObject go)
		{
			bool active = go.activeInHierarchy;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (!active) StopCoroutines(mb, null);
				if (mb.m_Awoken) UpdateLive(mb); else TryAwake(mb);
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.m_Awoken) UpdateLive(mb);
		}
		static void Flush()
		{
			while (s_PendingAwake.Count > 0)
			{
				MonoBehaviour[] batch = s_PendingAwake.ToArray();
				s_PendingAwake.Clear();
				foreach (MonoBehaviour mb in batch) TryAwake(mb);
			}
		}

		// Messages by reflection, private methods included, base classes searched.
		static MethodInfo[] Methods(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo[] found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && list.All(x => x.GetBaseDefinition() != m.GetBaseDefinition())) list.Add(m);
			return s_Methods[key] = list.ToArray();
		}
		internal static bool Has(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }
		// Calls the method and returns its result; a missing method gives null.
		internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				if (!hasArg) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": calling function " + name + " with no parameters but the function requires 1."); return null; }
				Type pt = ps[0].ParameterType;
				if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg))
				{
					try { arg = pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt); }
					catch (Exception) { Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong parameter type"); return null; }
				}
				args = new[] { arg };
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return null;
		}
		// A message: the method is called if present; a returned IEnumerator runs as a coroutine.
		internal static bool Message(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			if (!Has(mb, name)) return false;
			IEnumerator e = Call(mb, name, arg, hasArg) as IEnumerator;
			if (e != null) StartCoroutine(mb, e, name);
			return true;
		}
		internal static bool Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_Destroyed) received |= Message((MonoBehaviour)c, name, arg, hasArg);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return received;
		}

		// Invoke on scaled time.
		internal static void AddInvoke(MonoBehaviour mb, string name, float time) { s_Invokes.Add(Tuple.Create(mb, name, Time.time + time)); }
		static void RunInvokes()
		{
			var due = s_Invokes.Where(i => i.Item3 <= Time.time).OrderBy(i => i.Item3).ToList();
			s_Invokes.RemoveAll(i => due.Any(x => ReferenceEquals(x, i)));
			foreach (var i in due)
				if (!i.Item1.m_Destroyed && !Message(i.Item1, i.Item2, null, false))
					Debug.LogError("Trying to Invoke method: " + i.Item1.GetType().Name + "." + i.Item2 + " couldn't be called.");
		}

		// Coroutines: yield null, WaitForSeconds (scaled), a Coroutine or IEnumerator (nested), a WWW (until done).
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = mb, m_Routine = routine, m_Method = method };
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				co.m_Done = true;
				foreach (Coroutine waiter in s_Coroutines.ToArray())
					if (!waiter.m_Done && waiter.m_Wait == co && Alive(waiter)) Advance(waiter);
				return;
			}
			co.m_Frame = Time.frameCount;
			object w = co.m_Routine.Current;
			if (w is WaitForSeconds) co.m_ResumeAt = Time.time + ((WaitForSeconds)w).m_Seconds;
			else if (w is IEnumerator) w = StartCoroutine(co.m_Owner, (IEnumerator)w, null);
			co.m_Wait = w;
		}
		static bool Alive(Coroutine co) { return !co.m_Owner.m_Destroyed && co.m_Owner.m_GameObject.activeInHierarchy; }
		static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (!Alive(co)) { co.m_Done = true; continue; }
				if (co.m_Frame != Time.frameCount && Ready(co)) Advance(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}
		internal static void StopCoroutines(MonoBehaviour mb, string method)
		{
			foreach (Coroutine co in s_Coroutines)
				if (co.m_Owner == (object)mb && (method == null || co.m_Method == method)) co.m_Done = true;
		}

		// Destroy: at the end of the frame, or after a delay in scaled time.
		internal static void ScheduleDestroy(Object obj, float t) { s_Destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		static void RunDestroys()
		{
			var due = s_Destroy.Where(d => d.Value <= Time.time).ToList();
			s_Destroy.RemoveAll(d => d.Value <= Time.time);
			foreach (var d in due) if (!d.Key.m_Destroyed) DestroyNow(d.Key);
		}
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				Transform[] all = go.GetComponentsInChildren<Transform>(true);
				foreach (Transform t in all)
					foreach (Component x in t.gameObject.m_Components.ToArray())
						if (x is MonoBehaviour && ((MonoBehaviour)x).m_Live) { ((MonoBehaviour)x).m_Live = false; Message((MonoBehaviour)x, "OnDisable", null, false); }
				foreach (Transform t in all)
					foreach (Component x in t.gameObject.m_Components.ToArray())
						if (x is MonoBehaviour && ((MonoBehaviour)x).m_Awoken && !x.m_Destroyed) Message((MonoBehaviour)x, "OnDestroy", null, false);
				foreach (Transform t in all)
				{
					t.gameObject.m_Destroyed = true;
					foreach (Component x in t.gameObject.m_Components) x.m_Destroyed = true;
					s_Objects.RemoveAll(g => ReferenceEquals(g, t.gameObject));
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.RemoveAll(x => ReferenceEquals(x, go.transform));
			}
			else if (c is Transform) Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Live) { mb.m_Live = false; Message(mb, "OnDisable", null, false); }
				if (mb != null && mb.m_Awoken) Message(mb, "OnDestroy", null, false);
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else obj.m_Destroyed = true;
		}

		// Scenes: Application.LoadLevel asks; the load runs at the end of the frame.
		internal static void RequestScene(string name)
		{
			s_PendingScene = name;
			EngineHost.RaiseSceneRequested(name);
		}
		static void LoadScene(string name)
		{
			Action builder;
			// An unknown scene name writes a plain log line and leaves the current scene in place;
			// Unity reports a scene missing from the build settings as an error.
			if (!s_Scenes.TryGetValue(name, out builder)) { Debug.Log("Scene \"" + name + "\" has no builder: it cannot be loaded"); return; }
			foreach (GameObject go in Objects())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			Application.s_LoadedLevelName = name;
			s_Building++;
			try { builder(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { s_Building--; }
			Flush();
			EngineHost.RaiseSceneLoaded(name);
		}

		// One frame.
		internal static void Step()
		{
			if (s_InFrame) return;
			s_InFrame = true;
			try
			{
				Time.Advance(EngineHost.FrameDeltaTime);
				Input.BeginFrame();
				Flush();
				for (int pass = 0; pass < 10; pass++)
				{
					MonoBehaviour[] start = s_Behaviours.Where(b => b.m_Live && !b.m_Started).ToArray();
					if (start.Length == 0) break;
					foreach (MonoBehaviour mb in start)
						if (mb.m_Live && !mb.m_Started) { mb.m_Started = true; Message(mb, "Start", null, false); }
				}
				// FixedUpdate runs exactly once per Step while timeScale is above zero. In Unity
				// it runs zero or more times per frame to keep pace with the fixed timestep.
				if (Time.timeScale > 0) Run("FixedUpdate");
				Run("Update");
				RunInvokes();
				RunCoroutines();
				Run("LateUpdate");
				UpdateVisibility();
				RunDestroys();
				if (s_PendingScene != null)
				{
					string scene = s_PendingScene;
					s_PendingScene = null;
					LoadScene(scene);
				}
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
				Input.EndFrame();
			}
			finally { s_InFrame = false; }
		}
		static void Run(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Live && mb.m_Started && !mb.m_Destroyed && Has(mb, message)) Message(mb, message, null, false);
		}
		// OnBecameVisible / OnBecameInvisible when a renderer enters or leaves every camera's view.
		static void UpdateVisibility()
		{
			Camera[] cameras = Camera.allCameras;
			foreach (GameObject go in Objects())
				foreach (Component c in go.m_Components.ToArray())
				{
					Renderer r = c as Renderer;
					if (r == null || r.m_Destroyed) continue;
					bool visible = r.m_Enabled && go.activeInHierarchy && cameras.Any(cam => cam.Sees(r.bounds));
					if (visible == r.m_Visible) continue;
					r.m_Visible = visible;
					foreach (Component x in go.m_Components.ToArray())
						if (x is MonoBehaviour && !x.m_Destroyed) Message((MonoBehaviour)x, visible ? "OnBecameVisible" : "OnBecameInvisible", null, false);
				}
		}
	}
}
