/*
 * Draws the in-game top bar: a level badge with a "Level N" caption, a square back button that
 * loads scene 1, and a coin icon, coin count and third button that all open the coins popup. Start
 * reads the saved level from PlayerPrefs and the coin count from CoinsScript, then coCatSl places
 * the coin cluster by the count's digit count; setCoinsNum repeats that placement when the count
 * changes. Each button acts only when the hint popup, the coins popup, the game-complete flag set
 * through chkGmeCrct and, in scene 2, the tutorial all report 0.
 */
using UnityEngine;

public class TopStyleScript : MonoBehaviour {

	/// <summary>
	/// Awake sets this to the latest instance; a second instance logs an error but still replaces
	/// the first.
	/// </summary>
	public static TopStyleScript topmenu_inst;
	public GUISkin TopSkin;
	public GUISkin LvlNumSkin;
	int coinsNum;
	/// <summary>
	/// coCat is the digit-count bucket 0-4; coinPos is the icon's x in 320-wide reference units,
	/// and coinInc and coinInc2 are offsets from it for the count and the third button.
	/// </summary>
	int coCat;
	float coinPos;
	float coinInc;
	float coinInc2;
	int lvlVal;
	int AnaVal;
	/// <summary>
	/// Popup states cached on each button press, where nonzero blocks the action; chktutSh is only
	/// refreshed in scene 2 and otherwise keeps its last value.
	/// </summary>
	int chkdisp;
	int chkdispcns;
	int chkGmeClmp;
	int chktutSh;


	void Awake () {
		if (topmenu_inst != null) {
			 Debug.LogError ("Multiple instances of TopStyleScript!");
		}
		
		topmenu_inst = this;
	}

	void Start () {
		// Depends on CoinsScript.coins_inst having been set in that script's Awake, which Unity
		// runs before any Start in the scene.
		coinsNum = CoinsScript.coins_inst.getCoinsNum ();
		lvlVal = getSvdData ("lvlNum", 1);
		coCatSl (coinsNum);
		// The analytics index is the build index minus one, so scene 2 reports 1.
		AnaVal = Application.loadedLevel;
		AnaVal--;
		Analytics.analy_inst.SndAnalytics (AnaVal, 0, string.Empty, 0);
	}
	
	void Update () {
	
	}

