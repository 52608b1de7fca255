// Stand-in for the ads plug-in: no ad network is reached. Each call is logged, and whether the
// banner and the interstitial are loaded and shown is kept.
using UnityEngine;

namespace GoogleMobileAds.Common { }

public static class AdsAdmob
{
	public static bool interstitialLoaded, interstitialShown, bannerLoaded, bannerShown;

	static void Log(string call) { Debug.Log("Ads: " + call); }

	public static void RequestInterstitial(bool isTesting)
	{
		interstitialLoaded = true;
		Log("interstitial requested");
	}

	public static void ShowInterstitial()
	{
		interstitialShown = interstitialLoaded;
		interstitialLoaded = false;
		Log(interstitialShown ? "interstitial shown" : "no interstitial loaded");
	}

	public static void DestroyInterstitial()
	{
		interstitialLoaded = interstitialShown = false;
		Log("interstitial destroyed");
	}

	public static void RequestBannerAd()
	{
		bannerLoaded = bannerShown = true;
		Log("banner requested");
	}

	public static void ShowBanner()
	{
		bannerShown = bannerLoaded;
		Log(bannerShown ? "banner shown" : "no banner loaded");
	}

	public static void HideBanner()
	{
		bannerShown = false;
		Log("banner hidden");
	}

	public static void DestroyBanner()
	{
		bannerLoaded = bannerShown = false;
		Log("banner destroyed");
	}
}
