/*
 * Main menu: Start loads the sound, level and ad flags from PlayerPrefs, sends analytics and
 * removes the ad banner. OnGUI draws four stacked wide buttons, each with a smaller label button
 * over it, for play, free coins, Facebook and more apps, plus a sound toggle at the top left.
 * Play, free coins and more apps act only when the free-coins and coins popups both report 0; the
 * Facebook pair has no such check. Holding Escape opens the ExtraPpScript popup.
 */
using UnityEngine;

public class WelcomeScript : MonoBehaviour {

	public static WelcomeScript Wlc_inst;
	public GUISkin WelcomeSkin;
	int sndVal;
	int chkdisp;
	int chkdispcns;
	int admobShw;
	/// <summary>
	/// Level n is scene n+1, so saved level 1 loads scene 2.
	/// </summary>
	int lvlVal = 1;
	int AnaLvl = 1;
	/// <summary>
	/// Sound button style index: 6 or 7, with 7 when "vol" is 1.
	/// </summary>
	int SndIndx = 6;
	
	void Awake () {
		if (Wlc_inst != null) {
			 Debug.LogError ("Multiple instances of WelcomeScript!");
		}
		
		Wlc_inst = this;
	}
	
	void Start () {
		sndVal = getSvdData ("vol", 0);
		lvlVal = getSvdData ("lvlNum", 1);
		admobShw = getSvdData ("adMobShw", 0);
		AnaLvl = Application.loadedLevel;
		AnaLvl--;
		Analytics.analy_inst.SndAnalytics (AnaLvl, 0, string.Empty, 0);
		AlterBG.AltrBg_inst.DstryAdBnr (); // just in case they upgrade to full version
	}
	
	void Update () {
		// GetKey is true on every frame the key is held, so the popup call repeats while it is
		// down.
		if(Input.GetKey(KeyCode.Escape)){
			ExtraPpScript.extrapps_inst.ShowExtPP (1, 1, 0);
		}
	}
	
