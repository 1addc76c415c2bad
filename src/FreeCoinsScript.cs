/*
 * Shows a scaled popup of three ways to earn coins and hands out the reward later, from Update. A
 * Tweet or Share press stores a PlayerPrefs key, a value and a coin amount in fields and stamps
 * the time. Update waits four real seconds, closes the popup, saves the key so strtSvs hides that
 * button, and adds the coins. A Watch Video press goes through ShowAdcolVid, which alternates
 * between two ad players and uses the same delay only to close the popup. The remaining-view count
 * and its reset hour live in PlayerPrefs; strtSvs reads them and chngVidFrq lowers the count.
 */
using UnityEngine;
using System;


public class FreeCoinsScript : MonoBehaviour {
	
	public static FreeCoinsScript frCoins_inst;

	public GUISkin PopupSkin;
	public GUISkin FreeCoinsSkin;

	/// <summary>
	/// The popup is drawn only while this equals exactly 1; ShowFrCoins can set other values, and
	/// those leave it hidden.
	/// </summary>
	int ShowfrCoins;
	/// <summary>
	/// Video plays left before the cooldown, loaded from the "WtchVid" key with a default of 3; the
	/// video button is drawn only while this is above 0.
	/// </summary>
	int WtchVid;
	/// <summary>
	/// Hour stamp saved when the view count reached 0; strtSvs compares it with the current hour to
	/// decide the refill.
	/// </summary>
	int WtchDur;
	/// <summary>
	/// 1 when the pending delayed action should grant coins (Tweet or Share), 0 for a video, which
	/// only closes the popup.
	/// </summary>
	int frType;
	/// <summary>
	/// PlayerPrefs key that Update writes with dlVal when the delayed reward fires, marking that
	/// offer as used.
	/// </summary>
	private string dlStr = string.Empty;

	int DwnApp;
	int TwtApp;
	int shrApp;

	/// <summary>
	/// Ad player selector, 1 or 2, mirrored from the "VidMult" key and flipped on each video.
	/// </summary>
	int VidMulti = 1;

	/// <summary>
	/// Vertical offset of the panel; it starts at minus the screen height and OnGUI slides it
	/// toward 0.
	/// </summary>
	int anmPP;
	
	float tmLft;
		
	int dlVal;
	/// <summary>
	/// 1 while a delayed action is pending; Update clears it after four seconds, and until then
	/// OnGUI draws an extra backdrop over the panel.
	/// </summary>
	int dlIndx;
	int WtchIndx;
	int addedCoins;
	
	void Awake() {
		
		// The static field always ends up holding the newest instance, even when a duplicate is
		// logged.
		if (frCoins_inst != null){
			Debug.LogError("Multiple instances of FreeCoinsScript!");
		}
		frCoins_inst = this;
		
	}

	// Use this for initialization
	void Start () {

		strtSvs();

		VidMulti = getSvdData("VidMult",1);

	}
	
	// Update is called once per frame
	void Update () {

		// realtimeSinceStartup is not affected by time scale, so the wait runs even while the game
		// is paused; a press at 10.0 s fires on the first frame after 14.0 s.
		if (dlIndx == 1 && Time.realtimeSinceStartup - tmLft > 4f) {

			dlIndx = 0;
			ShowfrCoins = 0;
			
			if (frType == 1){
				
				// The key is saved as 1 before strtSvs reloads the flags, which hides the used
				// button; the stored 15 coins are then added.
				setSVDa(dlStr,dlVal);
				CoinsScript.coins_inst.chngCoinsNum(addedCoins,1);
				addedCoins = 0;
				frType = 0;
				
				strtSvs();
				
			}
		
		}

	}

