/*
 * Flashes the space background between its base sprite and a chosen one, and manages a bottom
 * smart banner ad for the scene. SetAlterBG starts a flash run that Update steps through in real
 * time; ending a run on image 2 starts a one-second wait, then shows the correct popup and
 * destroys the banner. AltrBg_inst holds the scene's single instance.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AlterBG : MonoBehaviour {

	private float FlshDur = 0;
	
	private float FlshTimer = 0;
	
	private int FlshIndc = 0;
	
	private int FlshNums = 0;
	
	private int ImgNum = 0;
	
	private GameObject spcBg;
	
	public Sprite[] bgSprite;
	
	public static AlterBG AltrBg_inst;
	
	/// <summary>
	/// CrctIndct marks the one-second wait after a run on image 2, and CrctTmLft holds its start
	/// time.
	/// </summary>
	private int CrctIndct = 0;
	private float CrctTmLft = 1;
	
	private int chktutSh = 0;
	private int adchkCrct = 0;
	
	private int tutLvl = 0;
	
	private BannerView bannerView;

	private string SmllAdUnit = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	
	void Awake () {
		if (AltrBg_inst != null) {
			Debug.LogError("Multiple instances of AlterBG!");
		}
		AltrBg_inst = this;
	}
	
	// Use this for initialization
	void Start () {
		spcBg = GameObject.Find("1 - Middleground/SpaceBG");
		adchkCrct = 0;
		tutLvl = Application.loadedLevel;
		// The tutorial flag is read only on scene 2 and defaults to 1 there, so a first visit gets
		// no banner.
		if (tutLvl == 2) {
			chktutSh = getSvdData("TutStat",1);
		}
		int adFlg = getSvdData("adMobShw",0);
		if ((adFlg == 0)&&(chktutSh == 0)) {
			// Create a smart banner at the bottom of the screen.
		    bannerView = new BannerView(SmllAdUnit, AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.AdLoaded += HandleAdLoaded;
	
	        // Create an empty ad request.
	        AdRequest request = new AdRequest.Builder().Build();
	
	        // Load the banner with the request.
	        bannerView.LoadAd(request);
	        // Hidden until loaded; HandleAdLoaded decides whether to reveal it.
	        bannerView.Hide();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (FlshIndc > 0) {
			if ((Time.realtimeSinceStartup - FlshTimer) >= FlshDur)  {
				// Odd steps show bgSprite[ImgNum] and even steps the base sprite, e.g.
				// SetAlterBG(0.2f,1,4,2) shows 2,0,2,0, one step every 0.2 s, then stops.
				int cntIndc = FlshIndc%2;
				if (cntIndc == 0) {
					spcBg.GetComponent<SpriteRenderer>().sprite = bgSprite[0];
				}
				else {
					spcBg.GetComponent<SpriteRenderer>().sprite = bgSprite[ImgNum];
				}
				if (FlshIndc == FlshNums) {
					FlshIndc = 0;
					if (ImgNum == 2) {
						CrctIndct = 1;
						CrctTmLft = Time.realtimeSinceStartup;
					}
				}
				else {
					FlshTimer = Time.realtimeSinceStartup;
					FlshIndc += 1;
				}
			}
		}
		if (CrctIndct > 0) {
			if ((Time.realtimeSinceStartup - CrctTmLft) >= 1) {
				CrctIndct = 0;
				adchkCrct = 1;
				CorrectPop.Crct_inst.ShowCrctSC(1);
				AltrBg_inst.DstryAdBnr();
			}
		}
	}
	
	public void SetAlterBG(float t_FlshDur, int t_FlshIndc, int t_FlshNums, int t_ImgNum) {
		FlshDur = t_FlshDur;
		FlshNums = t_FlshNums;
		ImgNum = t_ImgNum;
		FlshIndc = t_FlshIndc;
	}
	
	void OnDestroy () {
		DstryAdBnr ();
	}
	
	public void DstryAdBnr() {
		if (bannerView != null) {
			bannerView.Destroy();
		}
	}
	
	/// <summary>
	/// Writes the default when the key is missing, then reads it back, so later reads return the
	/// same value.
	/// </summary>
	private int getSvdData(string svName, int svVal) {
		int retVal = 0;
		if (!PlayerPrefs.HasKey(svName)) {
			PlayerPrefs.SetInt(svName, svVal);
		}
		retVal = PlayerPrefs.GetInt(svName);
		return retVal;
	}
	
	 public void HandleAdLoaded(object sender, EventArgs args) {
	 		int curLevel = Application.loadedLevel;
	 		// Shows only past scene 1, before any correct result, and while the scene from Start
	 		// is still loaded.
	 		if ((curLevel > 1)&&(adchkCrct == 0)&&(tutLvl == curLevel)) {
      		bannerView.Show(); 
        }
    }
}
