/*
 * These tests drive a puzzle level as a player would, tapping tiles by name through Program.Tap
 * and reading the scene's tile and slot transforms. Level (n) clears the tutorial flag and loads
 * scene n + 1, so level 2's answer is "twitter". They check the tile layout, how taps move tiles
 * between the tile row and the answer slots, what happens on right and wrong answers, and the
 * prices of the paid hints. Other tests cover the Facebook tile, the top bar's buttons, the back
 * button's guards and the tutorial's two steps. The fixed random seed from GameTest keeps the
 * shuffle the same on each run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {

	[Fact]
	public void Level_lays_out_shuffled_tiles_that_grow_in () {
		Level (2);
		// Level 2 lays out 18 tiles, and the first letter of each tile's name is the letter it
		// shows.
		Assert.Equal (18, Tiles.childCount);
		string letters = string.Concat (Tiles.Cast<Transform> ().Select (t => t.name.Substring (0, 1)));
		foreach (char c in "twitter") Assert.Contains (c.ToString (), letters);
		// All seven answer letters are present, but the first seven tiles do not spell the answer
		// in order.
		Assert.NotEqual ("twitter", letters.Substring (0, 7));
		Assert.NotNull (GameObject.Find ("hint(Clone)"));
		Assert.NotNull (GameObject.Find ("fb(Clone)"));
		Engine.Frame ();
		// After one frame the tiles are still below half size, and by 1.5 seconds they have grown
		// to 0.6.
		Assert.True (Tiles.GetChild (0).localScale.x < 0.5f);
		Engine.Wait (1.5f);
		Assert.Equal (0.6f, Tiles.GetChild (0).localScale.x, 3);
	}

	[Fact]
	public void Tapped_tile_goes_to_the_next_empty_slot_and_back_when_tapped_again () {
		Level (2);
		Tap ("w");
		Transform slot = Slots.GetChild (0);
		Assert.Equal (1, slot.childCount);
		// A tile placed in a slot is renamed with a leading '-', and the empty slot's own sprite
		// is hidden while the slot is filled.
		Assert.StartsWith ("-w", slot.GetChild (0).name);
		Assert.False (slot.renderer.enabled);
		Tap ("t");
		Assert.Equal (1, Slots.GetChild (1).childCount);
		// Stripping the '-' gives the name the tile takes back when it returns to the tile row.
		string back = slot.GetChild (0).name.Substring (1);
		Tap ("-w");
		Assert.Equal (0, slot.childCount);
		Assert.True (slot.renderer.enabled);
		Assert.Contains (back, Tiles.Cast<Transform> ().Select (t => t.name));
		// Slot 0 was freed, so the next tap fills it before any later slot.
		Tap ("e");
		Assert.StartsWith ("-e", slot.GetChild (0).name);
	}

	[Fact]
	public void Full_wrong_answer_flashes_the_wrong_background_and_plays_the_wrong_sound () {
		Level (2);
		Spell ("twitte");
		Assert.DoesNotContain ("sound: WrngSnd", log);
		// Any tile other than 'r' makes the seventh letter wrong.
		Tap (Tiles.Cast<Transform> ().First (t => t.name[0] != 'r').name);
		Assert.Contains ("sound: WrngSnd", log);
		Engine.Frame ();
		Assert.Equal ("wrong", Background);
		// The wrong background lasts under 0.6 seconds, and a wrong answer neither costs coins nor
		// advances lvlNum.
		Engine.Wait (0.6f);
		Assert.Equal ("normal", Background);
		Assert.Equal (175, Coins);
		Assert.Equal (1, Pref ("lvlNum"));
	}

	[Fact]
	public void Right_answer_pays_2_saves_the_level_and_shows_correct_whose_button_loads_the_next_scene () {
		Level (2);
		Spell ("twitter");
		// A right answer pays 2 (175 + 2 = 177) and saves lvlNum as 2.
		Assert.Equal (177, Coins);
		Assert.Equal (2, Pref ("lvlNum"));
		Assert.Contains ("sound: CrctSnd", log);
		Engine.Frame ();
		Assert.Equal ("correct", Background);
		// The placed tiles' colliders are turned off, so a solved answer can't be tapped apart.
		Assert.True (Slots.Cast<Transform> ().All (s => !s.GetChild (0).collider2D.enabled));
		Engine.Wait (0.8f);
		// The popup appears between 0.8 and 1.8 seconds after the answer.
		Assert.False (Shows ("CORRECT!"));
		Engine.Wait (1f);
		Assert.True (Shows ("CORRECT!"));
		Assert.True (Shows ("+2"));
		Assert.True (Shows ("Twitter"));
		Assert.True (Shows ("Level 2 logo"));
		Assert.True (Shows ("lvl2"));
		Engine.Wait (0.5f);
		Press ("CorrectSkin[8]");
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void Paid_hints_charge_their_price_and_too_few_coins_open_the_shop () {
		PlayerPrefs.SetInt ("CoinsNum", 200);
		Level (2);
		Tap ("hint");
		Engine.Wait (1f);
		Press ("PopupSkin[7]");
		// Removing letters costs 10 (200 to 190) and takes away 3 tiles, leaving 15.
		Assert.Equal (15, Tiles.childCount);
		Assert.Equal (190, Coins);
		Assert.Contains ("analytics: event Hints / Remove Letters / Level 0 / 1", log);
		Tap ("hint");
		Engine.Wait (1f);
		Press ("PopupSkin[9]");
		// Revealing a letter costs 35 (190 to 155) and puts the answer's right letter in its own
		// slot.
		Assert.Equal (155, Coins);
		int filled = Slots.Cast<Transform> ().ToList ().FindIndex (s => s.childCount > 0);
		Assert.Equal ("twitter"[filled], Slots.GetChild (filled).GetChild (0).name[1]);
		Tap ("hint");
		Engine.Wait (1f);
		Press ("PopupSkin[11]");
		// Solving costs 150 (155 to 5), saves the level and brings up the same popup as a typed
		// answer.
		Assert.Equal (5, Coins);
		Assert.Equal (2, Pref ("lvlNum"));
		Engine.Wait (1f);
		Assert.True (Shows ("CORRECT!"));
		Tap ("hint");
		Engine.Wait (1f);
		// With 5 coins the cheapest hint can't be paid for, so it opens the shop and no coins are
		// taken.
		Press ("PopupSkin[7]");
		Engine.Wait (1f);
		Assert.True (Has ("CoinsSkin[7]"));
		Assert.Equal (5, Coins);
	}

	[Fact]
	public void Hints_ask_friends_posts_the_picture_and_more_coins_opens_the_shop () {
		Level (2);
		Tap ("hint");
		Engine.Wait (1f);
		Press ("PopupSkin[13]");
		Assert.Contains (log, l => l.StartsWith ("Facebook: feed") && l.Contains ("picture lvl2.png"));
		// The Facebook event is logged with the level number 2, while the coin events above log
		// Level 0.
		Assert.Contains ("analytics: event Facebook / Share Image / Level 2 / 1", log);
		Engine.Wait (3.2f);
		Press ("PopupSkin[14]");
		Engine.Wait (1f);
		Assert.True (Has ("CoinsSkin[7]"));
	}

	[Fact]
	public void Facebook_tile_logs_in_then_posts_the_levels_picture () {
		Level (3);
		Tap ("fb");
		int login = log.FindIndex (l => l.StartsWith ("Facebook: login"));
		int feed = log.FindIndex (l => l.StartsWith ("Facebook: feed") && l.Contains ("picture lvl3.png"));
		Assert.True (login >= 0 && feed > login);
		Assert.Contains ("analytics: event Facebook / Share Image / Level 3 / 1", log);
	}

	[Fact]
	public void Top_bar_shows_level_group_badge_and_coins_and_its_coin_buttons_open_the_shop () {
		PlayerPrefs.SetInt ("lvlNum", 13);
		Level (13);
		// Level 13 shows the group label Level 2 and the fourth LvlNumSkin badge, with 175 coins
		// on the top bar.
		Assert.True (Shows ("Level 2"));
		Assert.Contains (Engine.drawn, d => d.style == "LvlNumSkin[3]");
		Assert.True (Shows ("175"));
		foreach (string b in new[] {"TopSkin[0]", "TopSkin[2]", "TopSkin[1]"}) {
			Open (b);
			Assert.True (Has ("CoinsSkin[7]"));
			Press ("PopupSkin[4]");
			// The frame clears the closed popup before the next top-bar button is pressed.
			Engine.Frame ();
		}
		Spell ("opera");
		Engine.Frame ();
		// "opera" is level 13's answer, and the top bar shows the new total of 177 on the next
		// frame.
		Assert.True (Shows ("177"));
	}

	[Fact]
	public void Top_bar_back_button_goes_home_but_not_over_a_popup_a_solved_level_or_the_tutorial () {
		Level (2);
		Tap ("hint");
		Engine.Wait (1f);
		Press ("TopSkin[4]");
		// While the hint popup is open, the back button stays in scene 3.
		Assert.Equal (3, Application.loadedLevel);
		Press ("PopupSkin[4]");
		Spell ("twitter");
		Press ("TopSkin[4]");
		// After the level is solved, the back button again stays in scene 3.
		Assert.Equal (3, Application.loadedLevel);
		PlayerPrefs.SetInt ("TutStat", 1);
		// TutStat 1 loads scene 2 as the tutorial, where back is ignored.
		Load (2);
		Press ("TopSkin[4]");
		Assert.Equal (2, Application.loadedLevel);
		// Level (4) resets TutStat to 0, so the back button now leads home to scene 1.
		Level (4);
		Press ("TopSkin[4]");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Tutorial_spells_facebook_then_its_two_steps_end_in_real_play_and_it_blocks_taps_and_shop () {
		Load (2);
		Assert.Contains (Engine.drawn, d => d.text == "Enter <b>the name</b> of\nthe app logo here" && d.rect.width == 180f && d.rect.height == 55f);
		Tap ("f");
		Tap ("hint");
		Press ("TopSkin[0]");
		// While the tutorial is on, letter taps, hint taps and the shop button do nothing.
		Assert.Equal (0, Slots.Cast<Transform> ().Sum (s => s.childCount));
		Assert.False (Has ("PopupSkin[7]"));
		Assert.False (Has ("CoinsSkin[7]"));
		// About two seconds later, the tutorial fills the slots with "facebook" by itself.
		Engine.Wait (2.1f);
		Assert.Equal ("facebook", string.Concat (Slots.Cast<Transform> ().Select (s => s.GetChild (0).name[1])));
		Press ("TutorialSkin[2]");
		Assert.Equal (2, Pref ("TutStat"));
		Engine.Frame ();
		Assert.True (Shows ("Need help? Get a hint\nhere or ask your friends\non Facebook"));
		Press ("TutorialSkin[7]");
		// The second step's button sets TutStat to 0 and reloads scene 2 as a normal level with
		// empty slots, where taps work.
		Assert.Equal (0, Pref ("TutStat"));
		Assert.Equal (2, Application.loadedLevel);
		Engine.Frame ();
		Assert.Equal (0, Slots.Cast<Transform> ().Sum (s => s.childCount));
		Assert.False (Has ("TutorialSkin[7]"));
		Tap ("f");
		Assert.Equal (1, Slots.GetChild (0).childCount);
	}

	[Fact]
	public void Escape_in_a_level_returns_to_the_welcome_menu () {
		Level (5);
		Engine.Key ("escape");
		Assert.Equal (1, Application.loadedLevel);
	}
}
