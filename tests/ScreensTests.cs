/*
 * These tests cover the screens and services around the levels: the cross-promotion popup, the
 * final screen, the banner and interstitial ads, analytics, and layout on a wider screen. Ad and
 * analytics calls appear only as lines in the shared log, so most checks read that log, often
 * after clearing it to see one step's lines alone. The interstitial cases share a helper that
 * varies the saved lvlNum while always solving level 2.
 */
using UnityEngine;
using Xunit;

public class ScreensTests : GameTest {

	[Fact]
	public void Level_more_games_rotates_moves_10_levels_on_pays_50_and_retires_an_opened_game () {
		Level (14);
		// The popup stays hidden at level 14 and comes up at level 15, which DnldGSh gives as the
		// next level to show it.
		Assert.False (Shows ("More Games"));
		Level (15);
		Engine.Wait (1f);
		Assert.True (Shows ("Guess Celebrity Mashup!"));
		Press ("PopupSkin[4]");
		// Closing the popup moves DnldGSh 10 levels on (15 to 25), and ClbMshp records that the
		// first game has been shown, so the next showing is the second game.
		Assert.Equal (25, Pref ("DnldGSh"));
		Assert.Equal (1, Pref ("ClbMshp"));
		// DnldGSh is set back to 15 so the next load of level 15 shows the popup again.
		PlayerPrefs.SetInt ("DnldGSh", 15);
		Level (15);
		Engine.Wait (1f);
		Assert.True (Shows ("Chicken Roll"));
		Press ("downloadSkin[0]");
		Assert.Contains ("open URL: market://details?id=com.zalbemex.chickenroll4", log);
		Assert.Equal (0, Pref ("chnkRll"));
		// Opening the store page pays 50 after about 4 seconds, so 175 becomes 225.
		Engine.Wait (3.8f);
		Assert.Equal (175, Coins);
		Engine.Wait (0.4f);
		Assert.Equal (225, Coins);
		PlayerPrefs.SetInt ("DnldGSh", 15);
		Level (15);
		Engine.Wait (1f);
		Assert.True (Shows ("Guess Celebrity Mashup!"));
		PlayerPrefs.SetInt ("DnldGSh", 15);
		Level (15);
		Engine.Wait (1f);
		// After the second game has been opened, its turn in the rotation is skipped.
		Assert.False (Shows ("Chicken Roll"));
	}

	[Fact]
	public void Last_level_leads_to_the_final_screen_whose_escape_goes_home () {
		// 150 coins is the price of solving, which skips the last level.
		PlayerPrefs.SetInt ("CoinsNum", 150);
		Level (16);
		Tap ("hint");
		Engine.Wait (1f);
		Press ("PopupSkin[11]");
		Engine.Wait (1f);
		Press ("CorrectSkin[8]");
		Assert.Equal (Scenes.Final, Application.loadedLevel);
		Engine.Frame ();
		Assert.True (Shows ("CONGRATS!"));
		Assert.True (Shows ("You Just Solved 100\nPuzzles. Additional\nLevels Are Coming\nSoon!"));
		Engine.Key ("escape");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Banner_loads_hidden_shows_in_a_level_and_goes_on_a_right_answer_a_skip_and_the_welcome_menu () {
		Level (2);
		Assert.Contains ("banner: hide", log);
		Assert.DoesNotContain ("banner: show", log);
		Engine.Frame ();
		Assert.Contains ("banner: show", log);
		Spell ("twitter");
		Engine.Wait (2f);
		Assert.Contains ("banner: destroy", log);
		log.Clear ();
		PlayerPrefs.SetInt ("CoinsNum", 150);
		Level (3);
		Tap ("hint");
		Engine.Wait (1f);
		Press ("PopupSkin[11]");
		Assert.Contains ("banner: destroy", log);
		Level (4);
		Engine.Frame ();
		Assert.Contains ("banner: show", log);
		log.Clear ();
		Engine.Key ("escape");
		Assert.Equal (1, Application.loadedLevel);
		Engine.Frame ();
		int gone = log.IndexOf ("banner: destroy");
		// The banner is destroyed before the log line marking scene 1, and the welcome menu never
		// shows it.
		Assert.InRange (gone, 0, log.IndexOf ("-- scene 1"));
		Assert.DoesNotContain ("banner: show", log);
	}

	[Fact]
	public void Banner_waits_for_the_tutorial_and_stops_for_good_once_adMobShw_is_1 () {
		// A fresh install loads scene 2 as the tutorial, where no banner calls are made.
		Load (2);
		Engine.Frame ();
		Assert.DoesNotContain (log, l => l.StartsWith ("banner:"));
		PlayerPrefs.SetInt ("adMobShw", 1);
		Level (3);
		Engine.Frame ();
		Assert.DoesNotContain (log, l => l.StartsWith ("banner:"));
	}

	[Fact]
	public void Interstitial_follows_the_level_rule_and_never_shows_once_adMobShw_is_1 () {
		// Interstitials follow the saved lvlNum, not the level being played.
		int[] ad = {3, 24, 26, 99, 100};
		int[] none = {2, 4, 25, 27};
		foreach (int lvl in ad) Assert.True (Interstitial (lvl), "level " + lvl);
		foreach (int lvl in none) Assert.False (Interstitial (lvl), "level " + lvl);
		PlayerPrefs.SetInt ("adMobShw", 1);
		Assert.False (Interstitial (3));
	}

	/// <summary>
	/// Always solves level 2, so only the saved lvlNum changes; the log is cleared after loading so
	/// only lines from the answer count, and both the load and the show must appear.
	/// </summary>
	bool Interstitial (int lvlNum) {
		PlayerPrefs.SetInt ("lvlNum", lvlNum);
		Level (2);
		log.Clear ();
		Spell ("twitter");
		Engine.Frame ();
		return log.Contains ("interstitial: load ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX") && log.Contains ("interstitial: show");
	}

	[Fact]
	public void Analytics_logs_each_levels_screen () {
		Level (5);
		Assert.Contains ("analytics: session start", log);
		Assert.Contains ("analytics: screen Level 5", log);
	}

	[Fact]
	public void Top_bar_stretches_and_right_edge_objects_move_on_a_wider_screen () {
		Level (2);
		// On a 320 by 480 screen the bar scales to 10/480 * 320 / 3.2 ≈ 2.083 and the coins icon
		// sits at x ≈ 2.503; at 640 wide both values double.
		Assert.Equal (10f / 480f * 320f / 3.2f, GameObject.Find ("topBar").transform.localScale.x, 3);
		Assert.Equal (2.5f * (10f / 480f * 160f) / 3.33f, GameObject.Find ("coinsIcon").transform.position.x, 3);
		Screen.SetResolution (640, 480, false);
		Level (2);
		Assert.Equal (10f / 480f * 640f / 3.2f, GameObject.Find ("topBar").transform.localScale.x, 3);
		Assert.Equal (2.5f * (10f / 480f * 320f) / 3.33f, GameObject.Find ("coinsIcon").transform.position.x, 3);
	}
}
