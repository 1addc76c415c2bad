/*
 * Shows a "More Games" popup for one of three other games on some scene loads, slides it down from
 * the top, and grants 50 coins about four seconds after the player opens the game's link.
 * chkDnldShow runs once from Start, reads three flags, a rotation index and a target scene from
 * PlayerPrefs, and picks a game. dnldSetStr stores that game's title, link, title width and image
 * style and opens the popup through ShowDnldGms. The close button pushes the saved target scene
 * ten further. Download clicks go through ClsDnldPP, which also clears the chosen game's flag.
 */
using UnityEngine;

public class downloadApp : MonoBehaviour
{
	public static downloadApp dnldApp_inst;

	public GUISkin PopupSkin;

	public GUISkin downloadSkin;

	private int ShowDnldApp;

	private int anmPP;

	private float tmLft;

	private int dlIndx;

	private int chnkRll;

	private int ClbMshp;

	private int ClbYrbQz;

	private int DnldGSh;

	private string dnldTit = string.Empty;

	private string dnldLnk = string.Empty;

	private float dnldWdth;

	private int DnldGmsIn;

	private int DnldCurn;

	private int DnldImg = 3;

	private void Start()
	{
		chkDnldShow();
	}

	private void Update()
	{
		// Real time is used, so the delay also passes while timeScale is 0. dlIndx is reset first,
		// so the coins are added only once per click.
		if (dlIndx == 1 && Time.realtimeSinceStartup - tmLft > 4f)
		{
			dlIndx = 0;
			ShowDnldApp = 0;
			CoinsScript.coins_inst.chngCoinsNum(50, 1);
		}
	}

