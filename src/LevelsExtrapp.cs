/*
 * Draws a result pop-up in level scenes with immediate-mode GUI, laid out for 320x480 and scaled
 * to the screen. ShowLvlExtPP sets the type, value and visibility and starts the pop-up one screen
 * height up. Each OnGUI call slides it down until it rests at 50. Every button closes it by
 * clearing the flag, and the video type's button also asks CoinsScript for another video.
 */
using UnityEngine;

/// <summary>
/// Level scenes' popup: ppType 1 reports the coins of a purchase, ppType 2 reports a video reward and
/// offers another video. Content is drawn only while ShowLvlExtra is 1.
/// </summary>
public class LevelsExtrapp : MonoBehaviour {
	/// <summary>
	/// OnGUI draws only when this is exactly 1; ShowLvlExtPP stores whatever the caller passes.
	/// </summary>
	private int ShowLvlExtra;
	private int ppType=1;
	private int ppVal;
	private string ppTit=string.Empty;
	public GUISkin PopupSkin;
	public GUISkin ExtraSkin;
	/// <summary>
	/// Vertical offset of the sliding group. The dimming box is drawn outside the group and stays
	/// put.
	/// </summary>
	private float anmPP;
	public static LevelsExtrapp lvlextra_inst;
	
	void Awake() {
		if(lvlextra_inst != null) {
			Debug.LogError("Multiple instances of LevelsExtrapp!");
        }
		
        lvlextra_inst = this;
	}
	
	void OnGUI() {
		GUI.depth=1;
		if(ShowLvlExtra==1) {
			float scrWdt=Screen.width;
			float scrHgt=Screen.height;
			
			// Scale from the 320x480 layout. On a 640x960 screen both factors are 2, so the
			// 270-wide box becomes 540.
			float conFctX=scrWdt/320f;
			float conFctY=scrHgt/480f;
			
			float ppXpoz=convScale(25f, conFctX);
			float ppWidth=convScale(270f, conFctX);
			float ppHgt=convScale(290, conFctY);
			
			// Moves 50 pixels per OnGUI call, not per frame. From -480 it passes -430 … 20,
			// overshoots to 70, then snaps to 50.
			if(anmPP<50f) {
				anmPP+=50f;
			}
			else {
				anmPP=50f;
			}
			if(ppType==1) {
				ppTit="Coins";
			}
			else if(ppType==2) {
				ppTit="Video";
				ppHgt=convScale(295, conFctY);
			}
			
			GUI.Box(new Rect(0,0,scrWdt, scrHgt), string.Empty, PopupSkin.customStyles[0]);
			GUI.BeginGroup(new Rect(0, anmPP, scrWdt, scrHgt));
			GUI.Box(new Rect(ppXpoz, ppXpoz, ppWidth, ppHgt), string.Empty, PopupSkin.customStyles[1]);
			float popUpBarHgt=convScale(50, conFctY);
			GUI.Box(new Rect(ppXpoz, ppXpoz, ppWidth, popUpBarHgt), string.Empty, PopupSkin.customStyles[2]);
			PopupSkin.customStyles[3].fontSize=(int)convScale(43, conFctY);
			
			float ppTitleXpoz=ppXpoz+convScale(10, conFctX);
			GUI.Label(new Rect(ppTitleXpoz, ppTitleXpoz, convScale(40, conFctX), convScale(30, conFctY)), ppTit, PopupSkin.customStyles[3]);
			
			// The close button is a square at the right end of the title bar. At 320x480 it sits
			// at x = 25 + 270 - 50 = 245.
			if(GUI.Button(new Rect(ppWidth+ppXpoz-popUpBarHgt, ppXpoz, popUpBarHgt, popUpBarHgt), string.Empty, PopupSkin.customStyles[4])) {
				ShowLvlExtra=0;
			}
			
			float ppTextWidth=convScale(36, conFctX);
			float ppTextHgt=convScale(40, conFctX);
			float ppTextXpoz=convScale(155f, conFctX);
			
			popUpBarHgt=convScale(90, conFctY);
			GUI.Label(new Rect(ppTextXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[0]);
			
			// Four-digit values start further left. At 320 wide, x is 155 - 70 = 85 below 1000 and
			// 155 - 83 = 72 from 1000. The video type ignores this and uses 115.
			ppTextXpoz-=convScale(ppVal<1000 ? 70 : 83, conFctX);
			if(ppType==2) {
				ppTextXpoz=convScale(115f, conFctX);
			}
			popUpBarHgt+=convScale(8, conFctY);
			ExtraSkin.customStyles[1].fontSize=(int)convScale(30, conFctX);
			ExtraSkin.customStyles[1].fontStyle=FontStyle.Bold;
			// The video type always shows "+5"; the purchase type shows ppVal.
			GUI.Label(new Rect(ppTextXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), ppType==2 ? "+5" : "+"+ppVal.ToString(), ExtraSkin.customStyles[1]);
			
			ExtraSkin.customStyles[1].fontSize=(int)convScale(22, conFctX);
			popUpBarHgt+=convScale(50, conFctY);
			ppTextXpoz=convScale(55f, conFctX);
			GUI.Label(new Rect(ppTextXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), "Added to Your Account", ExtraSkin.customStyles[1]);
			
			// Both purchase-type buttons only close the pop-up.
			if(ppType==1) {
				ppTextWidth=convScale(133, conFctX);
				ppTextHgt=convScale(40, conFctX);
				popUpBarHgt=convScale(260, conFctY);
				if(GUI.Button(new Rect((scrWdt-ppTextWidth)/2f, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[2])) {
					ShowLvlExtra=0;
				}
				ppTextWidth=convScale(52, conFctX);
				ppTextHgt=convScale(15, conFctX);
				popUpBarHgt+=convScale(10, conFctY);
				if(GUI.Button(new Rect((scrWdt-ppTextWidth)/2f, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[3])) {
					ShowLvlExtra=0;
				}
			}
			else if(ppType==2) {
				popUpBarHgt+=convScale(50, conFctY);
				// For the video type, ppVal is the count of videos left, shown as is, including 0.
				GUI.Label(new Rect(ppTextXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), ppVal.ToString()+" videos left for today!", ExtraSkin.customStyles[1]);
				if(ppVal>0) {
					ppTextWidth=convScale(250, conFctX);
					ppTextHgt=convScale(45, conFctX);
					popUpBarHgt+=convScale(60, conFctY);
					if(GUI.Button(new Rect(ppTitleXpoz, popUpBarHgt, ppTextWidth, ppTextHgt), string.Empty, ExtraSkin.customStyles[7])) {
						ShowLvlExtra=0;
						CoinsScript.coins_inst.ShowAdCVidi();
					}
				}
			}
			GUI.EndGroup();
		}
	}
	
	float convScale(float numcl, float scl) {
		numcl=numcl*scl;
		return numcl;
	}
	
	public void ShowLvlExtPP(int numTochn, int t_ppType, int tPpVal) {
		// Starts a full screen height above, so the first OnGUI calls slide it in.
		anmPP=-Screen.height;
		ppVal=tPpVal;
		ppType=t_ppType;
		ShowLvlExtra=numTochn;
	}
}
