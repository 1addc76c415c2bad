/*
 * Plays rewarded AdColony videos and rewards a completed one once. PlayV4VCAd arms the reward and
 * starts the video; the result handler, registered in Awake, pays through CoinsScript when the
 * video succeeded and the reward was armed. It then asks the scene's counter whether to show a
 * follow-up pop-up. These steps reach the CoinsScript, LevelsExtrapp, FreeCoinsScript and
 * ExtraPpScript singletons.
 */
using UnityEngine;

public enum ADCVideoZoneType { V4VC }

public class AdColScript : MonoBehaviour {

	int giveCoins;
	public static AdColScript AdCol_inst;
	private ADCVideoZone vidZone = new ADCVideoZone ("YOUR_ADCOLONY_ZONE_ID", ADCVideoZoneType.V4VC);

	void Awake () {
		if (AdCol_inst != null) {
			 Debug.LogError ("Multiple instances of AdColScript!");
		}
		
		AdCol_inst = this;

		AdColony.Configure ("1.0", "YOUR_ADCOLONY_APP_ID", vidZone.zoneId);
		AdColony.OnV4VCResult = AdColVidFnsh;
	}

	/// <summary>
	/// Arms the reward with giveCoins; the result handler checks it.
	/// </summary>
	public void PlayV4VCAd (string zoneId, bool prePopup, bool postPopup, int tGiveCoins) {
		// Only the value 1 arms the reward; any other value plays the video without paying.
		giveCoins = tGiveCoins;
		AdColony.ShowV4VC (postPopup, zoneId);
	}

	void AdColVidFnsh (bool success) {
		Debug.Log ("AdColony " + success + " " + giveCoins);
		if (success && giveCoins == 1) {
			// Disarmed before paying, so a second success report without a new PlayV4VCAd pays
			// nothing.
			giveCoins = 0;
			CoinsScript.coins_inst.chngCoinsNum (5, 1);
			int curLevel = Application.loadedLevel;
			// The scene index chooses the follow-up. Above 1 uses the level pop-up, exactly 1 uses
			// the extras pop-up, and scene 0 pays with no pop-up.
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
