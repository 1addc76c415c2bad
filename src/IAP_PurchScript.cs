/*
 * Runs in-app coin purchases through the Soomla store and shows a confirmation popup when a
 * purchase event arrives. DoPurchase maps a coin amount to a pack and passes that amount as the
 * payload string. onMarketPurchase parses the payload back, credits the coins and shows a popup
 * chosen by the loaded scene. Events are handled only after ChngPrIndx(1), and the flag is cleared
 * on the first event handled. The popup slides in through anmPP and closes from any of its three
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

public class IAP_PurchScript : MonoBehaviour {
	
	int ShowPurchPP;
	/// <summary>
	/// Coin amount of the last requested purchase; it drives the pack choice, the popup label and
	/// the extra saved flag.
	/// </summary>
	int PurVal;

	float anmPP;

	public GUISkin PopupSkin;
	public GUISkin ExtraSkin;

	/// <summary>
	/// Gate for purchase events: 1 lets one event through, after which it is reset to 0.
	/// </summary>
	int PrchIndx;
	
	public static IAP_PurchScript purch_inst;
	
	#region BASIC
	
	void Awake() {
		
		if (purch_inst != null){
			Debug.LogError("Multiple instances of IAP_PurchScript!");
		}
		purch_inst = this;
		
	}
	
	void Start()
	{
		SoomlaStore.Initialize(new GoldCoinsAssets());
		// The event is static, so this handler is removed in OnDestroy to stop it being called on
		// a destroyed object.
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		
	}
	
	// Update is called once per frame
	void Update () {
				
	}

	void OnDestroy () {
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
	}
		
	#endregion
	
	void OnGUI() {
		
		GUI.depth = 1;

		if (ShowPurchPP == 1) {
			
			int heigBox = 290;
			
			float aWSize = Screen.width;
			float aHSize = Screen.height;
			
			float aWRsl = aWSize / 320.0f;
			float aHRsl = aHSize / 480.0f;
			
			float cXPos = convScale(25.0f,aWRsl);
			float cYPos = convScale(25.0f,aWRsl);
			float cWSize = convScale(270.0f,aWRsl);
			float cHSize = convScale(heigBox,aHRsl);
						
			// Slides the panel 50 pixels per OnGUI call until it rests at 50; from -480 it passes
			// -30, 20 and 70, then settles at 50.
			if (anmPP < 50) { anmPP = anmPP + 50;
			} else { anmPP = 50; }
			
			
			GUI.Box(new Rect(0,0,aWSize,aHSize),string.Empty, PopupSkin.customStyles[0]);
			GUI.BeginGroup(new Rect(0,anmPP,aWSize,aHSize));
			{
				GUI.Box(new Rect(cXPos,cYPos,cWSize,cHSize),string.Empty,PopupSkin.customStyles[1]);
				
				float cHghBar = convScale(50.0f,aHRsl);
				GUI.Box(new Rect(cXPos,cXPos,cWSize,cHghBar),string.Empty,PopupSkin.customStyles[2]);
				
				int FtSize = (int)convScale(43.0f,aHRsl);
				
				PopupSkin.customStyles[3].fontSize = FtSize;
				
				GUI.Label(new Rect(cXPos+convScale(10.0f,aWRsl),cXPos+convScale(10.0f,aWRsl), convScale(40.0f,aWRsl), convScale(30.0f,aHRsl)),"Coins",PopupSkin.customStyles[3]);
				
				if (GUI.Button(new Rect(cWSize+cXPos-cHghBar,cYPos,cHghBar,cHghBar),string.Empty,PopupSkin.customStyles[4])) {
					ShowPurchPP = 0;
				}
				
				float btnWSize = convScale(36.0f,aWRsl);
				float btnLSize = convScale(40.0f,aWRsl);
				
								
				cXPos = convScale(185.0f,aWRsl);
								
				cHghBar = convScale(130.0f,aHRsl);
				
				GUI.Label(new Rect(cXPos,cHghBar,btnWSize,btnLSize),string.Empty,ExtraSkin.customStyles[0]);
				
				// Four-digit amounts get a larger left shift (83 rather than 70 reference units)
				// to make room for the extra digit.
				if (PurVal < 1000){
				
					cXPos = cXPos - convScale(70.0f,aWRsl);

				} else {
				
					cXPos = cXPos - convScale(83.0f,aWRsl);

				}

				cHghBar = cHghBar + convScale(8.0f,aHRsl);
				
				FtSize = (int)convScale(30.0f,aWRsl);
				
				// The same shared style is set to 30 and bold for the amount, then to 24 before
				// the caption, so this order decides each label's size.
				ExtraSkin.customStyles[1].fontSize = FtSize;
				ExtraSkin.customStyles[1].fontStyle = FontStyle.Bold;
				GUI.Label(new Rect(cXPos,cHghBar,btnWSize,btnLSize),"+"+PurVal.ToString(),ExtraSkin.customStyles[1]);
				
				FtSize = (int)convScale(24.0f,aWRsl);
				
				ExtraSkin.customStyles[1].fontSize = FtSize;
				
				
				cHghBar = cHghBar + convScale(50.0f,aHRsl);
				
				cXPos = convScale(50.0f,aWRsl);
				
				GUI.Label(new Rect(cXPos,cHghBar,btnWSize,btnLSize),"Added to Your Account",ExtraSkin.customStyles[1]);
				
				//----- Return Button -----
				
				btnWSize = convScale(133.0f,aWRsl);
				btnLSize = convScale(40.0f,aWRsl);
				
				cHghBar = convScale(260.0f,aHRsl);
				
				if (GUI.Button(new Rect((aWSize - btnWSize) / 2.0f,cHghBar,btnWSize,btnLSize),string.Empty,ExtraSkin.customStyles[2])) {
					
					ShowPurchPP = 0;
					
				}
				
				btnWSize = convScale(52.0f,aWRsl);
				btnLSize = convScale(15.0f,aWRsl);
				cHghBar = cHghBar + convScale(10.0f,aHRsl);
				
				
				// The smaller button under the return button also only closes the popup.
				if (GUI.Button(new Rect((aWSize - btnWSize) / 2.0f,cHghBar,btnWSize,btnLSize),string.Empty,ExtraSkin.customStyles[3])) {
					ShowPurchPP = 0;
				}
				
																								
			}
			GUI.EndGroup();
			
		}

	}

	/// <summary>
	/// Only 200, 420, 1085, 2350 and 7150 start a purchase; any other amount is still stored in
	/// PurVal but buys nothing.
	/// </summary>
	public void DoPurchase(int PurchType){
			
		PurVal = PurchType;
		
		if (PurVal ==200) {

			StoreInventory.BuyItem(GoldCoinsAssets.TwoHund_PACK.ItemId,"200");

		} else if (PurVal ==420) {
			
			StoreInventory.BuyItem(GoldCoinsAssets.FourHun_PACK.ItemId,"420");
			
		} else if (PurVal == 1085) {
			
			StoreInventory.BuyItem(GoldCoinsAssets.OneThou_PACK.ItemId,"1085");
			
		} else if (PurVal == 2350) {

			StoreInventory.BuyItem(GoldCoinsAssets.TwoThou_PACK.ItemId,"2350");
			
		} else if (PurVal == 7150) {
			
			StoreInventory.BuyItem(GoldCoinsAssets.SevenThou_PACK.ItemId,"7150");
			
		}
	}
	
	
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string,string> extra) {
		
		// Ignores every event until ChngPrIndx(1) has been called, and also ignores events whose
		// payload is empty.
		if (PrchIndx == 1 && payload != string.Empty){
			
			PrchIndx = 0;
			// The payload is the amount string given to BuyItem, so "1085" becomes 1085 coins.
			int vl = int.Parse(payload);
			
			Debug.Log(PrchIndx.ToString() + " " + payload + " " + vl.ToString());
			
			int lvlnum = Application.loadedLevel;
			// Scenes above 1 show the level popup with the amount, and scene 1 shows this script's
			// popup; scene 0 shows neither, although the coins are still added.
			if (lvlnum > 1){
				LevelsExtrapp.lvlextra_inst.ShowLvlExtPP(1,1,vl);
			} else if (lvlnum == 1){
				ShowDoPurch(1);
			}
			
			CoinsScript.coins_inst.addCoins(vl);
			
			// Uses PurVal from the last DoPurchase rather than the parsed payload; any pack above
			// 200 saves "adMobShw" as 1.
			if (PurVal > 200){
				setSVDa("adMobShw",1);
			}
			
			Analytics.analy_inst.SndAnalytics(0,1,"Coins",vl);
			
		}
		
	}
	
	float convScale(float numcl, float scl){
		
		numcl = numcl * scl;
		return numcl;
		
	}
	
	public void ShowDoPurch(int numTochn){
		
		// Starting one screen height above the screen lets OnGUI slide the panel in; only a value
		// of 1 makes it visible.
		anmPP = -Screen.height;
		ShowPurchPP = numTochn;

	}
	
	public void ChngPrIndx(int tPrchIndx){
		
		PrchIndx = tPrchIndx;
		
	}
	
	int setSVDa(string svName, int svVal){
		PlayerPrefs.SetInt(svName, svVal);
		return svVal;
	}

}
