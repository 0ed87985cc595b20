// Stand-in for the Google Mobile Ads plug-in: each call is reported to the log; an interstitial counts as loaded once LoadAd was called.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("AdMob: interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded() { return loaded; }

		public void Show() { Debug.Log("AdMob: interstitial " + adUnitId + " shown"); }
	}

	/// <summary>Only named by AdManager's field; no banner is requested.</summary>
	public class BannerView { }
}
