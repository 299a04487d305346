// Stand-in for the Unity engine (UnityEngine), not the engine: the player loop that a host drives
// (levels built by host builders, frames, fixed steps, coroutines), time, input, application and
// resources. Message methods are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The host's handle on the engine: level builders, start and frames.</summary>
	public static class Engine {
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static bool quit;
		internal static int pendingLevel;
		internal static double time, realTime;
		static double fixedTime;
		static bool building;
		static List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		/// <summary>Empties the engine and loads the level.</summary>
		public static void Start(int level) {
			GameObject.all.Clear();
			routines.Clear();
			time = realTime = fixedTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Input.acceleration = Vector3.zero;
			Input.mouseButton = quit = false;
			Input.down.Clear();
			Application.targetFrameRate = Screen.sleepTimeout = 0;
			Load(level);
		}

		static void Load(int level) {
			pendingLevel = -1;
			foreach(GameObject g in GameObject.all.ToArray()) {
				Transform root = g.transform;
				while(root.parent != null) root = root.parent;
				if(root.gameObject.keep) continue;
				GameObject.all.Remove(g);
				g.destroyed = true;
			}
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			building = true;
			levels[level]();
			building = false;
			Application.loadedLevel = level;
			Console.WriteLine("level " + level + " loaded");
			foreach(MonoBehaviour b in Scripts()) if(!b.awoken && b.gameObject.activeInHierarchy) Wake(b);
		}

		/// <summary>One frame of 1/targetFrameRate s: fixed steps, Update, coroutines, a pending load.</summary>
		public static void Frame() {
			double dt = 1.0 / FrameRate();
			Time.frameCount++;
			realTime += dt;
			time += dt * Time.timeScale;
			while(fixedTime + 0.02 <= time + 1e-6) {
				fixedTime += 0.02;
				Time.deltaTime = 0.02f;
				Each("FixedUpdate");
				foreach(GameObject g in GameObject.all.ToArray()) {
					Rigidbody r = g.rigidbody;
					if(r != null && g.activeInHierarchy) r.Step(0.02f);
				}
			}
			Time.deltaTime = (float)(dt * Time.timeScale);
			Each("Update");
			foreach(Routine r in routines.ToArray()) {
				if(routines.Contains(r) && r.frame < Time.frameCount && r.until <= time + 1e-6) {
					routines.Remove(r);
					Resume(r);
				}
			}
			Input.down.Clear();
			if(pendingLevel >= 0) Load(pendingLevel);
		}

		/// <summary>Runs frames for that many seconds of game time, or until the game quits.</summary>
		public static void Run(float seconds) {
			for(int n = (int)Math.Round(seconds * FrameRate()); n > 0 && !quit; n--) Frame();
		}

		static int FrameRate() {
			return Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
		}

		static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject g in GameObject.all.ToArray()) foreach(Component c in g.components) if(c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>Start once for each enabled script, then the message to every started one.</summary>
		static void Each(string message) {
			foreach(MonoBehaviour b in Scripts()) {
				if(b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach(MonoBehaviour b in Scripts()) if(b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		/// <summary>Awake the first time the object is active, OnEnable each time it becomes so.</summary>
		internal static void Wake(GameObject g) {
			if(building) return;
			foreach(Component c in g.components.ToArray()) if(c is MonoBehaviour) Wake((MonoBehaviour)c);
			foreach(Transform t in g.transform.children.ToArray()) if(t.gameObject.activeInHierarchy) Wake(t.gameObject);
		}

		static void Wake(MonoBehaviour b) {
			if(!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if(b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		/// <summary>Calls the script's method of that name, if it has one; an error is printed, as the engine logs it.</summary>
		internal static void Call(MonoBehaviour b, string name, object value = null) {
			MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) return;
			try {
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
			} catch(Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Resume(new Routine { owner = owner, body = body });
		}

		static void Resume(Routine r) {
			if(!r.body.MoveNext()) return;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.until = time + (w == null ? 0 : w.seconds);
			r.frame = Time.frameCount;
			routines.Add(r);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
	}

	/// <summary>Holds what the host sets: tilt, mouse button 0, buttons and keys down this frame.</summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static bool mouseButton;
		public static HashSet<string> down = new HashSet<string>();

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseButton;
		}

		public static bool GetButtonDown(string buttonName) {
			return down.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key.ToString());
		}
	}

	public struct Touch {
	}

	public enum KeyCode {
		JoystickButton0
	}

	public static class Application {
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}

		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}

		/// <summary>The host registers an asset; a game object becomes a prefab, in no level.</summary>
		public static void Add(string path, Object asset) {
			if(asset is GameObject) ((GameObject)asset).Detach();
			assets[path] = asset;
		}
	}
}