	void OnGUI() {
		
		GUI.depth = 1;

		if (ShowfrCoins == 1) {
			
			float aWSize = Screen.width;
			float aHSize = Screen.height;
			
			// The layout is authored for a 320 by 480 screen and each size is multiplied by the
			// width or height ratio; on 640 by 960 both ratios are 2, so the 270-wide panel
			// becomes 540.
			float aWRsl = aWSize / 320.0f;
			float aHRsl = aHSize / 480.0f;

			float cXPos = convScale(25.0f,aWRsl);
			float cYPos = convScale(25.0f,aWRsl);
			float cWSize = convScale(270.0f,aWRsl);
			float cHSize = convScale(300.0f,aHRsl);
			
			// Slides the panel 50 pixels per OnGUI call, and OnGUI can run more than once a frame;
			// on a 480-tall screen the offset goes -480, -430, …, -30, 20 and then snaps to 0.
			if (anmPP < 0){ anmPP = anmPP + 50;
			} else { anmPP = 0; }
			
			// The dim backdrop is drawn outside the group, so it stays still while the panel
			// slides.
			GUI.Box(new Rect(0,0,aWSize,aHSize),string.Empty, PopupSkin.customStyles[0]);
			GUI.BeginGroup(new Rect(0,anmPP,aWSize,aHSize));
			{
				GUI.Box(new Rect(cXPos,cYPos,cWSize,cHSize),string.Empty,PopupSkin.customStyles[1]);
				
				float cHghBar = convScale(50.0f,aHRsl);
				GUI.Box(new Rect(cXPos,cXPos,cWSize,cHghBar),string.Empty,PopupSkin.customStyles[2]);
				
				int FtSize = (int)convScale(39.0f,aHRsl);
				
				// The font size is written into the shared skin style on every draw, so it always
				// follows the current screen height.
				PopupSkin.customStyles[3].fontSize = FtSize;
				
				GUI.Label(new Rect(cXPos+convScale(10.0f,aWRsl),cYPos+convScale(12.0f,aWRsl), convScale(40.0f,aWRsl), convScale(30.0f,aHRsl)),"Free Coins",PopupSkin.customStyles[3]);
				
				if (GUI.Button(new Rect(cWSize+cXPos-cHghBar,cYPos,cHghBar,cHghBar),string.Empty,PopupSkin.customStyles[4])) {
					ShowfrCoins = 0;
				}
				
				//----- Watch Video

				float itmWSize = convScale(20.0f,aWRsl);
				float itmLSize = convScale(18.0f,aWRsl);
				
				cXPos = convScale(38.0f,aWRsl);
				cHghBar = convScale(98.0f,aHRsl);
								
				GUI.Label(new Rect(cXPos,cHghBar,itmWSize,itmLSize),string.Empty,FreeCoinsSkin.customStyles[0]);
				
				FtSize = (int)convScale(20.0f,aWRsl);
				
				FreeCoinsSkin.customStyles[1].fontSize = FtSize;

				float txtXPos = convScale(66.0f,aWRsl);
				float txtWSize = convScale(50.0f,aWRsl);
				float txtHSize = convScale(20.0f,aWRsl);

				cHghBar = cHghBar+convScale(2.0f,aHRsl);
				
				GUI.Label(new Rect(txtXPos,cHghBar,txtWSize,txtHSize),"Watch Video",FreeCoinsSkin.customStyles[1]);
				
				float btnWSize = convScale(78.0f,aWRsl);
				float btnLSize = convScale(27.0f,aWRsl);
				float btnXPos = convScale(205.0f,aWRsl);
				
				cHghBar = cHghBar - convScale(7.0f,aHRsl);

				// The && short-circuits, so the button is not drawn at all once the view count is
				// 0.
				if (WtchVid > 0 && GUI.Button(new Rect(btnXPos,cHghBar,btnWSize,btnLSize),string.Empty,FreeCoinsSkin.customStyles[2])) {
				
					ShowAdcolVid();

				}

				// line 1 //

				cHghBar = cHghBar + convScale(43.0f,aHRsl);
				
				GUI.Label(new Rect(cYPos,cHghBar,cWSize,1),string.Empty,PopupSkin.customStyles[15]);
								
				//----- Tweet App
				
				cHghBar = cHghBar + convScale(20.0f,aHRsl);
				
				GUI.Label(new Rect(cXPos,cHghBar,itmWSize,itmLSize),string.Empty,FreeCoinsSkin.customStyles[6]);
				
				cHghBar = cHghBar + convScale(4.0f,aHRsl);
				
				GUI.Label(new Rect(txtXPos,cHghBar,txtWSize, txtHSize),"Tweet the App",FreeCoinsSkin.customStyles[1]);
				
				cHghBar = cHghBar - convScale(6.0f,aHRsl);
				
				if (TwtApp == 0 && GUI.Button(new Rect(btnXPos,cHghBar,btnWSize,btnLSize),string.Empty,FreeCoinsSkin.customStyles[3])) {
					
					Debug.Log(TwtApp);
					
					dlStr = "TwtApp";
					dlVal = 1;
					// No coins are given here; Update grants them four seconds later from these
					// fields.
					tmLft = Time.realtimeSinceStartup;
					
					dlIndx = 1;
					frType = 1;
					addedCoins = 15;
					
					string shareUrl = "https://twitter.com/intent/tweet?original_referer=";
					shareUrl = shareUrl + "http://quizgame.example/get&related=&source=tweetbutton&text=";
					string message = WWW.EscapeURL("Can you guess app logo images? Download #applogo quiz game for free: http://quizgame.example/get");
					
					shareUrl = shareUrl+message+"";
					
					Application.OpenURL(shareUrl);
					
					Analytics.analy_inst.SndAnalytics(0,1,"Free Coins",4);
					
				}
				
				// line 2 //

				cHghBar = cHghBar + convScale(43.0f,aHRsl);
				
				GUI.Label(new Rect(cYPos,cHghBar,cWSize,1),string.Empty,PopupSkin.customStyles[15]);
				
				itmWSize = convScale(21.0f,aWRsl);
				itmLSize = convScale(21.0f,aWRsl);
				
				cHghBar = cHghBar + convScale(20.0f,aHRsl);
				
				GUI.Label(new Rect(cXPos,cHghBar,itmWSize,itmLSize),string.Empty,PopupSkin.customStyles[12]);
				
				cHghBar = cHghBar + convScale(4.0f,aHRsl);
				
				GUI.Label(new Rect(txtXPos,cHghBar,txtWSize, txtHSize),"Share the App",FreeCoinsSkin.customStyles[1]);
				
				cHghBar = cHghBar - convScale(6.0f,aHRsl);
				
				if (shrApp == 0 && GUI.Button(new Rect(btnXPos,cHghBar,btnWSize,btnLSize),string.Empty,FreeCoinsSkin.customStyles[3])) {
					
					dlStr = "shrApp";
					dlVal = 1;
					tmLft = Time.realtimeSinceStartup;
					
					dlIndx = 1;
					frType = 1;
					addedCoins = 15;
					
					// As with Tweet, Update grants the stored 15 coins after the four-second
					// delay.
					fbFuns.fbFuns_inst.fbchkOP(2,"home");

				}

				cHghBar = cHghBar + convScale(43.0f,aHRsl);
				
				GUI.Label(new Rect(cYPos,cHghBar,cWSize,1),string.Empty,PopupSkin.customStyles[15]);
				
				itmWSize = convScale(245.0f,aWRsl);
				itmLSize = convScale(40.0f,aWRsl);
				
				cHghBar = cHghBar + convScale(13.0f,aHRsl);
				
				if (GUI.Button(new Rect(cXPos,cHghBar,itmWSize,itmLSize),string.Empty,PopupSkin.customStyles[14])) {
					
					ShowfrCoins = 0;
					CoinsScript.coins_inst.ShowCoinsPP(1);
					
				}
				

				// While a reward or video is pending, this full-screen box is drawn over the
				// panel.
				if (dlIndx == 1){
					GUI.Box(new Rect(0,0,aWSize,aHSize),string.Empty, PopupSkin.customStyles[0]);
				}

				
			}
			GUI.EndGroup();
			
		}

	}

