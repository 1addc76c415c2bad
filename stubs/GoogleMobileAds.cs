// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service, so plain: LoadAd
// raises AdLoaded on a later frame; Show, Hide and Destroy are kept as state and printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdSize { public static readonly AdSize SmartBanner = new AdSize (); }
	public enum AdPosition { Bottom }

	public class AdRequest {
		public class Builder { public AdRequest Build () { return new AdRequest (); } }
	}

	public class BannerView {
		public event EventHandler<EventArgs> AdLoaded;
		public bool loaded, shown, destroyed;
		string unit;

		/// <summary>
		/// adSize and position are ignored here. The plug-in uses them to size and place the
		/// banner.
		/// </summary>
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { unit = adUnitId; }
		public void LoadAd (AdRequest request) {
			Engine.Print ("banner: load " + unit);
			Engine.Later (delegate {
				if (destroyed) return;
				loaded = true;
				if (AdLoaded != null) AdLoaded (this, EventArgs.Empty);
			});
		}
		public void Show () { shown = true; Engine.Print ("banner: show"); }
		public void Hide () { shown = false; Engine.Print ("banner: hide"); }
		public void Destroy () { shown = false; destroyed = true; Engine.Print ("banner: destroy"); }
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> AdLoaded;
		public bool loaded, shown;
		string unit;

		public InterstitialAd (string adUnitId) { unit = adUnitId; }
		public void LoadAd (AdRequest request) {
			Engine.Print ("interstitial: load " + unit);
			Engine.Later (delegate {
				loaded = true;
				if (AdLoaded != null) AdLoaded (this, EventArgs.Empty);
			});
		}
		public bool IsLoaded () { return loaded; }
		public void Show () { shown = true; Engine.Print ("interstitial: show"); }
	}
}