	void OnGUI () {
		GUI.depth = 5;
		float scWdth = Screen.width;
		float scHght = Screen.height;
		// Layout is authored for a 320x480 screen and multiplied by these ratios; on 640x960 both
		// are 2, so a 105-unit width becomes 210 pixels.
		float scWdthr = scWdth / 320f;
		float scHghtr = scHght / 480f;
		float posTy = convScale (9.5f, scHghtr);
		float lvlWdth = convScale (105f, scWdthr);
		float lvlHght = convScale (23f, scWdthr);
		float posTx = (scWdth - lvlWdth) / 2f;
		// The badge style follows the last digit: level 23 uses customStyles[3] and level 10 uses
		// customStyles[0], so LvlNumSkin needs ten custom styles.
		int lvlNumr = lvlVal % 10;
		GUI.Label (new Rect (posTx, posTy, lvlWdth, lvlHght), string.Empty, LvlNumSkin.customStyles [lvlNumr]);
	
		posTy = convScale (14.5f, scHghtr);
		lvlWdth = convScale (50f, scWdthr);
		lvlHght = convScale (21f, scWdthr);
		posTx = (scWdth - lvlWdth) / 2f;
		int lvltxtSiz = (int)convScale (17f, scHghtr);
		// Font size is written into the shared skin style on every frame, so anything else drawing
		// with that style gets the same size.
		TopSkin.customStyles [3].fontSize = lvltxtSiz;
		// Integer division groups every ten levels: levels 1-10 show "Level 1", 11-20 show "Level 2".
		lvlNumr = (lvlVal - 1) / 10 + 1;
		GUI.Label (new Rect (posTx, posTy, lvlWdth, lvlHght), "Level "+lvlNumr, TopSkin.customStyles [3]);
		lvlHght = convScale (40f, scHghtr);
		lvlWdth = lvlHght;

		// The square back button at the top left is 40 reference height units per side.
		if (GUI.Button (new Rect (0, 0, lvlWdth, lvlHght), string.Empty, TopSkin.customStyles [4])) {
			chkdisp = hintPop.hint_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			if (Application.loadedLevel == 2) {
				chktutSh = TutorialScript.tut_inst.ChkTutShw ();
			}
			if (chkdisp == 0 && chkdispcns == 0 && chkGmeClmp == 0 && chktutSh == 0) {
				Application.LoadLevel (1);
			}
		}

		// The icon, count and third button are all placed from coinPos, so the cluster shifts left
		// as the count gains digits.
		posTx = convScale (coinPos, scWdthr);
		posTy = convScale (9.5f, scHghtr);
		lvlWdth = convScale (23f, scWdthr);
		lvlHght = convScale (23.5f, scWdthr);

		if (GUI.Button (new Rect (posTx, posTy, lvlWdth, lvlHght), string.Empty, TopSkin.customStyles [0])) { // for show coins PP
			chkdisp = hintPop.hint_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			int chckVal = Application.loadedLevel;
			if (chckVal == 2) {
				chktutSh = TutorialScript.tut_inst.ChkTutShw ();
			}
			if (chkdisp == 0 && chkdispcns == 0 && chkGmeClmp == 0 && chktutSh == 0) {
				CoinsScript.coins_inst.ShowCoinsPP (1);
			}
		}

		posTx = convScale (coinPos+coinInc, scWdthr);
		posTy = convScale (13f, scHghtr);
		lvlWdth = convScale (23f, scWdthr);
		lvlHght = convScale (24f, scWdthr);
		lvltxtSiz = (int)convScale (16f, scWdthr);
		TopSkin.customStyles [2].fontSize = lvltxtSiz;

		if (GUI.Button (new Rect (posTx, posTy, lvlWdth, lvlHght), coinsNum.ToString (), TopSkin.customStyles [2])) { // for show coins PP
			chkdisp = hintPop.hint_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			int chckVal = Application.loadedLevel;
			if (chckVal == 2) {
				chktutSh = TutorialScript.tut_inst.ChkTutShw ();
			}
			if (chkdisp == 0 && chkdispcns == 0 && chkGmeClmp == 0 && chktutSh == 0) {
				CoinsScript.coins_inst.ShowCoinsPP (1);
			}
		}


		posTx = convScale (coinPos+coinInc2, scWdthr);
		posTy = convScale (11f, scHghtr);
		lvlWdth = convScale (18f, scWdthr);
		lvlHght = convScale (20f, scWdthr);
		if (GUI.Button (new Rect (posTx, posTy, lvlWdth, lvlHght), string.Empty, TopSkin.customStyles [1])) { // for show coins PP
			chkdisp = hintPop.hint_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			int chckVal = Application.loadedLevel;
			if (chckVal == 2) {
				chktutSh = TutorialScript.tut_inst.ChkTutShw ();
			}
			if (chkdisp == 0 && chkdispcns == 0 && chkGmeClmp == 0 && chktutSh == 0) {
				CoinsScript.coins_inst.ShowCoinsPP (1);
			}
		}
	}

	float convScale (float numcl, float scl) {
		numcl *= scl;
		return numcl;
	}

	/// <summary>
	/// Picks the bucket by digit count; e.g. 345 coins is under 1000, so coCat is 2, the icon sits
	/// at 242, the count at 242+25=267 and the third button at 242+53=295. Negative counts fall in
	/// bucket 0 and everything from 10000 up shares bucket 4.
	/// </summary>
	void coCatSl (int coNum) {
		Vector3[] coLoctns = {new Vector3 (252f, 19f, 41f), new Vector3(247f, 22f, 47f), new Vector3(242f, 25f, 53f), new Vector3(235f, 29f, 60f), new Vector3(230f, 32f, 66f)};
		if (coNum < 10) {
			coCat = 0;
		} else if (coNum < 100) {
			coCat = 1;
		} else if (coNum < 1000) {
			coCat = 2;
		} else if (coNum < 10000) {
			coCat = 3;
		} else {
			coCat = 4;
		}

		coinPos = coLoctns [coCat].x;
		coinInc = coLoctns [coCat].y;
		coinInc2 = coLoctns [coCat].z;
	}
	
	/// <summary>
	/// Writes the default first when the key is missing, so the read below always finds a value.
	/// </summary>
	int getSvdData (string svName, int svVal) {
		int retnVal = 0;
		if (!PlayerPrefs.HasKey (svName)) {
			PlayerPrefs.SetInt (svName, svVal);
		}
		retnVal = PlayerPrefs.GetInt (svName);
		return retnVal;
	}
	
	/// <summary>
	/// Returns the value it stored so callers can save and assign in one statement.
	/// </summary>
	int setSVDa(string svName, int svVal) {
		PlayerPrefs.SetInt (svName, svVal);
		return svVal;
	}

	public int GetLvlNum () {
		return lvlVal;
	}

	public void setCoinsNum (int rlCoins){
		coinsNum = rlCoins;
		coCatSl (coinsNum);
	}
	/// <summary>
	/// Any nonzero value blocks every top-bar button.
	/// </summary>
	public void chkGmeCrct (int cGmeCmp){
		chkGmeClmp = cGmeCmp;
	}
}
