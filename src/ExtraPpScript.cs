/*
 * Shows a modal popup drawn with Unity's immediate-mode GUI. The popup is either a quit
 * confirmation or a video reward message. ShowExtPP sets the popup kind, the video count and the
 * visible flag, and moves the popup above the screen. Each OnGUI call then slides it down and
 * draws it while ShowExtraPP is 1, scaling every size from a 320x480 layout. Buttons close the
 * popup by zeroing ShowExtraPP, quit the application, or call FreeCoinsScript to play a video.
 * Update also closes it once three seconds pass after tmLft while dlIndx is 1.
 */
using UnityEngine;

public class ExtraPpScript : MonoBehaviour {
	private int ShowExtraPP;
	private int PurVal;
	private int ppType=1;
	private int titSize=43;
	private string ppTit=string.Empty;
	public GUISkin PopupSkin;
	public GUISkin ExtraSkin;
	private float anmPP;
	private int dlIndx;
	
	private float tmLft;
	private int VidFr;
	/// <summary>
	/// Set in Awake so other scripts can reach the popup without a scene lookup.
	/// </summary>
	public static ExtraPpScript extrapps_inst;
	
	// Use this for initialization
	void Awake() {
		// A second instance only logs an error and still takes over the reference, so the last one
		// awakened wins.
		if(extrapps_inst != null) {
			Debug.LogError("Multiple instances of ExtraPpScript!");
        }
		
        extrapps_inst = this;
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		if(dlIndx==1) {
			if(Time.realtimeSinceStartup-tmLft>3f) {
				dlIndx=0;
				ShowExtraPP=0;
			}
		}
	}
	