	public void ShowFrCoins(int numTochn){
		
		// Starting one screen height above the screen lets the panel slide in over the next OnGUI
		// calls.
		anmPP = -Screen.height;
		ShowfrCoins = numTochn;
		SoundWlc.sndwlc_ins.MakepopupSound();
	}
	
	/// <summary>
	/// Writes the default only when the key is missing and then reads it back, so the first read
	/// also saves the default.
	/// </summary>
	int getSvdData(string svName, int svVal){
		
		int vl = 0;
		
		if (!PlayerPrefs.HasKey(svName)){
			
			PlayerPrefs.SetInt(svName, svVal);
			
		}
		
		vl = PlayerPrefs.GetInt(svName);
		
		return vl;
		
	}
	
	/// <summary>
	/// Returns the stored value so callers can save and assign in one statement.
	/// </summary>
	int setSVDa(string svName, int svVal){
		PlayerPrefs.SetInt(svName, svVal);
		return svVal;
	}

	void strtSvs(){
			
		// Whole hours counted from DateTime's tick origin; the result fits in an int.
		int nowHrs = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerHour);
		
		WtchVid = getSvdData ("WtchVid",3);
		WtchDur = getSvdData ("WtchDur",0);
			
		// Refills to 3 only when the count is 0 and the saved hour differs by more than 2. With a
		// stamp at hour 100, hour 102 keeps 0 and hour 103 refills.
		if (WtchVid == 0 && Mathf.Abs(nowHrs - WtchDur) > 2) {
				
			WtchVid = setSVDa ("WtchVid",3);

		}

