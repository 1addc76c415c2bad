using UnityEngine;

/*
 * MARK:Analytics
 * This class is used throughout the game
 * to log analytics about user actions 
 * like opening level scene LvlNum = 0 or submitting a 
 * level LvlNum = lvl to Google Analytics.
 * 
 */
public class Analytics : MonoBehaviour {
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	public static Analytics analy_inst;
	
	/// <summary>
	/// AmzPrefx is appended to every screen name and event label.
	/// </summary>
	private string SubInfo = string.Empty;
	private string AmzPrefx = string.Empty;
	private int lvlVal = 0;
	private int lvlString = 0;
	
	void Awake () {
		if (analy_inst != null) {
			Debug.LogError("Multiple instances of CoinsScript!");
		}
		analy_inst = this;
	}
	
	// Use this for initialization
	void Start () {
		googleAnalytics.StartSession();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/*
	 * SndAnalytics used to send analytics to Google Analytics
	 * User LvlNum == 0   => home screen
	 * User LvlNum > 0 => Levels
	*/
	public void SndAnalytics(int LvlNum, int AnaType, string ActionName, int ExtraVal) {
		// AnaType 0 logs a screen view and 1 logs an event; any other value sends nothing.
		if (AnaType == 0) {
			if (LvlNum == 0) { //Home Screen Analytics
				googleAnalytics.LogScreen("Home Screen" + AmzPrefx);
			}
			else { //Level Analytics
				// LvlNum 12 logs "Level 12".
				googleAnalytics.LogScreen("Level "+LvlNum+AmzPrefx);
			}
		}
		else if (AnaType == 1) {
			if (ActionName == "Hints") {
				if (ExtraVal == 1) {
					SubInfo = "Remove Letters"+AmzPrefx;
				}
				else if (ExtraVal == 2) {
					SubInfo = "Reveal Letter"+AmzPrefx;
				}
				else if (ExtraVal == 3) {
					SubInfo = "Skip Level"+AmzPrefx;
				}
			}
			else if (ActionName == "Coins") {
				// The coin amount itself is the label, so 50 is sent as "50".
				SubInfo = ""+ExtraVal+AmzPrefx;
			}
			else if (ActionName == "Free Coins") {
				// Free coin offers always report "Level 0", whatever level was passed.
				LvlNum = 0;
				if (ExtraVal == 1) {
					SubInfo = "Watch Video"+AmzPrefx;
				}
				else if (ExtraVal == 2) {
					SubInfo = "Download App"+AmzPrefx;
				}
				else if (ExtraVal == 3) {
					SubInfo = "Facebook Share"+AmzPrefx;
				}
				else if (ExtraVal == 4) {
					SubInfo = "Twitter Tweet"+AmzPrefx;
				}
			}
			else if (ActionName == "Facebook") {
				if (ExtraVal == 1) {
					SubInfo = "Share Image"+AmzPrefx;
				}
				else if (ExtraVal == 2) {
					SubInfo = "Share App"+AmzPrefx;
				}
				else if (ExtraVal == 3) {
					SubInfo = "Invite Friends"+AmzPrefx;
				}
				else if (ExtraVal == 4) {
					SubInfo = "Share Correct Img"+AmzPrefx;
				}
			}
			
			// Every event has value 1 and "Level N" as its label.
			googleAnalytics.LogEvent(ActionName, SubInfo, "Level "+LvlNum, 1);
		}
		
	}
	
	private int getSvdData(string svName, int svVal) {
		int retVal = 0;
		if (!PlayerPrefs.HasKey(svName)) {
			PlayerPrefs.SetInt(svName, svVal);
		}
		retVal = PlayerPrefs.GetInt(svName);
		return retVal;
	}
}
