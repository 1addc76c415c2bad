/*
 * Shows a "More Games" popup that advertises one of two other games on some scene loads, and pays
 * 50 coins about four seconds after the player opens the game's link. Start runs chkDnldShow,
 * which reads saved flags and a target scene from PlayerPrefs and picks a game. dnldSetStr fills
 * in that game's title, link, title width and image style, then opens the popup through
 * ShowDnldGms. OnGUI draws the popup while ShowDnldApp is 1, and Update pays the delayed reward.
 */
using UnityEngine;

public class downloadAndr : MonoBehaviour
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
		// realtimeSinceStartup ignores timeScale, so the 4-second wait also runs while the game is
		// paused. The reward is paid once because dlIndx is reset.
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
		// Layout is written for a 320 by 480 screen and every size is multiplied by these factors.
		// For example, on 640 by 960 the 25-unit margin becomes 50 pixels.
		float sclW = scrW / 320f;
		float sclH = scrH / 480f;
		float popX = convScale(25f, sclW);
		float itmW = convScale(270f, sclW);
		float popH = convScale(400f, sclH);
		// Slide-in: ShowDnldGms sets anmPP to minus the screen height, and each OnGUI call
		// (several per frame) adds 50. With a height of 820 it climbs to -20, then 30 for one
		// call, then is held at 0.
		if (anmPP < 0)
		{
			anmPP += 50;
		}
		else
		{
			anmPP = 0;
		}
		// The dimming backdrop is drawn outside the group, so it stays still while the panel
		// slides.
		GUI.Box(new Rect(0f, 0f, scrW, scrH), string.Empty, PopupSkin.customStyles[0]);
		GUI.BeginGroup(new Rect(0f, anmPP, scrW, scrH));
		GUI.Box(new Rect(popX, popX, itmW, popH), string.Empty, PopupSkin.customStyles[1]);
		float itmH = convScale(50f, sclH);
		GUI.Box(new Rect(popX, popX, itmW, itmH), string.Empty, PopupSkin.customStyles[2]);
		PopupSkin.customStyles[3].fontSize = (int)convScale(32f, sclH);
		GUI.Label(new Rect(popX + convScale(10f, sclW), popX + convScale(14f, sclW), convScale(40f, sclW), convScale(30f, sclH)), "More Games", PopupSkin.customStyles[3]);
		// Closing moves the target scene on by ten but keeps the game's flag, so the same game can
		// be offered again.
		if (GUI.Button(new Rect(itmW + popX - itmH, popX, itmH, itmH), string.Empty, PopupSkin.customStyles[4]))
		{
			ShowDnldApp = 0;
			DnldGSh += 10;
			DnldGSh = setSVDa("DnldGSh", DnldGSh);
		}
		float itmY = convScale(95f, sclH);
		itmW = convScale(205f, sclH);
		itmH = itmW;
		// All three download controls act alike. ClsDnldPP hides the popup at once, so the coins
		// come only later from Update.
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
		if (dlIndx == 1)
		{
			GUI.Box(new Rect(0f, 0f, scrW, scrH), string.Empty, PopupSkin.customStyles[0]);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Runs after a download click. Example: with DnldGSh at 15 the popup showed on scene 16; it
	/// now stores 25, so the popup waits for scene 26. Zeroing the current game's flag drops that
	/// game from later choices.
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
	}

	/// <summary>
	/// DnldGSh holds the scene build index minus one at which the popup appears, and starts at 15.
	/// A value of zero or less never shows the popup. While both flags are 1, DnldGms alternates
	/// which game is shown. Once one game is cleared only the other is offered, and once both are
	/// cleared nothing is shown.
	/// </summary>
	private void chkDnldShow()
	{
		chnkRll = getSvdData("chnkRll", 1);
		ClbMshp = getSvdData("ClbMshp", 1);
		DnldGmsIn = getSvdData("DnldGms", 1);
		DnldCurn = DnldGmsIn;
		int loadedLevel = Application.loadedLevel;
		loadedLevel--;
		DnldGSh = getSvdData("DnldGSh", 15);
		if (DnldGSh <= 0 || DnldGSh != loadedLevel)
		{
			return;
		}
		if (chnkRll == 1 && ClbMshp == 1)
		{
			dnldSetStr(DnldGmsIn);
			if (DnldGmsIn == 1)
			{
				DnldGmsIn = setSVDa("DnldGms", 2);
			}
			else if (DnldGmsIn == 2)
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
	}

	private void dnldSetStr(int dnType)
	{
		// Kept so ClsDnldPP knows which flag to clear.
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
		ShowDnldGms(1);
	}

	private float convScale(float numcl, float scl)
	{
		numcl *= scl;
		return numcl;
	}

	public void ShowDnldGms(int numTochn)
	{
		anmPP = -Screen.height;
		ShowDnldApp = numTochn;
		SoundsHelper.snd_ins.MakepopupSound();
	}

	/// <summary>
	/// Writes the default only when the key is missing, so saved progress survives, then returns
	/// the stored value.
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
	/// Returns its argument so a field and its saved copy can be set in one statement.
	/// </summary>
	private int setSVDa(string svName, int svVal)
	{
		PlayerPrefs.SetInt(svName, svVal);
		return svVal;
	}
}
