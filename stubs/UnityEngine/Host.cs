// Stand-in for the Unity 4 player (a plain stand-in, not Unity rebuilt): the frames, time, input,
// application, screen, saved preferences and log. Host is the stand-in's own API, for the example and
// the tests: it registers scene builders, runs frames and clears the engine's state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject> ();
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		// Set by Application.Quit.
		public static bool quit;

		// Application.LoadLevel (level) builds the next scene with this.
		public static void Register (string level, Action build) {
			scenes [level] = build;
		}

		internal static List<GameObject> Active () {
			return objects.FindAll (go => go.activeInHierarchy);
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / Time.deltaTime); i > 0 && !quit; i--) Frame ();
		}

		// One frame: OnEnable then Start for scripts that have become active and enabled, Update, the
		// physics messages, coroutines, invokes and animation clips that end, then Destroy and a
		// pending LoadLevel. The physics messages come after Update, so that what the host sets between
		// frames reaches Update first, as input does in Unity.
		public static void Frame () {
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			GameObject[] now = objects.ToArray ();
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in now)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) scripts.Add ((MonoBehaviour)c);
			foreach (MonoBehaviour s in scripts)
				if (!s.awoken && s.isActiveAndEnabled) {
					s.awoken = s.live = true;
					s.Call ("OnEnable", null);
				}
			foreach (MonoBehaviour s in scripts)
				if (s.live && !s.started) {
					s.started = true;
					s.Call ("Start", null);
				}
			foreach (MonoBehaviour s in scripts)
				if (s.live && s.started) s.Call ("Update", null);
			Physics.Step (now);
			foreach (GameObject go in now)
				foreach (Component c in go.components.ToArray ()) c.Tick ();
			foreach (GameObject go in destroyQueue.ToArray ()) Remove (go);
			destroyQueue.Clear ();
			Input.wasHeld = Input.mouseHeld;
			if (pendingLevel != null) Load ();
		}

		static void Load () {
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray ()) Remove (go);
			Application.loadedLevelName = level;
			Action build;
			if (scenes.TryGetValue (level, out build)) build ();
			else Debug.Log ("Host: no scene named " + level);
		}

		static void Remove (GameObject go) {
			if (go.destroyed) return;
			go.SetActive (false);
			foreach (GameObject part in go.Tree ()) {
				part.destroyed = true;
				objects.Remove (part);
			}
			go.transform.Attach (null);
		}

		// Destroys every object and puts time, input, preferences and settings back to their start.
		public static void Clear () {
			foreach (GameObject go in objects.ToArray ()) Remove (go);
			destroyQueue.Clear ();
			scenes.Clear ();
			pendingLevel = null;
			quit = false;
			Physics.Clear ();
			PlayerPrefs.values.Clear ();
			Time.frameCount = 0;
			Time.time = 0;
			Input.mousePosition = Vector3.zero;
			Input.mouseHeld = Input.wasHeld = false;
			Input.touches = new Touch[0];
			Application.platform = RuntimePlatform.WindowsPlayer;
			Application.loadedLevelName = null;
			Screen.width = 800;
			Screen.height = 480;
			RenderSettings.fog = false;
		}
	}

	public static class Time {
		public const float deltaTime = 0.02f;
		public static float time { get; internal set; }
		internal static int frameCount;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	// Mouse button 0 and the touches, set by the host each frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool wasHeld;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) {
			return touches [index];
		}

		public static bool GetMouseButton (int button) {
			return mouseHeld;
		}

		public static bool GetMouseButtonDown (int button) {
			return mouseHeld && !wasHeld;
		}

		public static bool GetMouseButtonUp (int button) {
			return !mouseHeld && wasHeld;
		}
	}

	public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) {
			Host.pendingLevel = name;
		}

		public static void Quit () {
			Debug.Log ("Application: Quit");
			Host.quit = true;
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			object value;
			return values.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static string GetString (string key) {
			object value;
			return values.TryGetValue (key, out value) && value is string ? (string)value : "";
		}

		public static void SetString (string key, string value) {
			values [key] = value;
		}

		public static void Save () {
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}
