// The engine's part: the scenes of the build, made in code (Unity's build order).
using System.Reflection;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Level n uses Answers[n - 1]. Each answer must be lowercase a to z only, since Level picks
	/// letter tiles by ans[i] - 'a'.
	/// </summary>
	public static readonly string[] Answers = {"facebook", "twitter", "google", "youtube", "skype", "amazon", "ebay", "yahoo",
		"apple", "android", "firefox", "chrome", "opera", "safari", "netflix", "spotify"};
	/// <summary>
	/// Scene table order is 0 splash, 1 welcome, 2 to 17 the sixteen levels, then the final scene,
	/// so this is 16 + 2 = 18.
	/// </summary>
	public static int Final { get { return Answers.Length + 2; } }
	/// <summary>
	/// Prefabs built on the first Level call and reused by every later level. Engine.Load destroys
	/// only scene objects, and prefabs are kept out of that list.
	/// </summary>
	static GameObject[] letters;
	static GameObject hint, fb;

	/// <summary>
	/// Clears the table first, so calling this twice does not append duplicates. Each entry's
	/// position in the list is the scene number that Engine.Load and Application.LoadLevel take.
	/// </summary>
	public static void Register () {
		Engine.scenes.Clear ();
		Engine.scenes.Add (delegate { Add<SplashScript> (new GameObject ("Splash")); });
		Engine.scenes.Add (Welcome);
		for (int i = 0; i < Answers.Length; i++) {
			// Copied into a fresh local each pass, so every delegate keeps its own level number.
			// Capturing the shared loop variable would give every scene its final value, 16, and
			// Level(17) would index past Answers.
			int lvl = i + 1;
			Engine.scenes.Add (delegate { Level (lvl); });
		}
		Engine.scenes.Add (delegate { Add<FinalScript> (new GameObject ("Final")); });
	}

	/// <summary>Adds a component and gives its skins blank styles and its sounds named placeholders.</summary>
	static T Add<T> (GameObject go) where T : Component, new () {
		// AddComponent already runs Awake, so Awake sees the skin and clip fields still unset;
		// they are filled only after it returns.
		T c = go.AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			if (f.FieldType == typeof (GUISkin)) {
				GUISkin skin = new GUISkin ();
				skin.name = f.Name;
				// Sixteen styles are named like "PopupSkin[3]", which is the style text Show
				// prints for each drawn item. A script indexing customStyles past 15 would throw.
				skin.customStyles = new GUIStyle[16];
				for (int i = 0; i < 16; i++) skin.customStyles[i] = new GUIStyle { name = f.Name + "[" + i + "]" };
				f.SetValue (c, skin);
			} else if (f.FieldType == typeof (AudioClip)) {
				AudioClip clip = new AudioClip ();
				clip.name = f.Name;
				f.SetValue (c, clip);
			}
		}
		return c;
	}

	/// <summary>
	/// The stub Transform does not offset a child by its parent, so x and y here are scene
	/// coordinates; the parent only groups the object and scales it.
	/// </summary>
	static GameObject Child (GameObject parent, string name, float x, float y, float scale) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		go.transform.position = new Vector3 (x, y, 0f);
		go.transform.localScale = new Vector3 (scale, scale, 1f);
		return go;
	}

	/// <summary>
	/// Only the name and size are kept; the centre passed to Bounds is dropped.
	/// </summary>
	static Sprite Sprite (string name, float w, float h) {
		Sprite s = new Sprite ();
		s.name = name;
		s.bounds = new Bounds (new Vector3 (), new Vector3 (w, h, 0f));
		return s;
	}

	/// <summary>
	/// Built as a prefab, so it gets no Awake or frames itself. Instantiate copies it with its
	/// renderer, collider and AnimateLtr and appends "(Clone)" to the name, which is how
	/// hint(Clone) and fb(Clone) are found.
	/// </summary>
	static GameObject Tile (string name) {
		GameObject go = Engine.Prefab (name);
		go.AddComponent<SpriteRenderer> ();
		go.AddComponent<Collider2D> ();
		go.AddComponent<AnimateLtr> ();
		return go;
	}

	static GameObject Background () {
		GameObject mid = new GameObject ("1 - Middleground");
		// SpaceBG must stay the first child, because Level sets its sprite through GetChild(0).
		Child (mid, "SpaceBG", 0f, 0f, 1f).AddComponent<SpriteRenderer> ();
		return mid;
	}

	/// <summary>
	/// The analytics component is wired after Add, so the Analytics script's Awake runs before
	/// googleAnalytics is set.
	/// </summary>
	static Analytics Analytics (GameObject main) {
		Analytics a = Add<Analytics> (main);
		a.googleAnalytics = main.AddComponent<GoogleAnalyticsV3> ();
		return a;
	}

	/// <summary>
	/// Scene 1: the welcome menu, with every script on one Main object. Each Add runs its script's
	/// Awake at once, in this order.
	/// </summary>
	static void Welcome () {
		Background ();
		GameObject main = new GameObject ("Main");
		Analytics (main);
		Add<AlterBG> (main);
		Add<SoundWlc> (main);
		Add<CoinsScript> (main);
		Add<FreeCoinsScript> (main);
		Add<ExtraPpScript> (main);
		Add<IAP_PurchScript> (main);
		Add<UntAdScript> (main);
		Add<AdColScript> (main);
		Add<fbFuns> (main);
		Add<MoreAppsIos> (main);
		Add<WelcomeScript> (main);
	}

	/// <summary>
	/// lvl runs from 1 to Answers.Length, matching the scene number minus 1.
	/// </summary>
	static void Level (int lvl) {
		// On the first level only, builds 26 letter tiles indexed 0 for a up to 25 for z, plus the
		// hint and fb tiles.
		if (letters == null) {
			letters = new GameObject[26];
			for (int i = 0; i < 26; i++) letters[i] = Tile ("letter" + (char)('a' + i));
			hint = Tile ("hint");
			fb = Tile ("fb");
		}
		string ans = Answers[lvl - 1];
		GameObject mid = Background ();
		// The three backgrounds go to AlterBG at the end. Index 0 is shown at the start.
		Sprite[] bg = {Sprite ("normal", 6.4f, 10f), Sprite ("wrong", 6.4f, 10f), Sprite ("correct", 6.4f, 10f)};
		mid.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = bg[0];
		GameObject slots = Child (mid, "emptyHld", 0f, 0f, 1f);
		// Slots are centred on x = 0 at 0.7 units apart. For "ebay" (4 letters) the offsets are (i
		// - 1.5) * 0.7: -1.05, -0.35, 0.35 and 1.05.
		for (int i = 0; i < ans.Length; i++)
			Child (slots, "slot" + i, (i - (ans.Length - 1) / 2f) * 0.7f, -1.2f, 0.6f).AddComponent<SpriteRenderer> ();
		GameObject fore = new GameObject ("2 - Foreground");
		GameObject hld = Child (fore, "letterHld", 0f, 0f, 1f);
		// Twenty letter positions in two rows of ten. pos0 to pos9 are at y -2.6 and pos10 to
		// pos19 at y -3.6, with x from -3 to about 3.0 in steps of 0.667.
		for (int i = 0; i < 20; i++) Child (hld, "pos" + i, -3f + (i % 10) * 0.667f, i < 10 ? -2.6f : -3.6f, 0.6f);
		// Created empty. Program's collider list looks here as "2 - Foreground/ltrPreHlds".
		Child (fore, "ltrPreHlds", 0f, 0f, 1f);
		GameObject top = new GameObject ("topBar");
		top.transform.position = new Vector3 (0f, 4.6f, 0f);
		top.AddComponent<SpriteRenderer> ().sprite = Sprite ("topBar", 3.2f, 0.8f);
		top.AddComponent<TopMenuScript> ();
		GameObject coinsIcon = new GameObject ("coinsIcon");
		coinsIcon.transform.position = new Vector3 (2.5f, 4.6f, 0f);
		coinsIcon.AddComponent<TopPosition> ();

		GameObject main = new GameObject ("Main");
		Add<SoundsHelper> (main);
		Analytics (main);
		Add<CoinsScript> (main);
		Add<TopStyleScript> (main);
		CorrectPop crct = Add<CorrectPop> (main);
		// For "facebook" this gives "Facebook".
		crct.FrstPic = char.ToUpper (ans[0]) + ans.Substring (1);
		crct.ScndPic = "Level " + lvl + " logo";
		crct.FactTexture = new Texture2D ();
		crct.FactTexture.name = "lvl" + lvl;
		crct.fbImg = "lvl" + lvl + ".png";
		crct.FactPad = 10;
		LettersScript ltrs = Add<LettersScript> (main);
		ltrs.TopPic = new GameObject[ans.Length];
		// Answer letters map to the shared tiles. "ebay" gives letters[4], letters[1], letters[0],
		// letters[24].
		for (int i = 0; i < ans.Length; i++) ltrs.TopPic[i] = letters[ans[i] - 'a'];
		ltrs.RndLetter = letters;
		ltrs.hintPrf = hint;
		ltrs.fbPrf = fb;
		Add<hintPop> (main);
		Add<AlterBG> (main).bgSprite = bg;
		Add<IAP_PurchScript> (main);
		Add<LevelsExtrapp> (main);
		Add<UntAdScript> (main);
		Add<AdColScript> (main);
		Add<AdMobShScript> (main);
		Add<fbFuns> (main);
		Add<downloadApp> (main);
		// The tutorial is added in level 1 only.
		if (lvl == 1) Add<TutorialScript> (main);
	}
}