	private void OnGUI()
	{
		GUI.depth = 1;
		if (ShowDnldApp != 1)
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
		// Each OnGUI call adds 50 to the offset set by ShowDnldGms. With a height of 480 it goes
		// -430, -380 and on to -30, then 20 for a single call, then stays clamped at 0.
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
		// The close square sits at the right end of the header, with the header height as its
		// side. The game's flag is left set, so that game can come back.
		if (GUI.Button(new Rect(itmW + popX - itmH, popX, itmH, itmH), string.Empty, PopupSkin.customStyles[4]))
		{
			ShowDnldApp = 0;
			DnldGSh += 10;
			DnldGSh = setSVDa("DnldGSh", DnldGSh);
		}
		float itmY = convScale(95f, sclH);
		// Both sides use the height factor, so the image stays square on any aspect ratio.
		itmW = convScale(205f, sclH);
		itmH = itmW;
		// The image, the large button and the small button all open the same link and start the
		// reward timer.
		if (GUI.Button(new Rect((scrW - itmW) / 2f, itmY, itmW, itmH), string.Empty, downloadSkin.customStyles[DnldImg]))
		{
			Application.OpenURL(dnldLnk);
			tmLft = Time.realtimeSinceStartup;
			dlIndx = 1;
			ClsDnldPP();
		}
		itmY += itmW + convScale(15f, sclH);
		itmW = convScale(dnldWdth, sclW);
		itmH = convScale(40f, sclH);
		downloadSkin.customStyles[2].fontSize = (int)convScale(25f, sclW);
		GUI.Label(new Rect((scrW - itmW) / 2f, itmY, itmW, itmH), dnldTit, downloadSkin.customStyles[2]);
		itmY += convScale(40f, sclH);
		itmW = convScale(234f, sclW);
		itmH = convScale(42f, sclH);
		if (GUI.Button(new Rect((scrW - itmW) / 2f, itmY, itmW, itmH), string.Empty, downloadSkin.customStyles[0]))
		{
			Application.OpenURL(dnldLnk);
			tmLft = Time.realtimeSinceStartup;
			dlIndx = 1;
			ClsDnldPP();
		}
		itmY += convScale(7f, sclH);
		itmW = convScale(111f, sclW);
		itmH = convScale(26f, sclH);
		if (GUI.Button(new Rect((scrW - itmW) / 2f, itmY, itmW, itmH), string.Empty, downloadSkin.customStyles[1]))
		{
			Application.OpenURL(dnldLnk);
			tmLft = Time.realtimeSinceStartup;
			dlIndx = 1;
			ClsDnldPP();
		}
		// Drawn only during the call in which a download button was pressed. The next call returns
		// early because ShowDnldApp is already 0.
		if (dlIndx == 1)
		{
			GUI.Box(new Rect(0f, 0f, scrW, scrH), string.Empty, PopupSkin.customStyles[0]);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Example: if DnldGSh was 15, the next target becomes 25, which is scene 26. DnldCurn 3 zeroes
	/// ClbYrbQz, so that game is skipped from then on.
	/// </summary>
	private void ClsDnldPP()
	{
		ShowDnldApp = 0;
		DnldGSh += 10;
		DnldGSh = setSVDa("DnldGSh", DnldGSh);
		if (DnldCurn == 1)
		{
			ClbMshp = setSVDa("ClbMshp", 0);
		}
		else if (DnldCurn == 2)
		{
			chnkRll = setSVDa("chnkRll", 0);
		}
		else if (DnldCurn == 3)
		{
			ClbYrbQz = setSVDa("ClbYrbQz", 0);
		}
	}

	/// <summary>
	/// When all three flags are 1, DnldGms cycles the games 1, 2, 3 and back to 1. Otherwise the
	/// fallback order is 2, then 1, then 3. For example, after game 1 is cleared, game 2 is shown
	/// every time until it is clicked, then game 3.
	/// </summary>
	private void chkDnldShow()
	{
		chnkRll = getSvdData("chnkRll", 1);
		ClbMshp = getSvdData("ClbMshp", 1);
		ClbYrbQz = getSvdData("ClbYrbQz", 1);
		DnldGmsIn = getSvdData("DnldGms", 1);
		DnldCurn = DnldGmsIn;
		int loadedLevel = Application.loadedLevel;
		// A saved 15 therefore matches the scene with build index 16.
		loadedLevel--;
		DnldGSh = getSvdData("DnldGSh", 15);
		if (DnldGSh <= 0 || DnldGSh != loadedLevel)
		{
			return;
		}
		if (chnkRll == 1 && ClbMshp == 1 && ClbYrbQz == 1)
		{
			dnldSetStr(DnldGmsIn);
			if (DnldGmsIn == 1)
			{
				DnldGmsIn = setSVDa("DnldGms", 2);
			}
			else if (DnldGmsIn == 2)
			{
				DnldGmsIn = setSVDa("DnldGms", 3);
			}
			else if (DnldGmsIn == 3)
			{
				DnldGmsIn = setSVDa("DnldGms", 1);
			}
		}
		else if (chnkRll == 1)
		{
			dnldSetStr(2);
		}
		else if (ClbMshp == 1)
		{
			dnldSetStr(1);
		}
		else if (ClbYrbQz == 1)
		{
			dnldSetStr(3);
		}
	}

	private void dnldSetStr(int dnType)
	{
		// ClsDnldPP reads this to decide which flag to zero. DnldImg selects the downloadSkin
		// style for the large image button.
		DnldCurn = dnType;
		if (dnType == 1)
		{
			dnldTit = "Guess Celebrity Mashup!";
			dnldLnk = "market://details?id=com.zalbemex.guesscelebritymashup";
			dnldWdth = 245f;
			DnldImg = 3;
		}
		else if (dnType == 2)
		{
			dnldTit = "Chicken Roll";
			dnldLnk = "market://details?id=com.zalbemex.chickenroll4";
			dnldWdth = 115f;
			DnldImg = 4;
		}
		else if (dnType == 3)
		{
			dnldTit = "Celebrity Yearbook Quiz";
			dnldLnk = "market://details?id=com.zalbemex.chickenroll4";
			dnldWdth = 245f;
			DnldImg = 5;
		}
		ShowDnldGms(1);
	}

	private float convScale(float numcl, float scl)
	{
		numcl *= scl;
		return numcl;
	}

	public void ShowDnldGms(int numTochn)
	{
		// Starting one screen height up hides the panel fully before it slides in. OnGUI draws it
		// only when numTochn is 1.
		anmPP = -Screen.height;
		ShowDnldApp = numTochn;
		SoundsHelper.snd_ins.MakepopupSound();
	}

	/// <summary>
	/// Stores the default only when the key is absent, so saved values are kept, then returns the
	/// stored value.
	/// </summary>
	private int getSvdData(string svName, int svVal)
	{
		int result = 0;
		if (!PlayerPrefs.HasKey(svName))
		{
			PlayerPrefs.SetInt(svName, svVal);
		}
		result = PlayerPrefs.GetInt(svName);
		return result;
	}

	/// <summary>
	/// Echoes the value back so a field and PlayerPrefs can be updated in one statement.
	/// </summary>
	private int setSVDa(string svName, int svVal)
	{
		PlayerPrefs.SetInt(svName, svVal);
		return svVal;
	}
}
