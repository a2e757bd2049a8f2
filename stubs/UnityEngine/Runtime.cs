// Stand-in for the Unity engine's runtime: the frame loop with its life cycle, coroutines, scenes,
// time, input, application, resources and PlayerPrefs. Engine is the small host API with which the
// example and the tests do the engine's part: register scenes and assets, step frames, report
// triggers, set input and reachability.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static bool loading;
		static readonly List<string> sceneNames = new List<string> ();
		static readonly List<Action> sceneBuilders = new List<Action> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<KeyValuePair<GameObject, float>> delayed = new List<KeyValuePair<GameObject, float>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static int frame, pendingScene = -1;
		static bool inFrame;
		static AsyncOperation loadOp;

		// Exceptions and unreceived messages, printed as Unity prints them and kept for the host.
		public static readonly List<string> Errors = new List<string> ();
		// What scripts print; written to the console only when Verbose is set.
		public static bool Verbose;
		public static string SceneName { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray (); } }

		// Clears the scene, scenes, assets, time and saved data, for a fresh start in dataPath.
		public static void Reset (string dataPath)
		{
			objects.Clear ();
			resources.Clear ();
			sceneNames.Clear ();
			sceneBuilders.Clear ();
			routines.Clear ();
			delayed.Clear ();
			Errors.Clear ();
			axes.Clear ();
			keys.Clear ();
			frame = 0;
			pendingScene = -1;
			loadOp = null;
			Time.time = 0;
			Time.timeScale = 1;
			Application.persistentDataPath = dataPath;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			PlayerPrefs.Reload ();
		}

		public static void RegisterScene (string name, Action build)
		{
			sceneNames.Add (name);
			sceneBuilders.Add (build);
		}

		// Takes an object and its children out of the scene as an asset: a prefab.
		public static void MakeAsset (GameObject go)
		{
			go.asset = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children)
				MakeAsset (child.gameObject);
		}

		public static void RegisterResource (string path, GameObject prefab)
		{
			MakeAsset (prefab);
			resources[path] = prefab;
		}

		public static void SetAxes (float horizontal, float vertical)
		{
			axes["Horizontal"] = horizontal;
			axes["Vertical"] = vertical;
		}

		public static void PressKey (KeyCode key) { keys.Add (key); }

		public static void SetReachability (bool reachable)
		{
			Application.internetReachability = reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}

		internal static int SceneIndex (string name) { return sceneNames.IndexOf (name); }

		internal static void RequestLoad (int index)
		{
			if (inFrame)
				pendingScene = index;
			else
				LoadScene (index);
		}

		public static void LoadScene (int index)
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			delayed.Clear ();
			SceneName = sceneNames[index];
			loading = true;
			try {
				sceneBuilders[index] ();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is MonoBehaviour && !((MonoBehaviour)c).awoken && go.activeInHierarchy)
							Wake ((MonoBehaviour)c);
		}

		// Runs frames for the given seconds of real time (scaled time may stand still).
		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameStep)
				Step ();
		}

		public static void Step ()
		{
			inFrame = true;
			frame++;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			if (loadOp != null && loadOp.progress < 0.9f)
				loadOp.progress = Mathf.Min (0.9f, loadOp.progress + 0.3f);
			foreach (MonoBehaviour mb in Behaviours ())
				if (!mb.started && mb.awoken && mb.gameObject.activeInHierarchy) {
					mb.started = true;
					Call (mb, "Start");
				}
			foreach (MonoBehaviour mb in Behaviours ())
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
					Call (mb, "Update");
			// Bodies only move by velocity times deltaTime, once a frame after Update; unlike
			// Unity's Rigidbody there is no gravity, no collision and no separate fixed step.
			foreach (GameObject go in objects.ToArray ()) {
				Rigidbody body = go.GetComponent<Rigidbody> ();
				if (body != null && go.activeInHierarchy)
					go.transform.position += body.velocity * Time.deltaTime;
			}
			foreach (Routine r in routines.ToArray ())
				if (r.Ready (frame))
					Advance (r);
			foreach (Routine r in routines.ToArray ())
				if (r.wait is WaitForEndOfFrame)
					Advance (r);
			foreach (KeyValuePair<GameObject, float> d in delayed.ToArray ())
				if (Time.time >= d.Value) {
					delayed.Remove (d);
					Destroy (d.Key, 0);
				}
			axes.Clear ();
			keys.Clear ();
			inFrame = false;
			if (loadOp != null && loadOp.allowSceneActivation && loadOp.progress >= 0.9f) {
				AsyncOperation op = loadOp;
				loadOp = null;
				LoadScene (op.scene);
				op.progress = 1;
			} else if (pendingScene >= 0) {
				int index = pendingScene;
				pendingScene = -1;
				LoadScene (index);
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
							list.Add ((MonoBehaviour)c);
			return list;
		}

		internal static AsyncOperation LoadAsync (int index)
		{
			loadOp = new AsyncOperation ();
			loadOp.scene = index;
			return loadOp;
		}

		// The physics report: the moving object touched the other one. Only a mover with an
		// enabled collider gets OnTriggerEnter, with the other's collider.
		public static void Trigger (GameObject mover, GameObject other)
		{
			if (!mover.activeInHierarchy || !other.activeInHierarchy)
				return;
			Collider own = mover.GetComponent<Collider> ();
			Collider col = other.GetComponent<Collider> ();
			if (own == null || !own.enabled || col == null)
				return;
			// Only the mover's behaviours are called, and neither a Rigidbody nor a trigger
			// collider is required; Unity needs both and also sends OnTriggerEnter to the other
			// object.
			foreach (Component c in mover.components.ToArray ()) {
				MethodInfo m = c is MonoBehaviour ? FindMethod (c.GetType (), "OnTriggerEnter", 1) : null;
				if (m != null)
					Guard (() => Invoke (c, m, new object[] { col }));
			}
		}

		internal static void Wake (MonoBehaviour mb)
		{
			mb.awoken = true;
			Call (mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy)
				Call (mb, "OnEnable");
		}

		// An object came into or went out of the hierarchy: Awake and OnEnable, or OnDisable and
		// its coroutines stopped, for it and its active children.
		internal static void Activate (GameObject go, bool on)
		{
			if (loading)
				return;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
					continue;
				if (on && !mb.awoken)
					Wake (mb);
				else if (mb.enabled && mb.awoken)
					Call (mb, on ? "OnEnable" : "OnDisable");
			}
			if (!on)
				routines.RemoveAll (r => r.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.active)
					Activate (child.gameObject, on);
		}

		internal static GameObject Clone (GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<Component> made = new List<Component> ();
			GameObject copy = CopyTree (source, null, map, made);
			copy.name = source.name + "(Clone)";
			// Every field of each copied component is copied, private and non-serialized ones
			// included, and lists and other references stay shared with the source; Unity's
			// Instantiate copies only serialized fields.
			foreach (Component c in made)
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (c);
						Object mapped;
						if (v is Object && map.TryGetValue ((Object)v, out mapped))
							f.SetValue (c, mapped);
						else if (v is Object[]) {
							Array a = (Array)((Array)v).Clone ();
							for (int i = 0; i < a.Length; i++)
								if (a.GetValue (i) != null && map.TryGetValue ((Object)a.GetValue (i), out mapped))
									a.SetValue (mapped, i);
							f.SetValue (c, a);
						}
					}
			if (copy.activeInHierarchy)
				Activate (copy, true);
			return copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentRaw (parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component n = (Component)c.ShallowCopy ();
				n.gameObject = copy;
				if (n is MonoBehaviour)
					((MonoBehaviour)n).awoken = ((MonoBehaviour)n).started = false;
				copy.components.Add (n);
				map[c] = n;
				made.Add (n);
			}
			foreach (Transform child in source.transform.children.ToArray ())
				CopyTree (child.gameObject, copy.transform, map, made);
			return copy;
		}

		internal static void Destroy (GameObject go, float t)
		{
			if (t > 0) {
				delayed.Add (new KeyValuePair<GameObject, float> (go, Time.time + t));
				return;
			}
			if (go.destroyed)
				return;
			// With no delay the object leaves the scene at once, mid-frame; Unity's Destroy always
			// waits until after the current Update loop.
			if (go.activeInHierarchy)
				Activate (go, false);
			RemoveTree (go);
			go.transform.SetParentRaw (null);
		}

		static void RemoveTree (GameObject go)
		{
			go.destroyed = true;
			objects.Remove (go);
			foreach (Transform child in go.transform.children)
				RemoveTree (child.gameObject);
		}

		internal static MethodInfo FindMethod (Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length == parameters)
						found = m;
			methods[key] = found;
			return found;
		}

		internal static void Invoke (object target, MethodInfo m, object[] args)
		{
			try {
				object result = m.Invoke (target, args);
				if (result is IEnumerator && target is MonoBehaviour)
					StartCoroutine ((MonoBehaviour)target, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		// A life-cycle call: an exception is printed and the frame goes on, as in Unity.
		internal static void Call (MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod (mb.GetType (), name, 0);
			if (m != null)
				Guard (() => Invoke (mb, m, null));
		}

		static void Guard (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Report (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		internal static void Report (string message)
		{
			Errors.Add (message);
			Console.Error.WriteLine (message);
		}

		internal static void Log (object message)
		{
			if (Verbose)
				Console.WriteLine (message);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine ();
			r.owner = owner;
			r.stack.Push (routine);
			routines.Add (r);
			Advance (r);
			return r.handle;
		}

		// Runs a coroutine to its next yield; a yielded IEnumerator runs nested.
		static void Advance (Routine r)
		{
			if (!routines.Contains (r))
				return;
			r.wait = null;
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek ();
				bool more = false;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Report (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
				}
				if (!more) {
					r.stack.Pop ();
					continue;
				}
				if (top.Current is IEnumerator) {
					r.stack.Push ((IEnumerator)top.Current);
					continue;
				}
				r.wait = top.Current;
				r.frame = frame;
				WaitForSeconds w = r.wait as WaitForSeconds;
				r.until = w == null ? 0 : Time.time + w.seconds;
				return;
			}
			routines.Remove (r);
		}

		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
			public readonly Coroutine handle = new Coroutine ();
			public object wait;
			public int frame;
			public float until;

			public bool Ready (int now)
			{
				if (wait is WaitForEndOfFrame || now <= frame)
					return false;
				if (wait is WaitForSeconds)
					return Time.time >= until - 1e-5f;
				return true;
			}
		}
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public float progress { get; internal set; }
		/// <summary>
		/// False by default here; in Unity allowSceneActivation starts true, so here a
		/// LoadLevelAsync scene only activates after a script sets it.
		/// </summary>
		public bool allowSceneActivation { get; set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Return, Escape, Menu, F12 }

	// Axes and keys the host set hold for one frame.
	public static class Input
	{
		public static float GetAxis (string axisName)
		{
			float v;
			return Engine.axes.TryGetValue (axisName, out v) ? v : 0;
		}

		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>
		/// A plain field: frames always advance by FrameStep, unlike Unity, where it changes the
		/// frame rate.
		/// </summary>
		public static int targetFrameRate = -1;
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get; internal set; }
		public static string persistentDataPath { get; internal set; }

		public static void LoadLevel (int index) { Engine.RequestLoad (index); }
		public static void LoadLevel (string name) { Engine.RequestLoad (Engine.SceneIndex (name)); }
		// Progress stops at 0.9 until allowSceneActivation; the scene then loads at the frame's end.
		public static AsyncOperation LoadLevelAsync (string name) { return Engine.LoadAsync (Engine.SceneIndex (name)); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Resources
	{
		// A prefab the host registered under the path, else an image (as a Texture2D named after
		// the path) or a text file under the build's Resources folder, else null.
		public static Object Load (string path)
		{
			Object found;
			if (Engine.resources.TryGetValue (path, out found))
				return found;
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (File.Exists (file + ".png")) {
				// Only the name is set and no pixels are read, unlike Unity, which returns the
				// imported image.
				Texture2D image = new Texture2D ();
				image.name = path;
				return image;
			}
			if (!File.Exists (file + ".txt"))
				return null;
			TextAsset text = new TextAsset ();
			text.name = path;
			text.text = File.ReadAllText (file + ".txt");
			return text;
		}
	}

	// Kept in a file under persistentDataPath; Save writes it.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// Forgets what was not saved and reads the file again, as a new run of the game would.
		internal static void Reload ()
		{
			values = new Dictionary<string, int> ();
			if (File.Exists (FilePath))
				foreach (string line in File.ReadAllLines (FilePath)) {
					int eq = line.LastIndexOf ('=');
					if (eq > 0)
						values[line.Substring (0, eq)] = int.Parse (line.Substring (eq + 1));
				}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int v;
			return values.TryGetValue (key, out v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value) { values[key] = value; }

		public static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> kv in values)
				lines.Add (kv.Key + "=" + kv.Value);
			File.WriteAllLines (FilePath, lines);
		}
	}
}
