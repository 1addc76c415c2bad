// Stand-in for the AdColony plug-in, an ad service, so plain: showing a V4VC video of a configured
// zone plays at once and reports success to the registered result handler.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony {
	public static Action<bool> OnV4VCResult;
	static HashSet<string> zones = new HashSet<string> ();

	public static void Configure (string appVersion, string appId, params string[] zoneIds) {
		zones.UnionWith (zoneIds);
		Engine.Print ("AdColony: configure " + appId);
	}
	public static void ShowV4VC (bool popupResult, string zoneId) {
		Engine.Print ("AdColony: show V4VC video " + zoneId);
		if (OnV4VCResult != null) OnV4VCResult (zones.Contains (zoneId));
	}
}
