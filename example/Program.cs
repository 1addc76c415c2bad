// Starts the game at scene 0 and plays frames from typed commands (see README.md).
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Builds scene 0 and runs one frame so its Start and OnGUI have run. It then reads one command
	/// per input line until quit, Application.Quit or end of input. Click, tap, key and wait
	/// advance one or more frames through Engine, while show only prints.
	/// </summary>
	public static void Main () {
		Scenes.Register ();
		Engine.Load (0);
		Engine.Frame ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			// RemoveEmptyEntries drops the blanks left by repeated spaces, so "click  10   20"
			// still splits into exactly three words and matches the click case.
			string[] w = line.Trim ().Split (new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			else if (w[0] == "click" && w.Length == 3) Engine.Click (Num (w[1]), Num (w[2]));
			else if (w[0] == "tap" && w.Length == 2) Tap (w[1]);
			else if (w[0] == "key" && w.Length == 2) Engine.Key (w[1]);
			else if (w[0] == "wait" && w.Length == 2) Engine.Wait (Num (w[1]));
			else if (w[0] == "show") Show ();
			else Console.WriteLine ("commands: click X Y | tap NAME | key NAME | wait SECONDS | show | quit");
		}
	}

	/// <summary>
	/// Parses with the invariant culture, so "1.5" reads the same under any system locale. A
	/// malformed number throws FormatException, which Main does not catch, so it ends the program.
	/// </summary>
	static float Num (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	/// <summary>The screen point (320x480, y from the top) of a world point.</summary>
	public static Vector2 ScreenPoint (Vector3 p) {
		// Pixels per world unit, since the orthographic size is half the view's height in world
		// units. With a height of 480 and size 5, u is 48, so world (1, 2) maps to screen (160 +
		// 48, 240 - 96) = (208, 144).
		float u = (Screen.height / 2f) / Camera.main.orthographicSize;
		return new Vector2 (Screen.width / 2f + p.x * u, Screen.height / 2f - p.y * u);
	}

	/// <summary>Clicks the named collider's object; a name that only starts it will do.</summary>
	public static bool Tap (string name) {
		Collider2D hit = null;
		// An exact name wins over a prefix. Only when no collider has exactly this name does the
		// second pass take the first collider whose name starts with it.
		foreach (Collider2D c in Colliders ()) if (c.name == name) { hit = c; break; }
		if (hit == null) foreach (Collider2D c in Colliders ()) if (c.name.StartsWith (name)) { hit = c; break; }
		if (hit == null) { Console.WriteLine ("no collider named " + name); return false; }
		// Clicks the collider's centre, converted back to top-down screen pixels, so the click
		// takes the same path as a typed click.
		Vector2 s = ScreenPoint (hit.transform.position);
		Engine.Click (s.x, s.y);
		return true;
	}

	/// <summary>
	/// Yields the colliders of the children and grandchildren of the two holder paths, then the
	/// roots named hint(Clone) and fb(Clone). A holder missing from the current scene is skipped,
	/// so outside level scenes only those clones can turn up.
	/// </summary>
	static System.Collections.Generic.IEnumerable<Collider2D> Colliders () {
		foreach (string root in new[] {"2 - Foreground/ltrPreHlds", "1 - Middleground/emptyHld"}) {
			GameObject go = GameObject.Find (root);
			if (go == null) continue;
			foreach (Transform t in go.transform) {
				// The implicit bool test skips children with no Collider2D or a destroyed one.
				if (t.collider2D) yield return t.collider2D;
				foreach (Transform k in t) if (k.collider2D) yield return k.collider2D;
			}
		}
		foreach (string tile in new[] {"hint(Clone)", "fb(Clone)"}) {
			GameObject go = GameObject.Find (tile);
			if (go != null) yield return go.collider2D;
		}
	}

	static void Show () {
		// Missing PlayerPrefs keys print as 0. The drawn list is whatever the last frame recorded,
		// so a Show straight after a scene load lists the old scene's GUI until a frame runs.
		Console.WriteLine ("scene " + Application.loadedLevel + ", coins " + PlayerPrefs.GetInt ("CoinsNum") + ", lvlNum " + PlayerPrefs.GetInt ("lvlNum"));
		foreach (Engine.Drawn d in Engine.drawn) Console.WriteLine ("  " + d);
		foreach (Collider2D c in Colliders ()) {
			Vector2 s = ScreenPoint (c.transform.position);
			Console.WriteLine ("  tile " + c.name + " at " + s.x.ToString ("0") + " " + s.y.ToString ("0") + (c.enabled ? "" : " (off)"));
		}
	}
}
