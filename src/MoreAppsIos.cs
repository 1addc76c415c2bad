/*
 * Draws a "More Games" pop-up with immediate-mode GUI, scaled from a 320x480 layout, while
 * ShowMreApp is 1. It shows a title bar with a close button and one row per game, whose picture
 * button opens that game's link. ShowMreAps starts it a screen height up and plays the pop-up
 * sound. Each OnGUI call then moves it down 50 pixels until it rests at 0.
 */
using UnityEngine;

/// <summary>
/// Welcome menu's "More Games" pop-up: the games that downloadApp promotes, each with its picture
/// button and title; a button opens that game's store page.
/// </summary>
public class MoreAppsIos : MonoBehaviour
{
	public static MoreAppsIos MoreApps_inst;

	public GUISkin PopupSkin;

	public GUISkin downloadSkin;

	private int ShowMreApp;

	private int anmPP;

	/// <summary>
	/// Parallel arrays: entry i here, dnldLnk[i] and downloadSkin style 3 + i make one row. Adding
	/// a game needs all three, or the loop throws.
	/// </summary>
	private string[] dnldTit = {"Guess Celebrity Mashup!", "Chicken Roll", "Celebrity Yearbook Quiz"};

	private string[] dnldLnk = {"market://details?id=com.zalbemex.guesscelebritymashup", "market://details?id=com.zalbemex.chickenroll4", "market://details?id=com.zalbemex.chickenroll4"};

	private void Awake()
	{
		if (MoreApps_inst != null)
		{
			Debug.LogError("Multiple instances of MoreAppsIos!");
		}
		MoreApps_inst = this;
	}

	private void OnGUI()
	{
		GUI.depth = 1;
		if (ShowMreApp != 1)
		{
			return;
		}
		float scrW = Screen.width;
		float scrH = Screen.height;
		float sclW = scrW / 320f;
		float sclH = scrH / 480f;
		float popX = convScale(25f, sclW);
		float itmW = convScale(270f, sclW);
		float popH = convScale(400f, sclH);
		// Moves 50 pixels per OnGUI call. From -480 it passes -30, overshoots to 20, then snaps to
		// 0.
		if (anmPP < 0)
		{
			anmPP += 50;
		}
		else
		{
			anmPP = 0;
		}
		GUI.Box(new Rect(0f, 0f, scrW, scrH), string.Empty, PopupSkin.customStyles[0]);
		GUI.BeginGroup(new Rect(0f, anmPP, scrW, scrH));
		GUI.Box(new Rect(popX, popX, itmW, popH), string.Empty, PopupSkin.customStyles[1]);
		float itmH = convScale(50f, sclH);
		GUI.Box(new Rect(popX, popX, itmW, itmH), string.Empty, PopupSkin.customStyles[2]);
		PopupSkin.customStyles[3].fontSize = (int)convScale(32f, sclH);
		GUI.Label(new Rect(popX + convScale(10f, sclW), popX + convScale(14f, sclW), convScale(40f, sclW), convScale(30f, sclH)), "More Games", PopupSkin.customStyles[3]);
		if (GUI.Button(new Rect(itmW + popX - itmH, popX, itmH, itmH), string.Empty, PopupSkin.customStyles[4]))
		{
			ShowMreApp = 0;
		}
		// One row a game: a square picture button on the left, its title beside it.
		float itmY = convScale(90f, sclH);
		// itmW is reused as the picture button's side, 90 layout pixels scaled by height.
		itmW = convScale(90f, sclH);
		downloadSkin.customStyles[2].fontSize = (int)convScale(18f, sclW);
		for (int i = 0; i < dnldTit.Length; i++)
		{
			if (GUI.Button(new Rect(convScale(40f, sclW), itmY, itmW, itmW), string.Empty, downloadSkin.customStyles[3 + i]))
			{
				Application.OpenURL(dnldLnk[i]);
			}
			GUI.Label(new Rect(convScale(140f, sclW), itmY + convScale(35f, sclH), convScale(140f, sclW), convScale(20f, sclH)), dnldTit[i], downloadSkin.customStyles[2]);
			// Rows are 110 scaled pixels apart. At 480 tall they start at 90, 200 and 310.
			itmY += convScale(110f, sclH);
		}
		GUI.EndGroup();
	}

	private float convScale(float numcl, float scl)
	{
		numcl *= scl;
		return numcl;
	}

	public void ShowMreAps(int numTochn)
	{
		anmPP = -Screen.height;
		ShowMreApp = numTochn;
		// Relies on SoundWlc's instance, which Scenes adds only to the welcome scene.
		SoundWlc.sndwlc_ins.MakepopupSound();
	}
}
