// Stand-in for part of the Unity engine, not Unity's code: the player loop, input, time, screen, resources,
// PlayerPrefs and log that this project's scripts call, and the host's side that the example drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	// The host: scenes registered by name, one frame at a time, in Unity's order.
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(double time, MonoBehaviour script, string method)> invokes = new List<(double, MonoBehaviour, string)> ();
		internal static string levelToLoad;
		internal static double now;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static GameObject pressed;

		public static void Frame () {
			Frame (new Touch[0]);
		}

		// A frame with the finger in that phase at that screen point; it is the mouse too, as on a phone.
		public static void Frame (TouchPhase phase, Vector2 position) {
			Frame (new[] { new Touch { phase = phase, position = position } });
		}

		// A frame in which the typeInto-th text field drawn gets the text; false when no such field took it.
		public static bool Type (int typeInto, string text) {
			GUI.typeInto = typeInto;
			GUI.typed = text;
			Frame ();
			bool taken = GUI.typed == null;
			GUI.typed = null;
			return taken;
		}

		static void Frame (Touch[] touches) {
			if (levelToLoad != null) Load ();
			now += Time.deltaTime;
			Input.touches = touches;
			if (touches.Length > 0) Input.mousePosition = touches[0].position;
			Send ("Awake");
			Send ("Start");
			Triggers ();
			if (touches.Length > 0 && touches[0].phase == TouchPhase.Began && Camera.main) {
				pressed = UnderMouse ();
				if (pressed) pressed.SendMessage ("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
			}
			if (touches.Length > 0 && touches[0].phase == TouchPhase.Ended && pressed) {
				pressed.SendMessage ("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
				pressed = null;
			}
			Send ("Update");
			foreach (var due in invokes.FindAll (i => i.time <= now + 1e-6)) {
				invokes.Remove (due);
				due.script.Call (due.method, null);
			}
			GUI.NewFrame ();
			Send ("OnGUI");
		}

		// Unloads the scene and builds the named one; its active objects are awoken.
		static void Load () {
			string name = levelToLoad;
			levelToLoad = null;
			if (!scenes.ContainsKey (name)) {
				Debug.LogError ("Level '" + name + "' couldn't be loaded");
				return;
			}
			objects.Clear ();
			invokes.Clear ();
			touching.Clear ();
			pressed = null;
			scenes[name] ();
			Send ("Awake");
		}

		// The message to the scripts of the objects active when their turn comes: Awake once, then Start once, then the others.
		static void Send (string message) {
			foreach (GameObject o in objects.ToArray ())
				foreach (Component c in o.components.ToArray ()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !o.activeInHierarchy) continue;
					if (message == "Awake") {
						if (b.awoken) continue;
						b.awoken = true;
					} else if (message == "Start") {
						if (b.started || !b.awoken) continue;
						b.started = true;
					} else if (!b.started) continue;
					b.Call (message, null);
				}
		}

		// 2D trigger enter and exit, from the overlaps of the active boxes.
		static void Triggers () {
			List<Collider2D> boxes = objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Collider2D> ()).Where (c => c).ToList ();
			HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes[i].Overlaps (boxes[j])) overlaps.Add ((boxes[i], boxes[j]));
			foreach (var pair in overlaps.Except (touching)) Trigger ("OnTriggerEnter2D", pair);
			foreach (var pair in touching.Except (overlaps)) Trigger ("OnTriggerExit2D", pair);
			touching = overlaps;
		}

		static void Trigger (string message, (Collider2D a, Collider2D b) pair) {
			pair.a.gameObject.SendMessage (message, pair.b, SendMessageOptions.DontRequireReceiver);
			pair.b.gameObject.SendMessage (message, pair.a, SendMessageOptions.DontRequireReceiver);
		}

		// The nearest active object whose collider the ray from the main camera through the mouse hits.
		static GameObject UnderMouse () {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			GameObject nearest = null;
			float distance = float.MaxValue;
			RaycastHit hit;
			foreach (GameObject o in objects) {
				Collider c = o.GetComponent<Collider> ();
				if (c && o.activeInHierarchy && c.Raycast (ray, out hit, distance)) {
					nearest = o;
					distance = hit.distance;
				}
			}
			return nearest;
		}
	}

	public static class Application {
		// Done at the start of the next frame, as Unity does it after the current one.
		public static void LoadLevel (string name) {
			Engine.levelToLoad = name;
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	// A portrait phone screen.
	public static class Screen {
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Vector3 mousePosition { get; internal set; }

		public static Touch GetTouch (int index) {
			return touches[index];
		}
	}

	// Loads from the folder that the host sets; null when the file is missing.
	public static class Resources {
		public static string folder;

		public static Object Load (string path) {
			return Load (path, null);
		}

		public static T Load<T> (string path) where T : Object {
			return (T)Load (path, typeof(T));
		}

		public static Object Load (string path, Type systemTypeInstance) {
			string directory = Path.Combine (folder, Path.GetDirectoryName (path));
			if (!Directory.Exists (directory)) return null;
			foreach (string file in Directory.GetFiles (directory, Path.GetFileName (path) + ".*")) {
				Type type = systemTypeInstance ?? (Path.GetExtension (file) == ".ttf" ? typeof(Font) : typeof(Texture2D));
				Object asset = (Object)Activator.CreateInstance (type);
				asset.name = Path.GetFileNameWithoutExtension (file);
				return asset;
			}
			return null;
		}
	}

	// Kept in the file that the host opens, a line a key (key, tab, value), so that a relaunch sees them; missing keys give 0 or "".
	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		static string file;

		public static void Open (string path) {
			file = path;
			values.Clear ();
			if (File.Exists (path))
				foreach (string line in File.ReadAllLines (path)) {
					string[] pair = line.Split ('\t', 2);
					values[pair[0]] = pair[1];
				}
		}

		public static int GetInt (string key) {
			int value;
			int.TryParse (GetString (key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static float GetFloat (string key) {
			float value;
			float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}

		public static string GetString (string key) {
			string value;
			return values.TryGetValue (key, out value) ? value : "";
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static void SetFloat (string key, float value) {
			SetString (key, value.ToString ("R", CultureInfo.InvariantCulture));
		}

		public static void SetString (string key, string value) {
			values[key] = value;
			if (file != null) File.WriteAllLines (file, values.Select (pair => pair.Key + "\t" + pair.Value));
		}
	}

	// To the console.
	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}
	}
}