		DwnApp = getSvdData ("DwnApp",0);
		TwtApp = getSvdData ("TwtApp",0);
		shrApp = getSvdData ("shrApp",0);
	
	}
	
	/// <summary>
	/// Reads the saved count, lowers it by one and saves it. Reaching 0 stamps the current hour so
	/// strtSvs can refill later; for example, 1 becomes 0 and WtchDur gets the current hour.
	/// </summary>
	public int chngVidFrq(){
		
		WtchVid = getSvdData ("WtchVid",3);
		WtchVid--;
		WtchVid = setSVDa ("WtchVid",WtchVid);
		
		if ( WtchVid == 0) {
				
			int nowHrs = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerHour);
			WtchDur = setSVDa ("WtchDur",nowHrs);
			
		}

		return WtchVid;		
		
	}
	
	public int chkppdisp(){
		
		return ShowfrCoins;
		
	}
	
	public void ShowAdcolVid() {
		
		// Reloads the saved flags first, so a refill that became due since the last load is
		// applied before the check.
		strtSvs();

		frType = 0;
		if (WtchVid > 0){
			
			dlIndx = 1;
			tmLft = Time.realtimeSinceStartup;

			playVidMulti();
			
			Analytics.analy_inst.SndAnalytics(0,1,"Free Coins",1);
			
		}
	}


	void playVidMulti(){

		VidMulti = getSvdData("VidMult",1);
	
		// The saved selector is flipped before playing, so consecutive calls alternate: 1 plays
		// the first player and stores 2, and 2 shows the second and stores 1. Any other value
		// plays nothing.
		if (VidMulti == 1) {
		
			VidMulti = setSVDa ("VidMult",2);
			AdColScript.AdCol_inst.PlayV4VCAd("YOUR_ADCOLONY_ZONE_ID",false,false,1);

		} else if (VidMulti == 2){

			VidMulti = setSVDa ("VidMult",1);
			UntAdScript.UntAd_inst.showUntAdFn();

		}

	}
	
	float convScale(float numcl, float scl){
		
		numcl = numcl * scl;
		return numcl;
		
	}


}
