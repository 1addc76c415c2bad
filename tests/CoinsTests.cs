/*
 * These tests cover the ways the game hands out coins: rewarded videos, a tweet, a Facebook share
 * and store packs, each starting from the 175 coins a fresh install holds. Each test reaches the
 * welcome menu's free coins popup or a level's coins popup through the GameTest helpers and
 * presses buttons by skin name and index. It then reads the coin count and flags back from
 * PlayerPrefs and the text log. Delayed rewards are checked by advancing Engine time to just
 * before and just after the payout.
 */
using System;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class CoinsTests : GameTest {
	/// <summary>
	/// The free coins button is the second button drawn with this skin, so it is always opened with
	/// index 1.
	/// </summary>
	const string FreeCoins = "WelcomeSkin[0]";

	[Fact]
	public void Free_coins_videos_alternate_networks_pay_5_and_count_down_to_no_button () {
		Load (1);
		Open (FreeCoins, 1);
		Press ("FreeCoinsSkin[2]");
		Assert.Contains ("AdColony: show V4VC video YOUR_ADCOLONY_ZONE_ID", log);
		Assert.Contains ("analytics: event Free Coins / Watch Video / Level 0 / 1", log);
		// One video pays 5, so 175 becomes 180.
		Assert.Equal (180, Coins);
		Engine.Wait (1f);
		Assert.True (Shows ("Video"));
		Assert.True (Shows ("2 videos left for today!"));
		// The popup's button plays the next video on the other network: this second video comes
		// from Unity Ads, not AdColony.
		Press ("ExtraSkin[7]");
		Assert.Contains ("Unity Ads: show video", log);
		Assert.Equal (185, Coins);
		Engine.Wait (1f);
		Assert.True (Shows ("1 videos left for today!"));
		Press ("ExtraSkin[7]");
		Assert.Equal (190, Coins);
		// WtchVid counts the videos left, and after the third video it reaches 0, so once the
		// popup has closed the free coins menu no longer draws the video button.
		Assert.Equal (0, Pref ("WtchVid"));
		Engine.Wait (4.5f);
		Open (FreeCoins, 1);
		Assert.False (Has ("FreeCoinsSkin[2]"));
	}

	[Fact]
	public void Level_video_shows_the_level_video_popup_whose_button_plays_another () {
		PlayerPrefs.SetInt ("VidMult", 2);
		Level (2);
		Open ("TopSkin[0]");
		Press ("CoinsSkin[10]");
		Assert.Contains ("Unity Ads: show video", log);
		Assert.Equal (180, Coins);
		Engine.Wait (1f);
		Assert.True (Shows ("Video"));
		Assert.True (Shows ("2 videos left for today!"));
		Press ("ExtraSkin[7]");
		Assert.Contains ("AdColony: show V4VC video YOUR_ADCOLONY_ZONE_ID", log);
		Assert.Equal (185, Coins);
		Engine.Wait (1f);
		Assert.True (Shows ("1 videos left for today!"));
	}

	[Fact]
	public void Video_allowance_refills_only_more_than_2_hours_after_it_ran_out () {
		// WtchDur is stored in whole hours from DateTime's zero point, so now - 1 means the
		// allowance ran out an hour ago.
		int now = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerHour);
		PlayerPrefs.SetInt ("WtchVid", 0);
		PlayerPrefs.SetInt ("WtchDur", now - 1);
		Load (1);
		Open (FreeCoins, 1);
		Assert.False (Has ("FreeCoinsSkin[2]"));
		Level (2);
		Open ("TopSkin[0]");
		Assert.False (Has ("CoinsSkin[10]"));
		// Three hours ago is past the 2-hour mark, so the next level load refills WtchVid to 3 and
		// the video button returns.
		PlayerPrefs.SetInt ("WtchDur", now - 3);
		Level (2);
		Open ("TopSkin[0]");
		Assert.True (Has ("CoinsSkin[10]"));
		Assert.Equal (3, Pref ("WtchVid"));
	}

	[Fact]
	public void Tweet_opens_the_tweet_address_pays_15_four_seconds_later_and_is_gone_for_good () {
		Load (1);
		Open (FreeCoins, 1);
		Press ("FreeCoinsSkin[3]", 0);
		Assert.Contains (log, l => l.StartsWith ("open URL: https://twitter.com/intent/tweet?"));
		// The reward lands between 3.8 and 4.2 seconds after the press, so 175 becomes 190.
		Engine.Wait (3.8f);
		Assert.Equal (175, Coins);
		Engine.Wait (0.4f);
		Assert.Equal (190, Coins);
		Load (1);
		Open (FreeCoins, 1);
		// Two buttons share this skin, so after a reload exactly one of them is drawn.
		Assert.Single (Engine.drawn.FindAll (d => d.style == "FreeCoinsSkin[3]"));
		Assert.True (Shows ("Tweet the App"));
	}

	[Fact]
	public void Share_the_app_from_free_coins_shares_home_and_pays_15_once () {
		Load (1);
		Open (FreeCoins, 1);
		Press ("FreeCoinsSkin[3]", 1);
		Assert.Contains (log, l => l.StartsWith ("Facebook: feed") && l.Contains ("picture home link http://quizgame.example/get"));
		Assert.Contains ("analytics: event Facebook / Share App / Level 0 / 1", log);
		Engine.Wait (4.2f);
		Assert.Equal (190, Coins);
		// With shrApp at 1, neither the welcome menu nor the level coins popup draws the share
		// button.
		Assert.Equal (1, Pref ("shrApp"));
		Open (FreeCoins, 1);
		Assert.Single (Engine.drawn.FindAll (d => d.style == "FreeCoinsSkin[3]"));
		Level (2);
		Open ("TopSkin[0]");
		Assert.False (Has ("CoinsSkin[12]"));
	}

	[Fact]
	public void Share_the_app_from_a_levels_coins_popup_pays_15_three_seconds_later () {
		Level (2);
		Open ("TopSkin[0]");
		Press ("CoinsSkin[12]");
		Assert.Contains (log, l => l.StartsWith ("Facebook: feed") && l.Contains ("picture home"));
		Engine.Wait (3.2f);
		Assert.Equal (190, Coins);
		Assert.False (Has ("CoinsSkin[12]"));
	}

	[Fact]
	public void Unpaid_store_answers_each_pack_with_no_coins () {
		Load (1);
		Open (FreeCoins, 1);
		Open ("PopupSkin[14]");
		// Indices 3 to 7 cover the five packs, and the paid tests show that index 7 is the 200
		// pack, 6 the 420 pack and 4 the 2350 pack.
		for (int i = 3; i <= 7; i++) Press ("CoinsSkin[" + i + "]");
		foreach (string id in new[] {"7150", "2350", "1085", "420", "200"}) Assert.Contains ("store: buy coins_" + id + " (" + id + ")", log);
		// StoreInventory.pays is false from the GameTest constructor, so each purchase logs not
		// paid and the balance stays at 175.
		Assert.Equal (5, log.FindAll (l => l == "store: not paid").Count);
		Assert.Equal (175, Coins);
	}

	[Fact]
	public void Paid_pack_on_the_welcome_menu_adds_coins_shows_the_purchase_popup_and_stops_ads_over_200 () {
		StoreInventory.pays = true;
		Load (1);
		Open (FreeCoins, 1);
		Open ("PopupSkin[14]");
		Press ("CoinsSkin[7]");
		// 175 + 200 = 375, and a 200 pack leaves adMobShw at 0.
		Assert.Equal (375, Coins);
		Assert.Equal (0, Pref ("adMobShw"));
		Assert.Contains ("analytics: event Coins / 200 / Level 0 / 1", log);
		Engine.Wait (1f);
		Assert.True (Shows ("+200"));
		Assert.True (Shows ("Added to Your Account"));
		Press ("ExtraSkin[2]");
		// The frame lets the drawn list reflect the closed popup before it is checked.
		Engine.Frame ();
		Assert.False (Shows ("+200"));
		Open (FreeCoins, 1);
		Open ("PopupSkin[14]");
		Press ("CoinsSkin[6]");
		// 375 + 420 = 795, and this larger pack sets adMobShw to 1.
		Assert.Equal (795, Coins);
		Assert.Equal (1, Pref ("adMobShw"));
	}

	[Fact]
	public void Paid_pack_in_a_level_shows_the_level_coins_popup_and_pays_once_after_earlier_scenes () {
		StoreInventory.pays = true;
		Level (2);
		Open ("TopSkin[0]");
		// Opening and closing the shop in level 2 before buying in level 3 checks that no second
		// credit is added: 175 + 2350 = 2525.
		Press ("PopupSkin[4]");
		Level (3);
		Open ("TopSkin[0]");
		Press ("CoinsSkin[4]");
		Assert.Equal (2525, Coins);
		Engine.Wait (1f);
		Assert.True (Shows ("Coins"));
		Assert.True (Shows ("+2350"));
		Press ("ExtraSkin[2]");
		Engine.Frame ();
		Assert.False (Shows ("+2350"));
	}
}
