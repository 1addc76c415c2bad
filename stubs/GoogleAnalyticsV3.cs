// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3), an analytics service, so plain:
// each hit is printed and kept in hits.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public List<string> hits = new List<string> ();

	void Hit (string hit) { hits.Add (hit); Engine.Print ("analytics: " + hit); }
	public void StartSession () { Hit ("session start"); }
	public void LogScreen (string title) { Hit ("screen " + title); }
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) {
		Hit ("event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