	void OnGUI () {
		GUI.depth = 5;
		float scWdth = Screen.width;
		float scHght = Screen.height;
		float scWdthr = scWdth / 320f;
		float scHghtr = scHght / 480f;
		float btnPosTy = convScale (230f, scHghtr);
		float btnWdth = convScale (262f, scWdthr);
		float btnHght = convScale (50f, scHghtr);
		float btnPosTx = (scWdth - btnWdth) / 2f;
		if (GUI.Button (new Rect (btnPosTx, btnPosTy, btnWdth, btnHght), string.Empty, WelcomeSkin.customStyles [0])) {
			chkdisp = FreeCoinsScript.frCoins_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			if (chkdisp == 0 && chkdispcns == 0) {
				// E.g. saved level 3 makes lvlVal 4 and loads scene 4.
				lvlVal ++;
				Application.LoadLevel (lvlVal);
			}
		}
		
		// Each label sits 14 units below its button's top, centred horizontally.
		float lblPosTy = btnPosTy + convScale (14f, scHghtr);
		float lblWdth = convScale (37f, scWdthr);
		float lblHght = convScale (19f, scHghtr);
		float lblPosTx = (scWdth - lblWdth) / 2f;
		if (GUI.Button (new Rect (lblPosTx, lblPosTy, lblWdth, lblHght), string.Empty, WelcomeSkin.customStyles [1])) {
			chkdisp = FreeCoinsScript.frCoins_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			if (chkdisp == 0 && chkdispcns == 0) {
				// Label button loads the same scene as the background button, lvlVal+1.
				Application.LoadLevel (lvlVal + 1);
			}
		}

		// Each following row is 60 units lower.
		btnPosTy += convScale (60f, scHghtr);
		if (GUI.Button (new Rect (btnPosTx, btnPosTy, btnWdth, btnHght), string.Empty, WelcomeSkin.customStyles [0])) {
			chkdisp = FreeCoinsScript.frCoins_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			if (chkdisp == 0 && chkdispcns == 0) {
				FreeCoinsScript.frCoins_inst.ShowFrCoins (1);
			}
		}
		
		lblPosTy = btnPosTy + convScale (14f, scHghtr);
		lblWdth = convScale (85f, scWdthr);
		lblHght = convScale (19f, scHghtr);
		lblPosTx = (scWdth - lblWdth) / 2f;
		if (GUI.Button (new Rect (lblPosTx, lblPosTy, lblWdth, lblHght), string.Empty, WelcomeSkin.customStyles [2])) {
			chkdisp = FreeCoinsScript.frCoins_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			if (chkdisp == 0 && chkdispcns == 0) {
				FreeCoinsScript.frCoins_inst.ShowFrCoins (1);
			}
		}
		
		btnPosTy += convScale (60f, scHghtr);
		if (GUI.Button (new Rect (btnPosTx, btnPosTy, btnWdth, btnHght), string.Empty, WelcomeSkin.customStyles [4])) {
			fbFuns.fbFuns_inst.fbchkOP (3, string.Empty);
		}
		
		lblPosTy = btnPosTy + convScale (14f, scHghtr);
		lblWdth = convScale (145f, scWdthr);
		lblHght = convScale (19f, scHghtr);
		lblPosTx = (scWdth - lblWdth) / 2f;
		if (GUI.Button (new Rect (lblPosTx, lblPosTy, lblWdth, lblHght), string.Empty, WelcomeSkin.customStyles [5])) {
			fbFuns.fbFuns_inst.fbchkOP (3, string.Empty);
		}

		btnPosTy += convScale (60f, scHghtr);
		if (GUI.Button (new Rect (btnPosTx, btnPosTy, btnWdth, btnHght), string.Empty, WelcomeSkin.customStyles [0])) {
			chkdisp = FreeCoinsScript.frCoins_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			if (chkdisp == 0 && chkdispcns == 0) {
				MoreAppsIos.MoreApps_inst.ShowMreAps (1);
			}
		}
		
		lblPosTy = btnPosTy + convScale (14f, scHghtr);
		lblWdth = convScale (91f, scWdthr);
		lblHght = convScale (19f, scHghtr);
		lblPosTx = (scWdth - lblWdth) / 2f;
		if (GUI.Button (new Rect (lblPosTx, lblPosTy, lblWdth, lblHght), string.Empty, WelcomeSkin.customStyles [3])) {
			chkdisp = FreeCoinsScript.frCoins_inst.chkppdisp ();
			chkdispcns =	CoinsScript.coins_inst.chkppdisp ();
			if (chkdisp == 0 && chkdispcns == 0) {
				MoreAppsIos.MoreApps_inst.ShowMreAps (1);
			}
		}
		
		lblPosTy = convScale (10f, scHghtr);
		lblWdth = convScale (35f, scWdthr);
		// The button is square with side lblWdth.
		btnPosTx = convScale (10f, scWdthr);
		// Only switches 6 to 7 from the saved value; the button below handles switching back.
		if (sndVal == 1) {
			SndIndx = 7; 
		}
		if (GUI.Button (new Rect (btnPosTx, lblPosTy, lblWdth, lblWdth), string.Empty, WelcomeSkin.customStyles [SndIndx])) {
			// Each press flips the style and saves the new "vol" value at once.
			if( SndIndx == 6){
				SndIndx = 7;
				sndVal = setSVDa ("vol", 1);
			} else if (SndIndx == 7) {
				SndIndx = 6;
				sndVal = setSVDa ("vol", 0);
			}
		}
	}

	/// <summary>
	/// Writes the default first when the key is missing, so the read always finds a value.
	/// </summary>
	int getSvdData (string svName, int svVal) {
		int retnVal = 0;
		if (!PlayerPrefs.HasKey (svName)) {
			PlayerPrefs.SetInt (svName, svVal);
		}
		retnVal = PlayerPrefs.GetInt (svName);
		return retnVal;
	}
	
	int setSVDa(string svName, int svVal) {
		PlayerPrefs.SetInt (svName, svVal);
		return svVal;
	}

	float convScale (float numcl, float scl){
		numcl *= scl;
		return numcl;
	}
}
