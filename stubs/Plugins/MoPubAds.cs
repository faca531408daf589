// Stand-in for the MoPub ad plug-in (an ad service, not rebuilt): it shows no ads and sells nothing,
// so it never sets the remove-ads key; each call prints what it would show or hide.
using UnityEngine;

public static class MoPubAds {
	// The PlayerPrefs key of the remove-ads purchase.
	public const string _RemoveAdPrefs = "RemoveAds";
	public const string _interstitialOnGpEndId = "interstitialOnGpEnd";

	public static void showAd (string adUnitId) {
		Debug.Log ("MoPubAds: would show ad " + adUnitId);
	}

	public static void showBanner () {
		Debug.Log ("MoPubAds: would show the banner");
	}

	public static void hideBanner () {
		Debug.Log ("MoPubAds: would hide the banner");
	}
}
