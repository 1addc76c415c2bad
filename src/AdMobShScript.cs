using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class ADCVideoZone {

	public ADCVideoZone (string newZoneId, ADCVideoZoneType newVideoZoneType) {
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
	
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;
}

public class AdMobShScript : MonoBehaviour {

	public static AdMobShScript admobad_inst;

  	private InterstitialAd interstitial;
  	private string AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	
	private void Awake() {
		#if UNITY_ANDROID
        // enable logs
	   GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;  
	 
        // Activate the Play Games platform. This will make it the default
        // implementation of Social.Active
        GooglePlayGames.PlayGamesPlatform.Activate();
		#endif
		if (admobad_inst != null) {
			Debug.LogError("Multiple instances of AdMobShScript!");
		}
		admobad_inst = this;
	}
	
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
	
	public void loadAdMobAd () {
		interstitial = new InterstitialAd(AD_UNIT_ID);
		interstitial.AdLoaded += HandleAdLoaded;
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	public void showAdMobAd () {
		

	}
	
		 public void HandleAdLoaded(object sender, EventArgs args) {
        if (interstitial.IsLoaded()) {
            interstitial.Show(); 
        }
    }
}
