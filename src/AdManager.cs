/*
 * Counts failed insertions reported by UsbController and, at set thresholds, shows either a Yerdy
 * pull message or an interstitial ad. Start subscribes the handlers: a dismissed interstitial
 * hides loading, restores the banner and returns to Aiming; a Yerdy connection allows one pull
 * message; buying no-ads hides the banner.
 */
using UnityEngine;
public class AdManager : MonoBehaviour
{ 
	private int failsBeforeAdDefault = 10;
	private int failsBeforeAdFirstTime = 15;
	private int failsBeforeAd = 10;
	private int failedAttemptsSinceAd;
	private bool canShowPullMessage;
	private string firstPlayKey = "FrsTplay";

	void Start ()
	{
		if (!PlayerPrefs.HasKey(firstPlayKey)){
			PlayerPrefs.SetInt(firstPlayKey,1);
			// On the first launch the first ad waits for 15 failures; after an ad check the
			// default of 10 applies.
			failsBeforeAd = failsBeforeAdFirstTime;
		}
		UsbController.AfterFailedInsertion+=OnFailed;
		MoPubManager.onInterstitialDismissedEvent += (adUnitId) => {	
			Hud.instance.HideLoading();
			BrinerexBanners.instance.ShowAd();
			UsbController.instance.SetState(UsbController.State.Aiming);
		};
		YerdyCallbacks.YerdyConnected += () => {
			canShowPullMessage = true;
		};
		Hud.OnNoAdsBought += () => {
			BrinerexBanners.instance.HideAd();
		};
	}
	void OnFailed ()
	{
		failedAttemptsSinceAd++;
		Debug.Log("AdManager - OnFailed, failed attempts: "+failedAttemptsSinceAd);
		// From the second failure on, a pull message takes priority, resets the count and skips
		// the ad check.
		if (failedAttemptsSinceAd>=2 && canShowPullMessage && Yerdy.IsMessageAvailable(null) ){
			failedAttemptsSinceAd = 0;
			canShowPullMessage = false;
			Yerdy.ShouldShowAnotherMessageAfterUserCancel = false;
			Yerdy.ShowMessage(null);
			return;
		}
		if (failedAttemptsSinceAd >= failsBeforeAd && Hud.instance.adsEnabled ) {
			failsBeforeAd = failsBeforeAdDefault;
			if (BrinerexAdsManager.Instance.HasInterstitial()){
				BrinerexBanners.instance.HideAd();
				UsbController.instance.SetState(UsbController.State.Ads);
				Hud.instance.ShowLoading();
				BrinerexAdsManager.Instance.ShowInterstitial();
				failedAttemptsSinceAd = 0;
			}	
		}
	}
}