	void OnGUI() {
		// A higher depth draws behind GUI from scripts with a lower depth.
		GUI.depth=1;
		if(ShowExtraPP==1) {
			float pp_hgt=290f;
			
			float scrWdt=Screen.width;
			float scrHgt=Screen.height;
			
			// On a 640x960 screen both factors are 2, so the 270-unit popup width becomes 540
			// pixels.
			float conFctX=scrWdt/320f;
			float conFctY=scrHgt/480f;
			
			float ppXpoz=convScale(25f, conFctX);
			float ppYpoz=convScale(25f, conFctX);
			
			float ppWidth=convScale(270f, conFctX);
			float ppHgt=convScale(pp_hgt, conFctY);
			
			// OnGUI runs more than once per frame, so each event moves the popup down 50 pixels.
			// With a 480-pixel screen, anmPP starts at -480 and reaches 20 after ten steps. It
			// then overshoots to 70 and settles at 50.
			if(anmPP<50f) {
				anmPP+=50f;
			}
			else {
				anmPP=50f;
			}
			// Any ppType other than 1 or 2 keeps the previous title and the 290-unit height.
			if(ppType==1) {
				ppTit="Quit";
				ppHgt=convScale(225, conFctY);
			}
			else if(ppType==2) {
				titSize=43;
				ppTit="Video";
				ppHgt=convScale(295, conFctY);
			}
			
			// Drawn before the group, so the dimming backdrop stays still while the popup slides.
			GUI.Box(new Rect(0,0,scrWdt, scrHgt), string.Empty, PopupSkin.customStyles[0]);
			// Everything up to EndGroup is placed relative to this rectangle, so the anmPP offset
			// moves the whole popup.
			GUI.BeginGroup(new Rect(0, anmPP, scrWdt, scrHgt));
			//popUp background
			GUI.Box(new Rect(ppXpoz, ppYpoz, ppWidth, ppHgt), string.Empty, PopupSkin.customStyles[1]);
			//popUp bar
			float popUpBarHgt=convScale(50, conFctY);
			GUI.Box(new Rect(ppXpoz, ppXpoz, ppWidth, popUpBarHgt), string.Empty, PopupSkin.customStyles[2]);
			//popUp title
			int titleSize=(int)convScale(titSize, conFctY);
			
			// This changes the shared skin style, and the change is repeated on every OnGUI call.
			PopupSkin.customStyles[3].fontSize=titleSize;
			
			float ppTitleXpoz=ppXpoz+convScale(10, conFctX);
			float ppTitleYpoz=ppXpoz+convScale(10, conFctX);
			float ppTitleWidth=convScale(40, conFctX);
			float ppTitleHgt=convScale(30, conFctY);
			
			GUI.Label(new Rect(ppTitleXpoz, ppTitleYpoz, ppTitleWidth, ppTitleHgt), ppTit, PopupSkin.customStyles[3]);
			
			// A square button the height of the title bar, placed against the popup's right edge.
			if(GUI.Button(new Rect(ppWidth+ppXpoz-popUpBarHgt, ppXpoz, popUpBarHgt, popUpBarHgt), string.Empty, PopupSkin.customStyles[4])) {
				ShowExtraPP=0;
			}
			
			float ppTextWidth=0f;
			float ppTextHgt=0f;
			
			ppTextWidth=convScale(36, conFctX);
			ppTextHgt=convScale(40, conFctX);
			
			// From here on, popUpBarHgt is reused as the y coordinate for body content.
			popUpBarHgt=convScale(95, conFctY);
			
			if(ppType==1) {
				titleSize=(int)convScale(25, conFctX);
				ExtraSkin.customStyles[1].fontSize=titleSize;
				ExtraSkin.customStyles[1].fontStyle=FontStyle.Bold;
				GUI.Label(new Rect(ppTitleXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), "Are you sure you want\nto quit?", ExtraSkin.customStyles[1]);
				ppTextWidth=convScale(110, conFctX);
				ppTextHgt=convScale(33, conFctX);
				
				popUpBarHgt=convScale(190, conFctY);
				// Styles 4 and 5 draw smaller buttons over these two, 130 units apart. They repeat
				// the same quit and dismiss actions, so clicking either layer works.
				if(GUI.Button(new Rect(ppTitleXpoz, popUpBarHgt, ppTextWidth, ppTextHgt),string.Empty, ExtraSkin.customStyles[2])) {
					Application.Quit();
				}
				if(GUI.Button(new Rect(ppTitleXpoz+convScale(130, conFctX), popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[2])) {
					ShowExtraPP=0;
				}
				
				ppTextWidth=convScale(35, conFctX);
				ppTextHgt=convScale(16, conFctX);
				popUpBarHgt+=convScale(7, conFctY);
				ppTitleXpoz+=convScale(36, conFctX);
				if(GUI.Button(new Rect(ppTitleXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[4])) {
					Application.Quit();
				}
				ppTextWidth=convScale(28, conFctX);
				ppTextHgt=convScale(16, conFctX);
				ppTitleXpoz+=convScale(135, conFctX);
				if(GUI.Button(new Rect(ppTitleXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[5])) {
					ShowExtraPP=0;
				}
			}
			else if(ppType==2) {
				ppTextWidth=convScale(36, conFctX);
				ppTextHgt=convScale(40, conFctX);
				// In the video branch, ppXpoz is overwritten with absolute x positions instead of
				// the popup's edge.
				ppXpoz=convScale(155f, conFctX);
				
				popUpBarHgt=convScale(90, conFctY);
				
				GUI.Label(new Rect(ppXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[0]);
				
				ppXpoz-=convScale(40, conFctX);
				popUpBarHgt+=convScale(8, conFctY);
				
				titleSize=(int)convScale(30, conFctX);
				ExtraSkin.customStyles[1].fontSize=titleSize;
				ExtraSkin.customStyles[1].fontStyle=FontStyle.Bold;
				GUI.Label(new Rect(ppXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), "+5", ExtraSkin.customStyles[1]);
				
				titleSize=(int)convScale(22, conFctX);
				ExtraSkin.customStyles[1].fontSize=titleSize;
				popUpBarHgt+=convScale(50, conFctY);
				ppXpoz=convScale(55f, conFctX);
				GUI.Label(new Rect(ppXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), "Added to Your Account", ExtraSkin.customStyles[1]);
				
				titleSize=(int)convScale(22, conFctX);
				ExtraSkin.customStyles[1].fontSize=titleSize;
				popUpBarHgt+=convScale(50, conFctY);
				ppXpoz=convScale(55f, conFctX);
				GUI.Label(new Rect(ppXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), VidFr.ToString()+" videos left for today!", ExtraSkin.customStyles[1]);
				// Both play buttons hide the popup before requesting the video, so it never stays
				// over the ad.
				if(VidFr>0) {
					ppTextWidth=convScale(250, conFctX);
					ppTextHgt=convScale(45, conFctX);
					popUpBarHgt+=convScale(60, conFctY);
					if(GUI.Button(new Rect(ppTitleXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[7])) {
						ShowExtraPP=0;
						FreeCoinsScript.frCoins_inst.ShowAdcolVid();
					}
					ppTextWidth=convScale(116, conFctX);
					ppTextHgt=convScale(16, conFctX);
					popUpBarHgt+=convScale(13, conFctY);
					// Centered horizontally: on a 320-wide screen the 116-unit button starts at x
					// = 102.
					if(GUI.Button(new Rect((scrWdt-ppTextWidth)/2f, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[6])) {
						ShowExtraPP=0;
						FreeCoinsScript.frCoins_inst.ShowAdcolVid();
					}
					
				}
			}
			
			// Covers the whole popup area with the dimming style while dlIndx is 1.
			if(dlIndx==1) {
				GUI.Box(new Rect(0,0,scrWdt, scrHgt), string.Empty, PopupSkin.customStyles[0]);
			}
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Converts layout units to pixels, for example 25 at factor 1.5 gives 37.5.
	/// </summary>
	float convScale(float numcl, float scl) {
		numcl=numcl*scl;
		return numcl;
	}
	
	/// <summary>
	/// Only numTochn 1 shows the popup; any other value hides it. anmPP starts at minus the screen
	/// height, so the popup begins fully above view.
	/// </summary>
	public void ShowExtPP(int numTochn, int t_ppType, int tVidFr) {
		anmPP=-Screen.height;
		VidFr=tVidFr;
		ppType=t_ppType;
		ShowExtraPP=numTochn;
	}
}
