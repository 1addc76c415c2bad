/*
 * Draws a fixed end-of-game congratulations screen of three labels, sized from a 320x480 layout.
 * While Escape is held, it loads the scene with build index 1.
 */
using UnityEngine;

public class FinalScript : MonoBehaviour {
	public GUISkin FinalSkin;
	public static FinalScript finalScript_inst;
	
	// Use this for initialization
	void Awake() {
		// A duplicate logs an error but still replaces the static reference.
		if(finalScript_inst != null) {
			Debug.LogError("Multiple instances of ExtraPpScript!");
        }
		
        finalScript_inst = this;
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	    // GetKey stays true every frame while the key is held, not just on the press.
	    if (Input.GetKey("escape")) {
		  Application.LoadLevel(1);
	  }
	}
	
	void OnGUI() {
		GUI.depth=1;
		
		float scrWdt=Screen.width;
		float scrHgt=Screen.height;
		
		float conFctX=scrWdt/320f;
		float conFctY=scrHgt/480f;
		
		
		float ppNumInvCoinXpoz=convScale(25f, conFctX);
		float ppNumInvCoinYpoz=convScale(50f, conFctY);
		
		float ppNumInvCoinWdt=convScale(100f, conFctX);
		float ppNumInvCoinHgt=convScale(20f, conFctY);
		
		// Casting truncates: on a 360-wide screen 59 × 1.125 = 66.375 becomes a 66-point font.
		int cnInvCnSz=(int)convScale(59f, conFctX);
		FinalSkin.customStyles[0].fontSize=cnInvCnSz;
		GUI.Label(new Rect(ppNumInvCoinXpoz, ppNumInvCoinYpoz, ppNumInvCoinWdt, ppNumInvCoinHgt), "CONGRATS!", FinalSkin.customStyles[0]);
		
		
		cnInvCnSz=(int)convScale(31f, conFctX);
		FinalSkin.customStyles[1].fontSize=cnInvCnSz;
		
		ppNumInvCoinYpoz+=convScale(80f ,conFctY);
		ppNumInvCoinWdt=convScale(100f, conFctX);
		ppNumInvCoinHgt=convScale(150f, conFctY);
		GUI.Label(new Rect(ppNumInvCoinXpoz, ppNumInvCoinYpoz, ppNumInvCoinWdt, ppNumInvCoinHgt), "You Just Solved 100\nPuzzles. Additional\nLevels Are Coming\nSoon!", FinalSkin.customStyles[1]);
		
		
		// Style 0 shrinks for the last label. It returns to the larger size on the next call
		// because each OnGUI sets it again first.
		cnInvCnSz=(int)convScale(37f, conFctX);
		FinalSkin.customStyles[0].fontSize=cnInvCnSz;
		
		ppNumInvCoinYpoz+=convScale(140f ,conFctY);
		ppNumInvCoinWdt=convScale(100f, conFctX);
		ppNumInvCoinHgt=convScale(150f, conFctY);
		GUI.Label(new Rect(ppNumInvCoinXpoz, ppNumInvCoinYpoz, ppNumInvCoinWdt, ppNumInvCoinHgt), "Stay Tuned!", FinalSkin.customStyles[0]);
	}
	
	float convScale(float numcl, float scl) {
		numcl=numcl*scl;
		return numcl;
	}
}
