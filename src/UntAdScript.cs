/*
 * Initializes Unity Ads in Awake when the platform supports it and shows a video on request.
 * giveCoins is set before showing and cleared on the first "Finished" result, so each show pays
 * once: 5 coins, then a scene-dependent check that may open an extra popup.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UntAdScript : MonoBehaviour {

	int giveCoins;
	public static UntAdScript UntAd_inst;

	void Awake () {
		if (UntAd_inst != null) {
			 Debug.LogError ("Multiple instances of UntAdScript!");
		}
		
		UntAd_inst = this;

		if (Advertisement.isSupported) { // Call Initialize once per app lifetime
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			} else {
				Debug.Log("Platform not supported");
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void showUntAdFn (){
		// When no ad is ready nothing is shown and no callback runs.
		if (Advertisement.isReady()) { // Check if content is ready to be displayed
			giveCoins = 1;
			ShowOptions options = new ShowOptions();
			options.resultCallback = delegate(ShowResult result) {
				UntAdVidFnsh (result.ToString());
			};
			Advertisement.Show(null, options);
		}
	}

	void UntAdVidFnsh (string VidRes){
		Debug.Log (VidRes+" "+giveCoins);
		// Results other than "Finished" grant nothing.
		if (VidRes == "Finished" && giveCoins == 1) {
			giveCoins = 0;
			CoinsScript.coins_inst.chngCoinsNum (5, 1);
			int curLevel = Application.loadedLevel;
			// Scenes above 1 use the level popup, scene 1 the free-coins popup.
			if (curLevel > 1) { // for lvlextrapp
				int pPshwn = CoinsScript.coins_inst.chngFrqVids ();
				if (pPshwn > 0) {
					LevelsExtrapp.lvlextra_inst.ShowLvlExtPP (1, 2, pPshwn);
				}
			} else if (curLevel == 1) { // for freecoins scene
				int pPshwn = FreeCoinsScript.frCoins_inst.chngVidFrq ();
				if (pPshwn > 0) {
					ExtraPpScript.extrapps_inst.ShowExtPP (1, 2, pPshwn);
				}
			}
		}
	}
}
