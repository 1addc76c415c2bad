/*
 * Runs a two-step tutorial overlay whose step, kept in LvlTyp and saved under "TutStat", is 1 for
 * the answer entry, 2 for the hint area and 0 once finished. Start loads the step and a timestamp;
 * Update, two seconds after that time while on step 1, calls TutLtrsMove a single time to move
 * letter tiles into empty slots. OnGUI dims the screen around a bordered message box with a
 * pointer and draws a button that advances step 1 to 2, or on step 2 saves 0 and loads scene 2.
 * ChkTutShw exposes the step so other scripts can block their buttons while it is nonzero.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	public GUISkin TutorialSkin;
	private string MsgStr = string.Empty;
	private int LvlTyp = 1;
	int ShowTutor;
	/// <summary>
	/// dlIndx 1 means the letter move is still pending; tmLft is when the wait began.
	/// </summary>
	int dlIndx = 1;
	float tmLft;
	/// <summary>
	/// Message box height in reference units, reused to place the bottom border and the pointer.
	/// </summary>
	float chngHght;
	
	public static TutorialScript tut_inst;

		
	void Awake () {
		if (tut_inst != null) {
			Debug.LogError ("Multiple instances of TutorialScript!");
		}
		
		tut_inst = this;
	}

	void Start () {
		LvlTyp = getSvdData ("TutStat", 1);
		// Real time is used so the delay ignores Time.timeScale.
		tmLft = Time.realtimeSinceStartup;
	}
	
	void Update () {
		// E.g. with tmLft at 5.0 s the move fires on the first frame after 7.0 s; clearing dlIndx
		// first keeps it from repeating.
		if (dlIndx == 1 && LvlTyp == 1 && (Time.realtimeSinceStartup - tmLft > 2f)) {
			dlIndx = 0;
			TutLtrsMove(LvlTyp);
		}
	}
	
	void OnGUI () {
		GUI.depth = 1;
		if (LvlTyp > 0) {
			float scWdth = Screen.width;
			float scHght = Screen.height;
			float scWdthr = scWdth / 320f;
			float scHghtr = scHght / 480f;
			float alpLf = 0f;
			float alpTp = 0f;
			float alpWdth = 0f;
			float alpHght = convScale (40f, scHghtr);

			// The top 40-unit strip is dimmed on both steps.
			GUI.Box (new Rect (0, 0, scWdth, alpHght), string.Empty, TutorialSkin.customStyles [0]);
			if (LvlTyp == 1) {
				alpHght = convScale (120f, scHghtr);
				alpTp = convScale (351f, scHghtr);
				GUI.Box (new Rect (0, alpTp, scWdth, alpHght), string.Empty, TutorialSkin.customStyles [0]);
			} else if (LvlTyp == 2) {
				alpHght = convScale (190f, scHghtr);
				alpTp = convScale (290f, scHghtr);
				alpWdth = convScale (285f, scWdthr);
				GUI.Box (new Rect (0, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [0]);
			}
			
			if (LvlTyp == 1) {
				chngHght = 65f;
				alpWdth = convScale (220f, scWdthr);
				alpHght = convScale (chngHght, scHghtr);
				alpTp = convScale (198f, scHghtr);
				alpLf = convScale (30f, scWdthr);
				MsgStr = "Enter <b>the name</b> of\nthe app logo here";
			} else if (LvlTyp == 2) {
				chngHght = 90f;
				alpWdth = convScale (230f, scWdthr);
				alpHght = convScale (chngHght, scHghtr);
				alpTp = convScale (240f, scHghtr);
				alpLf = convScale (77f, scWdthr);
				MsgStr = "Need help? Get a hint\nhere or ask your friends\non Facebook";
			}

			// Originals are kept because alpTp and alpLf are moved while the borders are drawn.
			float alpWdth1 = alpWdth;
			float alpTp1 = alpTp;
			float alpLf1 = alpLf;
			GUI.Box (new Rect (alpLf, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [3]);
			float msgWdth = alpWdth - convScale (40f, scWdthr);
			float msgHght = alpHght - convScale (10f, scHghtr);
			float msgTp = alpTp + convScale (12f, scHghtr);
			float msgLf = alpLf + convScale (10f, scWdthr);
			int txtSize = (int)convScale (22f, scWdthr);
			TutorialSkin.customStyles [5].fontSize = txtSize;
			GUI.Label (new Rect (msgLf, msgTp, msgWdth, msgHght), MsgStr, TutorialSkin.customStyles [5]);

			// Four 3-unit strips frame the box: top at alpTp, bottom at alpTp+chngHght, left at
			// alpLf and right at alpLf+width-3; on a 320x480 screen step 1's box spans x 30-250
			// and y 198-263, so the right strip starts at x 247.
			alpHght = convScale (3f, scWdthr);
			GUI.Box (new Rect (alpLf, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [4]);
			alpHght = convScale (3f, scWdthr);
			alpTp += convScale (chngHght, scHghtr);
			GUI.Box (new Rect (alpLf, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [4]);
			alpWdth = convScale (3f, scWdthr);
			alpHght = convScale (chngHght, scHghtr);
			alpTp = alpTp1;
			GUI.Box (new Rect (alpLf, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [4]);
			alpLf += alpWdth1 - convScale (3f, scWdthr);
			GUI.Box (new Rect (alpLf, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [4]);
			alpWdth = convScale (36f, scWdthr);
			alpHght = convScale (28f, scHghtr);
			// alpTp was reset to the box top, so this puts the pointer right below the box's
			// bottom edge.
			alpTp += convScale (chngHght, scHghtr);
			if (LvlTyp == 1) {
				alpLf = alpLf1+convScale (20f, scWdthr);
				GUI.Box (new Rect (alpLf, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [1]);
			} else if (LvlTyp == 2) {
				alpLf = alpLf1+convScale (180f, scWdthr);
				GUI.Box (new Rect (alpLf, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [6]);
			}


			alpWdth = convScale (130f, scWdthr);
			alpHght = convScale (36f, scWdthr);
			alpTp = convScale (415f, scHghtr);


			if (LvlTyp == 1) {
				if (GUI.Button (new Rect ((scWdth - alpWdth) / 2f, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [2])) {
					// Saving step 2 at once means a restart resumes on step 2.
					LvlTyp ++;
					tmLft = Time.realtimeSinceStartup;
					dlIndx = 1;
					LvlTyp = setSVDa ("TutStat", LvlTyp);
				}
			} else if (LvlTyp == 2) {
				if (GUI.Button (new Rect ((scWdth - alpWdth) / 2f, alpTp, alpWdth, alpHght), string.Empty, TutorialSkin.customStyles [7])) {
					LvlTyp = 0;
					ShowTutor = 0;
					// A stored 0 keeps Start from showing the tutorial again.
					LvlTyp = setSVDa ("TutStat", 0);
					Application.LoadLevel (2);
				}
			}
		}
	}

	/// <summary>
	/// For each letter in the sequence, takes the first tile under ltrPreHlds whose name starts
	/// with it and moves it onto the first visible slot under emptyHld, hiding that slot. The "-"
	/// prefix stops a moved tile from matching again, so the two "o" entries take two different
	/// tiles; the outer break limits each letter to one tile even when no visible slot exists.
	/// </summary>
	void TutLtrsMove (int showTp){
		GameObject mainHldSp = GameObject.Find ("1 - Middleground/emptyHld");
		GameObject ltrsBlds = GameObject.Find ("2 - Foreground/ltrPreHlds");
		string[] stHghLts = {"f", "a", "c", "e", "b", "o", "o", "k"};
		string chkLtMc = string.Empty;
		for (int i = 0; i < stHghLts.Length; i++) {
			foreach (Transform ltrBlds in ltrsBlds.transform) {
				chkLtMc = ltrBlds.name;
				chkLtMc = chkLtMc.Substring (0 , 1);
				if (chkLtMc == stHghLts [i]) {
					foreach (Transform ltrMc  in mainHldSp.transform) {
						if (ltrMc.gameObject.renderer.enabled) {
							ltrBlds.name = "-"+ltrBlds.name;
							ltrBlds.position = ltrMc.position;
							ltrBlds.parent = ltrMc;
							ltrMc.renderer.enabled = false;
							break;
						}
					}
					break;
				}
			}
		}
	}

	float convScale (float numcl, float scl){
		numcl *= scl;
		return numcl;
	}

	/// <summary>
	/// Nonzero while the tutorial is on screen.
	/// </summary>
	public int ChkTutShw (){
		return LvlTyp;
	}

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



}
