using UnityEngine;

/// <summary>
/// Keeps one MoPub interstitial loaded: requested at start and again after each dismissal.
/// </summary>
public class BrinerexAdsManager : MonoBehaviour
{
	public static BrinerexAdsManager Instance;

	string unitID;
	bool interstitialReady;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		unitID = ApiKeys.Instance.MOPUB_INTERSTITIAL_ID(Screen.currentResolution);
		MoPubManager.onInterstitialLoadedEvent += (adUnitId) => {
			interstitialReady = true;
		};
		MoPubManager.onInterstitialDismissedEvent += (adUnitId) => {
			MoPub.requestInterstitialAd(unitID);
		};
		MoPub.requestInterstitialAd(unitID);
	}

	public bool HasInterstitial()
	{
		return interstitialReady;
	}

	public void ShowInterstitial()
	{
		interstitialReady = false;
		MoPub.showInterstitialAd(unitID);
	}
}
