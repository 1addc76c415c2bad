/*
 * These tests cover the splash scene and the welcome menu: the timed hand-off between them, the
 * Play button, sound, quitting, Facebook invites and the more-games popup. The welcome menu draws
 * several buttons with the same WelcomeSkin[0] skin, so each test picks one by index: 0 plays, 1
 * opens free coins and 2 opens more games.
 */
using UnityEngine;
using Xunit;

public class WelcomeTests : GameTest {
	const string Play = "WelcomeSkin[0]";

	[Fact]
	public void Splash_gives_way_to_the_welcome_menu_after_3_seconds_and_logs_home_screen () {
		Load (0);
		// The splash still shows at 2.8 seconds and has handed over to scene 1 by 3.2 seconds plus
		// a frame.
		Engine.Wait (2.8f);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Wait (0.4f);
		Engine.Frame ();
		Assert.Equal (1, Application.loadedLevel);
		Assert.Contains ("analytics: screen Home Screen", log);
	}

	[Fact]
	public void Play_loads_the_saved_level_unless_free_coins_is_open () {
		PlayerPrefs.SetInt ("lvlNum", 3);
		Load (1);
		Open (Play, 1);
		// Play does nothing while the free coins popup is open; after the popup closes, the saved
		// lvlNum of 3 loads scene 4.
		Press (Play, 0);
		Assert.Equal (1, Application.loadedLevel);
		Press ("PopupSkin[4]");
		Press (Play, 0);
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void Sound_button_saves_vol_and_vol_1_silences_both_sound_helpers () {
		Load (1);
		// WelcomeSkin[6] saves vol as 1, which silences the popup sound and the level's sounds.
		Press ("WelcomeSkin[6]");
		Assert.Equal (1, Pref ("vol"));
		Engine.Frame ();
		log.Clear ();
		Open (Play, 1);
		Level (2);
		Assert.DoesNotContain (log, l => l.StartsWith ("sound:"));
		Load (1);
		Press ("WelcomeSkin[7]");
		Assert.Equal (0, Pref ("vol"));
		Open (Play, 1);
		Assert.Contains ("sound: ppSnd", log);
	}

	[Fact]
	public void Escape_opens_quit_whose_other_button_closes_and_quit_button_quits () {
		Load (1);
		Engine.Key ("escape");
		Engine.Wait (1f);
		Assert.True (Shows ("Are you sure you want\nto quit?"));
		// Of the two buttons drawn with this skin, the second closes the popup and the first
		// quits.
		Press ("ExtraSkin[2]", 1);
		Engine.Frame ();
		Assert.False (Shows ("Quit"));
		Assert.False (Engine.quit);
		Engine.Key ("escape");
		Engine.Wait (1f);
		Press ("ExtraSkin[2]", 0);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Facebook_button_logs_in_first_then_invites_friends () {
		Load (1);
		Press ("WelcomeSkin[4]");
		int login = log.FindIndex (l => l.StartsWith ("Facebook: login"));
		int invite = log.FindIndex (l => l.StartsWith ("Facebook: app request"));
		Assert.True (login >= 0 && invite > login);
		Assert.Contains ("analytics: event Facebook / Invite Friends / Level 0 / 1", log);
		log.Clear ();
		// Once logged in, a second press goes straight to the invite.
		Press ("WelcomeSkin[4]");
		Assert.DoesNotContain (log, l => l.StartsWith ("Facebook: login"));
		Assert.Contains (log, l => l.StartsWith ("Facebook: app request"));
	}

	[Fact]
	public void More_games_opens_each_games_store_page_and_closes () {
		Load (1);
		Open (Play, 2);
		Assert.True (Shows ("More Games"));
		Assert.Contains ("sound: ppSnd", log);
		Press ("downloadSkin[3]");
		Press ("downloadSkin[4]");
		Press ("downloadSkin[5]");
		Assert.Contains ("open URL: market://details?id=com.zalbemex.guesscelebritymashup", log);
		// Two of the three download buttons open the same store page.
		Assert.Equal (2, log.FindAll (l => l == "open URL: market://details?id=com.zalbemex.chickenroll4").Count);
		Press ("PopupSkin[4]");
		Engine.Frame ();
		Assert.False (Shows ("More Games"));
	}
}
