// The example player: does the host's part that Unity's player would (loads a scene, built in code in Scenes.cs,
// and runs its frames) and plays one finger from typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Player {

	public static void Main (string[] args) {
		Launch (Path.Combine (Environment.CurrentDirectory, "PlayerPrefs.txt"), args.Length > 0 ? args[0] : "Scene1");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.Write (Command (line));
	}

	// As at a launch: the prefs kept in that file, the scene loaded and its first frame run.
	public static void Launch (string prefsFile, string scene) {
		Engine.scenes["Scene1"] = Scenes.Scene1;
		Engine.scenes["Touch"] = Scenes.Touch;
		Resources.folder = Path.Combine (AppContext.BaseDirectory, "Assets", "Resources");
		PlayerPrefs.Open (prefsFile);
		Application.LoadLevel (scene);
		Engine.Frame ();
	}

	// Plays one command (tap NAME, drag NAME TO, type N TEXT, wait SECONDS, show); returns what it prints.
	public static string Command (string line) {
		string[] words = line.Split (new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		Vector2 from, to;
		int field;
		float seconds;
		if (words.Length == 0) return "";
		if (words[0] == "tap" && words.Length == 2 && Point (words[1], out from)) {
			Touch (from, from, false);
		} else if (words[0] == "drag" && words.Length == 3 && Point (words[1], out from) && Point (words[2], out to)) {
			Touch (from, to, true);
		} else if (words[0] == "type" && words.Length == 3 && int.TryParse (words[1], out field)) {
			if (!Engine.Type (field, words[2])) return "no text field " + field + " on screen\n";
		} else if (words[0] == "wait" && words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			for (int i = (int)Math.Round (seconds / Time.deltaTime); i > 0; i--) Engine.Frame ();
		} else if (words[0] == "show" && words.Length == 1) {
			return Show ();
		} else {
			return "unknown command or name: " + line + "\n";
		}
		return "";
	}

	// A screen point "x,y", or where the active object of that name is on the screen.
	static bool Point (string what, out Vector2 point) {
		string[] xy = what.Split (',');
		float x, y;
		if (xy.Length == 2 && float.TryParse (xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse (xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			point = new Vector2 (x, y);
			return true;
		}
		GameObject o = GameObject.Find (what);
		point = o ? Camera.main.WorldToScreenPoint (o.transform.position) : new Vector3 ();
		return o;
	}

	// The finger down at from, moved to to when it drags, up, and one more frame.
	static void Touch (Vector2 from, Vector2 to, bool drags) {
		Engine.Frame (TouchPhase.Began, from);
		if (drags) Engine.Frame (TouchPhase.Moved, to);
		Engine.Frame (TouchPhase.Ended, to);
		Engine.Frame ();
	}

	// The last frame: what the GUI drew, then the active objects and their positions.
	static string Show () {
		StringBuilder text = new StringBuilder ("GUI:\n");
		foreach (GUI.Drawn d in GUI.drawn)
			text.Append ("  ").Append (d).Append ('\n');
		text.Append ("objects:\n");
		foreach (GameObject o in Engine.objects)
			if (o.activeInHierarchy) text.Append ("  ").Append (o.name).Append (' ').Append (o.transform.position).Append ('\n');
		return text.ToString ();
	}
}
