using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh install, and plays the example's scenes as a player would.</summary>
public abstract class GameTest {
	protected List<string> log = new List<string> ();

	protected GameTest () {
		// The last test's scene closes unheard, as the app does, and this one starts at the splash.
		Scenes.Register ();
		Engine.output = delegate { };
		Engine.Load (0);
		Engine.output = log.Add;
		Engine.quit = false;
		PlayerPrefs.DeleteAll ();
		StoreInventory.pays = false;
		FB.Logout ();
		Screen.SetResolution (320, 480, false);
		UnityEngine.Random.seed = 1;
	}

	protected static void Load (int scene) { Engine.Load (scene); Engine.Frame (); }
	/// <summary>Level lvl (scene lvl+1), with the tutorial done.</summary>
	protected static void Level (int lvl) { PlayerPrefs.SetInt ("TutStat", 0); Load (lvl + 1); }
	protected static int Coins { get { return PlayerPrefs.GetInt ("CoinsNum"); } }
	protected static int Pref (string key) { return PlayerPrefs.GetInt (key); }
	protected static bool Shows (string text) { return Engine.drawn.Any (d => d.text == text); }
	protected static bool Has (string style) { return Engine.drawn.Any (d => d.kind == "Button" && d.style == style); }

	/// <summary>Clicks the middle of the nth button drawn with that style.</summary>
	protected static void Press (string style, int nth = 0) {
		Rect r = Engine.drawn.Where (d => d.kind == "Button" && d.style == style).ElementAt (nth).rect;
		Engine.Click (r.x + r.width / 2f, r.y + r.height / 2f);
	}
	/// <summary>Presses a button that opens a pop-up, and waits for the pop-up to slide in.</summary>
	protected static void Open (string style, int nth = 0) { Press (style, nth); Engine.Wait (1f); }
	protected static void Tap (string name) { Assert.True (Program.Tap (name), name); }
	protected static void Spell (string word) { foreach (char c in word) Tap (c.ToString ()); }
	protected static Transform Tiles { get { return GameObject.Find ("2 - Foreground/ltrPreHlds").transform; } }
	protected static Transform Slots { get { return GameObject.Find ("1 - Middleground/emptyHld").transform; } }
	protected static string Background { get { return GameObject.Find ("1 - Middleground/SpaceBG").GetComponent<SpriteRenderer> ().sprite.name; } }
}
