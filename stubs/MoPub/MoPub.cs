// Stand-in for the MoPub ads SDK: an ad network that always has an ad; its callbacks come through MoPubManager.
using System.Collections.Generic;
using UnityEngine;

public static class MoPub
{
	public static void initializeRewardedVideo()
	{
	}

	public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
	{
	}

	public static void requestRewardedVideo(string adUnitId, List<object> mediationSettings, string keywords, double latitude, double longitude, string customerId)
	{
		MoPubManager.Later(() => MoPubManager.Loaded(adUnitId, true));
	}

	// Shown, rewards 1 and closes.
	public static void showRewardedVideo(string adUnitId)
	{
		Debug.Log("[MoPub] rewarded video shown: " + adUnitId);
		MoPubManager.Later(() => MoPubManager.Shown(adUnitId, true));
	}

	public static void requestInterstitialAd(string adUnitId)
	{
		MoPubManager.Later(() => MoPubManager.Loaded(adUnitId, false));
	}

	// Shown, then dismissed.
	public static void showInterstitialAd(string adUnitId)
	{
		Debug.Log("[MoPub] interstitial shown: " + adUnitId);
		MoPubManager.Later(() => MoPubManager.Shown(adUnitId, false));
	}
}
