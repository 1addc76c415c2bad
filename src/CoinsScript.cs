/*
 * Keeps the player's coin balance in PlayerPrefs and draws a coin-store popup that slides down
 * over the scene. Buy buttons pass a pack size to IAP_PurchScript. In levels above 1 the popup
 * also offers two free-coin actions: a rewarded video with a saved allowance that refills after a
 * few hours, and a one-time share. The share button arms a pending reward, and Update pays it out
 * more than 3 real seconds later by saving the flag, crediting coins and reloading state. The
 * loaded level picks which sound helper plays and whether the top menu's coin display is
 * refreshed.
 */
using UnityEngine;
using System;

public class CoinsScript : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts reach this object through it; a second instance logs an error
	/// but still takes the slot.
	/// </summary>
	public static CoinsScript coins_inst;

	public GUISkin PopupSkin;
	public GUISkin CoinsSkin;

	/// <summary>
	/// 1 means the popup is drawn; it is set from ShowCoinsPP and cleared by the close button,
	/// addCoins and the pending-reward timeout in Update.
	/// </summary>
	private int ShowCoins;
	private int CoinsVar;
	private int coinsNum;
	/// <summary>
	/// Vertical offset of the popup group. It starts at -Screen.height and rises by 50 per OnGUI
	/// call. For a 960-high screen: -960 takes 19 steps to reach -10, then becomes 40, then snaps
	/// to 0.
	/// </summary>
	private int anmPP;

	/// <summary>
	/// WtchVid is the remaining video allowance. WtchDur is the hour stamp saved when the allowance
	/// reached 0.
	/// </summary>
	private int WtchVid;
	private int WtchDur;

	/// <summary>
	/// Saved share flag; the share button is drawn only while it is 0.
	/// </summary>
	private int shrApp;

	/// <summary>
	/// dlIndx 1 marks a pending reward timed from tmLft. dlStr and dlVal are the PlayerPrefs key
	/// and value that Update saves when a share reward completes.
	/// </summary>
	private int dlVal;
	private int dlIndx;

	private float tmLft = 5;
	
	private string dlStr = string.Empty;

	/// <summary>
	/// 1 marks the share path, so Update credits addedCoins. The video path sets 0, and Update then
	/// only clears the pending state.
	/// </summary>
	private int frType;
	private int addedCoins;

	/// <summary>
	/// Alternates between 1 and 2 through the saved "VidMult" key to choose which ad script plays
	/// the next video.
	/// </summary>
	private int VidMulti = 1;


	void Awake () {
		if (coins_inst != null) {
			Debug.LogError("Multiple instances of CoinsScript!");
		}
		coins_inst = this;
	}
	
	// Use this for initialization
	void Start () {
		// Operation 0 only loads the saved balance and pushes it to the top menu, without changing
		// it.
		chngCoinsNum(0,0);
		int Slvl = Application.loadedLevel; 
		if (Slvl > 1) 
			{
				strtSvs();
			}
	}
	
	// Update is called once per frame
	void Update () {
		// Uses realtimeSinceStartup, so the 3-second wait also runs while Time.timeScale is 0.
		// Only the share path writes shrApp=1 and credits addedCoins (15). It then calls strtSvs,
		// which reloads shrApp and hides the share button.
		if(dlIndx == 1 && Time.realtimeSinceStartup - tmLft > 3)
				{
					dlIndx = 0;
					ShowCoins=0;
					if (frType == 1) 
						{
							setSVDa(dlStr,dlVal);
							CoinsScript.coins_inst.chngCoinsNum(addedCoins,1);
							addedCoins = 0;
							frType = 0;
							strtSvs();
						}

				}
	}
	
	void OnGUI () 
	{
			// Positions come from a 320x480 reference layout. On a 640x960 screen both scales are
			// 2, so a 25-unit margin becomes 50 pixels.
			GUI.depth = 1;
			if (ShowCoins == 1)
					{
						
						int Slvl = Application.loadedLevel; 
						float cnnt = 410f;
						
						float scrW = Screen.width;
						float scrH = Screen.height;
						
						float scrWNrm = 320f;
						float scrHNrm = 480f;
						
						float scaleW = scrW / scrWNrm;
						float scaleH = scrH / scrHNrm;
						
						float crW = convScale(25,scaleW);
						float crH = convScale(25,scaleW);
						
						float crWdth = convScale(270,scaleW);
						
						// Level 1 has no free-coin rows, so the panel is 320 reference units tall
						// instead of 410.
						if (Slvl == 1) 
							{
								cnnt = 320f;
							}
										
						float crHgth = convScale(cnnt,scaleH);
							
						if (anmPP < 0) 
							{
								anmPP += 50;
							} 
						else 
							{
								anmPP = 0;
							}	
						

						// The dimming box is drawn outside the group, so it stays fixed while the
						// group, offset by anmPP, slides. Rects inside the group are relative to
						// the group's origin.
						GUI.Box (new Rect (0, 0, scrW, scrH), string.Empty,PopupSkin.customStyles[0]);
						GUI.BeginGroup (new Rect (0, anmPP, scrW, scrH));
					
						GUI.Box (new Rect (crW, crH, crWdth, crHgth), string.Empty,PopupSkin.customStyles[1]);
						
						float ptrHead = convScale(50,scaleH);
						
						GUI.Box (new Rect (crW, crH, crWdth, ptrHead), string.Empty,PopupSkin.customStyles[2]);
						
						int fntSz = (int)convScale(43,scaleH);
						PopupSkin.customStyles[3].fontSize = fntSz;

						GUI.Label(new Rect(crW + convScale(10,scaleW),crH + convScale(10,scaleW),convScale(40,scaleW),convScale(30,scaleH)),"Coins",PopupSkin.customStyles[3]);
						
						// The close button is a square as wide as the header is tall, placed at
						// the right end of the header.
						if(GUI.Button(new Rect(crWdth + crW- ptrHead,crH,ptrHead,ptrHead), string.Empty,PopupSkin.customStyles[4])) 
							{
								ShowCoins = 0;
							}
						
						// Each pack row has an icon, an amount label, a badge, a savings text and
						// a buy button. ptrHead serves as a running y cursor moved by fixed
						// reference offsets, so changing one offset shifts every row below it.
						float CsWdth = convScale(30,scaleW);
						float CsHgth = convScale(34,scaleW);
						
						crW = convScale(36,scaleW);
						ptrHead = convScale(85,scaleH);
						
						GUI.Label (new Rect (crW, ptrHead, CsWdth, CsHgth), string.Empty, CoinsSkin.customStyles[0]);
						
						fntSz = (int)convScale(22,scaleH);
						CoinsSkin.customStyles[1].fontSize = fntSz;
						
						float ccst = convScale(72,scaleW);
						float ccsw = convScale(50,scaleW);	
						float ccsh = convScale(20,scaleW);
						
						ptrHead = ptrHead - convScale(1,scaleH);

						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), "7150 Coins", CoinsSkin.customStyles[1]);
						
						ccsw = convScale(38,scaleW);
						ccsh = convScale(14,scaleW);

						ptrHead = ptrHead + convScale(22,scaleH);
						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), string.Empty, CoinsSkin.customStyles[14]);
						
						fntSz = (int)convScale(13,scaleH);
						CoinsSkin.customStyles[2].fontSize = fntSz;
						
						float rbtT = ccst + convScale(44,scaleW);
						float cctt = ptrHead + convScale(2,scaleW);
						
						GUI.Label(new Rect(rbtT,cctt,ccsw,ccsh),"Save 30%",CoinsSkin.customStyles[2]);
					
						float CBtW = convScale(77,scaleW);
						float CBtH = convScale(29,scaleW);
						float CBtX = convScale(208,scaleW);

						ptrHead = ptrHead - convScale(19,scaleH);
						
						// Each pack button records its amount in CoinsVar and passes it to
						// DoPurchase; the balance is not changed here.
						if(GUI.Button(new Rect(CBtX,ptrHead,CBtW,CBtH), string.Empty,CoinsSkin.customStyles[3])) 
							{
								CoinsVar = 7150;
								IAP_PurchScript.purch_inst.DoPurchase(CoinsVar);
							}

						ptrHead = ptrHead + convScale(40,scaleH);
						
						GUI.Label (new Rect (crH, ptrHead, crWdth, 	1), string.Empty,PopupSkin.customStyles[15]);

						ptrHead = ptrHead + convScale(11,scaleH);
						
						GUI.Label (new Rect (crW, ptrHead, CsWdth, CsHgth), string.Empty, CoinsSkin.customStyles[0]);

						ptrHead = ptrHead - convScale(1,scaleH);

						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), "2350 Coins", CoinsSkin.customStyles[1]);

						ptrHead = ptrHead + convScale(22,scaleH);
						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), string.Empty, CoinsSkin.customStyles[14]);
						
						cctt = ptrHead + convScale(2,scaleW);
						
						GUI.Label(new Rect(rbtT,cctt,ccsw,ccsh),"Save 15%",CoinsSkin.customStyles[2]);

						ptrHead = ptrHead - convScale(19,scaleH);
						
						if(GUI.Button(new Rect(CBtX,ptrHead,CBtW,CBtH), string.Empty,CoinsSkin.customStyles[4])) 
							{
								CoinsVar = 2350;
								IAP_PurchScript.purch_inst.DoPurchase(CoinsVar);
							}

						ptrHead = ptrHead + convScale(40,scaleH);
						
						GUI.Label (new Rect (crH, ptrHead, crWdth, 	1), string.Empty,PopupSkin.customStyles[15]);

						ptrHead = ptrHead + convScale(11,scaleH);
						
						GUI.Label (new Rect (crW, ptrHead, CsWdth, CsHgth), string.Empty, CoinsSkin.customStyles[0]);

						ptrHead = ptrHead - convScale(1,scaleH);

						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), "1085 Coins", CoinsSkin.customStyles[1]);

						ptrHead = ptrHead + convScale(22,scaleH);
						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), string.Empty, CoinsSkin.customStyles[14]);
						
						cctt = ptrHead + convScale(2,scaleW);
						
						GUI.Label(new Rect(rbtT,cctt,ccsw,ccsh),"Save 8%",CoinsSkin.customStyles[2]);

						ptrHead = ptrHead - convScale(19,scaleH);
						
						if(GUI.Button(new Rect(CBtX,ptrHead,CBtW,CBtH), string.Empty,CoinsSkin.customStyles[5])) 
							{
								CoinsVar = 1085;
								IAP_PurchScript.purch_inst.DoPurchase(CoinsVar);
							}
						
						ptrHead = ptrHead + convScale(40,scaleH);
						
						GUI.Label (new Rect (crH, ptrHead, crWdth, 	1), string.Empty,PopupSkin.customStyles[15]);

						ptrHead = ptrHead + convScale(11,scaleH);
						
						GUI.Label (new Rect (crW, ptrHead, CsWdth, CsHgth), string.Empty, CoinsSkin.customStyles[0]);

						ptrHead = ptrHead - convScale(1,scaleH);

						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), "420 Coins", CoinsSkin.customStyles[1]);

						ptrHead = ptrHead + convScale(22,scaleH);
						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), string.Empty, CoinsSkin.customStyles[14]);
						
						cctt = ptrHead + convScale(2,scaleW);
						
						GUI.Label(new Rect(rbtT,cctt,ccsw,ccsh),"Save 5%",CoinsSkin.customStyles[2]);

						ptrHead = ptrHead - convScale(19,scaleH);
						
						if(GUI.Button(new Rect(CBtX,ptrHead,CBtW,CBtH), string.Empty,CoinsSkin.customStyles[6])) 
							{
								CoinsVar = 420;
								IAP_PurchScript.purch_inst.DoPurchase(CoinsVar);
							}
						
						ptrHead = ptrHead + convScale(40,scaleH);
						
						GUI.Label (new Rect (crH, ptrHead, crWdth, 	1), string.Empty,PopupSkin.customStyles[15]);

						ptrHead = ptrHead + convScale(11,scaleH);
						
						GUI.Label (new Rect (crW, ptrHead, CsWdth, CsHgth), string.Empty, CoinsSkin.customStyles[0]);

						// The last pack row has no badge or savings text, so its cursor steps (+7,
						// then +22-29) differ from the rows above.
						ptrHead = ptrHead + convScale(7,scaleH);

						GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), "200 Coins", CoinsSkin.customStyles[1]);

						ptrHead = ptrHead + convScale(22,scaleH);
						
						ptrHead = ptrHead - convScale(29,scaleH);
						
						if(GUI.Button(new Rect(CBtX,ptrHead,CBtW,CBtH), string.Empty,CoinsSkin.customStyles[7])) 
							{
								CoinsVar = 200;
								IAP_PurchScript.purch_inst.DoPurchase(CoinsVar);
							}
						
						// The free-coin rows appear only in gameplay levels (index above 1).
						if (Slvl > 1) 
							{
								ptrHead = ptrHead + convScale(39,scaleH);
								GUI.Label (new Rect (crH, ptrHead, crWdth, 	1), string.Empty,PopupSkin.customStyles[15]);
								
								ptrHead = ptrHead + convScale(14,scaleH);
								
								CsWdth = convScale(19,scaleW);
								CsHgth = convScale(17,scaleH);
								crW = crW + convScale(5,scaleW);
								
								GUI.Label (new Rect (crW, ptrHead, CsWdth, CsHgth), string.Empty, CoinsSkin.customStyles[8]);

								ptrHead = ptrHead + convScale(3,scaleH);
								
								fntSz = (int)convScale(18,scaleH);
								CoinsSkin.customStyles[9].fontSize = fntSz;
								
								GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), "Earn 5 Coins", CoinsSkin.customStyles[9]);

								ptrHead = ptrHead + convScale(22,scaleH);
								
								ptrHead = ptrHead - convScale(29,scaleH);
								// The video button is drawn only while allowance remains; clicking
								// it goes through ShowAdCVidi.
								if (WtchVid > 0) 
									{
										if(GUI.Button(new Rect(CBtX,ptrHead,CBtW,CBtH),string.Empty,CoinsSkin.customStyles[10])) 
											{
												ShowAdCVidi();
											}
									}
								
								ptrHead = ptrHead + convScale(38,scaleH);
								
								GUI.Label (new Rect (crH, ptrHead, crWdth, 	1), string.Empty,PopupSkin.customStyles[15]);

								ptrHead = ptrHead + convScale(12,scaleH);

								CsWdth = convScale(20,scaleW);
								CsHgth = convScale(20,scaleH);
								
								GUI.Label (new Rect (crW, ptrHead, CsWdth, CsHgth), string.Empty, PopupSkin.customStyles[12]);

								ptrHead = ptrHead + convScale(5,scaleH);
								
								GUI.Label (new Rect (ccst, ptrHead, ccsw, ccsh), "Earn 15 coins", CoinsSkin.customStyles[9]);

								ptrHead = ptrHead + convScale(22,scaleH);
								
								ptrHead = ptrHead - convScale(29,scaleH);
								
								if (shrApp == 0) 
									{
										if(GUI.Button(new Rect(CBtX,ptrHead,CBtW,CBtH),string.Empty,CoinsSkin.customStyles[12])) 
											{
												// Arms the pending share reward: 15 coins and
												// shrApp=1, which Update saves after more than 3
												// seconds. The share request goes to fbFuns right
												// away.
												dlStr = "shrApp";
												dlVal = 1;
												dlIndx = 1;
												tmLft = Time.realtimeSinceStartup;
												frType = 1;
												addedCoins = 15;
												fbFuns.fbFuns_inst.fbchkOP (2, "home");
												
											}
									}

								ptrHead = ptrHead + convScale(39,scaleH);
								
							}

						// Drawn after the rows, so while a reward is pending it covers them inside
						// the sliding group.
						if (dlIndx == 1)
						{
							GUI.Box (new Rect (0, 0, scrW, scrH), string.Empty,PopupSkin.customStyles[0]);	
						}

						
						GUI.EndGroup ();	
					}
	}
	
	/// <summary>
	/// Credits through chngCoinsNum with operation 1, plays the coin sound of the current level's
	/// helper, then closes the popup and drops any pending reward.
	/// </summary>
	public void addCoins(int coNum) 
	{
		chngCoinsNum (coNum,1);

		int Slvl = Application.loadedLevel; 
		if (Slvl > 1)
		{
				SoundsHelper.snd_ins.MakeCoinsSound();
		} 
		else if (Slvl == 1) 
		{
				SoundWlc.sndwlc_ins.MakeCoinsSound();	
		}


		ShowCoins = 0;
		dlIndx=0;
	}

	/// <summary>
	/// Clears any pending reward and starts the slide one screen height above. It passes 1 to
	/// IAP_PurchScript.ChngPrIndx and plays the popup sound.
	/// </summary>
	public void ShowCoinsPP(int numTochn)
	{
		dlIndx = 0;
		anmPP = -Screen.height;
		ShowCoins = numTochn;
		IAP_PurchScript.purch_inst.ChngPrIndx(1);
		coinsSndsMke();
	}
	private void coinsSndsMke()
	{
		int Slvl = Application.loadedLevel; 
		if (Slvl > 1)
			{
				SoundsHelper.snd_ins.MakepopupSound();
			} 
		else if (Slvl == 1) 
			{
				SoundWlc.sndwlc_ins.MakepopupSound();	
			}
	}

		/// <summary>
		/// Writes the default only when the key is absent. Later calls return the stored value even
		/// if a different default is passed.
		/// </summary>
		private int getSvdData(string svName,int svVal)
		{
			int rtVal = 0;
			if (!PlayerPrefs.HasKey(svName)) 
				{
					PlayerPrefs.SetInt(svName,svVal);
				}
				
			rtVal = PlayerPrefs.GetInt(svName);
			
			return rtVal;

		}
		
		/// <summary>
		/// Returns the value it saved, so callers can store and assign in one statement.
		/// </summary>
		private int setSVDa(string svName,int svVal)
		{
			PlayerPrefs.SetInt(svName,svVal);
			return svVal;
		}
		private void strtSvs ()
		{
			
			// Stamp is the count of whole hours of the local clock, so the difference below is in
			// hours, across day boundaries too.
			int nowHrs = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerHour);
			WtchVid = getSvdData("WtchVid",3);
			WtchDur = getSvdData("WtchDur",0);
			
			// The allowance of 3 refills only after it hit 0 and the stamp has moved by more than
			// 2 hours.
			if(WtchVid == 0 && Mathf.Abs(nowHrs - WtchDur) > 2)
			{
				WtchVid = setSVDa("WtchVid",3);
			}
			
			shrApp = getSvdData("shrApp",0);
		}

		/// <summary>
		/// Rereads the balance first, seeding 175 on first use. opr 1 adds and -1 subtracts; any
		/// other value leaves the balance unchanged and writes nothing. Example: 175 with (15,1)
		/// saves 190.
		/// </summary>
		public void chngCoinsNum(int nwCoins,int opr)
		{
			coinsNum = getSvdData("CoinsNum",175);			
			if (opr == 1 || opr == -1) 
			{

				
					if (opr == 1)
							{
									coinsNum = coinsNum + nwCoins;
							}
					else if (opr == -1)
							{
									coinsNum = coinsNum - nwCoins;
							}
					coinsNum = setSVDa("CoinsNum",coinsNum);
				
			}
			int Ilvl = Application.loadedLevel;
			// The top menu's coin display is updated only in levels above 1.
			if (Ilvl > 1) 
							{
									TopStyleScript.topmenu_inst.setCoinsNum(coinsNum);
							}		
		}

		/// <summary>
		/// Returns the value cached by the last chngCoinsNum call, without rereading PlayerPrefs.
		/// </summary>
		public int getCoinsNum()
		{
			return coinsNum;
		}

		public int chkppdisp()
		{
			return ShowCoins;
		}


		

		/// <summary>
		/// Decrements and saves the allowance; when it reaches 0 it stamps the current hour.
		/// Example: 3→2→1→0 saves the stamp, and strtSvs refills to 3 once the hour count differs
		/// by 3 or more.
		/// </summary>
		public int chngFrqVids()
		{
			WtchVid = getSvdData("WtchVid",3);
			
			WtchVid--;
			
			WtchVid = setSVDa("WtchVid",WtchVid);
			
			if (WtchVid == 0) 
				{

					int nowHrs = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerHour);

					WtchDur = setSVDa("WtchDur",nowHrs);
				}
			return WtchVid;
		}

		/// <summary>
		/// Calls strtSvs first so a due refill applies before the check. frType 0 keeps Update from
		/// crediting coins; this method does not decrement the allowance.
		/// </summary>
		public void ShowAdCVidi()
		{
			strtSvs();
			frType = 0;
			if (WtchVid > 0) 
			{
					dlIndx = 1;
					tmLft = Time.realtimeSinceStartup;
					playVidMulti();
					Analytics.analy_inst.SndAnalytics(0,1,"Free Coins",1);
			}                

		}

		/// <summary>
		/// Stored 1 plays through AdColScript and saves 2. Stored 2 plays through UntAdScript and
		/// saves 1. Any other stored value plays nothing.
		/// </summary>
		private void playVidMulti()
		{
			VidMulti = getSvdData("VidMult",1);
			if (VidMulti == 1) 
				{
					VidMulti = setSVDa("VidMult",2);
					AdColScript.AdCol_inst.PlayV4VCAd("YOUR_ADCOLONY_ZONE_ID",false,false,1);
				}
			else if (VidMulti == 2) 
				{
					VidMulti = setSVDa("VidMult",1);
					UntAdScript.UntAd_inst.showUntAdFn();
				}
		}
 
		/// <summary>
		/// Multiplies a reference-layout value by a screen scale factor.
		/// </summary>
		private float convScale(float numcl,float scl)
		{
				numcl = numcl*scl;
				return numcl;
		}

}
