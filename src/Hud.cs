/*
 * Drives the main HUD: on wake it records whether this is the first launch, hides test and win
 * objects and shows hit totals, and on start it subscribes to splash-dismissal and
 * successful-insertion events. Purchase buttons first check connectivity, then either apply an
 * item already owned or start a purchase. OnNoAds and OnGold set their flags, hide their buttons
 * and raise static events for other code. Restoring purchases shows a loading panel that hides
 * itself after ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hud : MonoBehaviour {
	public static Hud instance;

	public GameObject testStuff;
	public GameObject noAdsButton;
	public GameObject goldPlatedButton;
	public GameObject winButtons;
	public GameObject tutorialButton;
	public UILabel scoreLabel;
	public bool goldPlatedBought;

	public GameObject godRay;

	[HideInInspector]
	public bool isFirstLaunch;
	
	public bool adsEnabled = true;

	/// <summary>
	/// Read with a default of 1 and overwritten with 0 on every wake, so isFirstLaunch is true only
	/// on the first run.
	/// </summary>
	string firstLaunchKey = "1stLaUnch";

	/// <summary>
	/// Initialized with empty delegates so they can be invoked without a null check even when
	/// nothing has subscribed.
	/// </summary>
	public static System.Action OnNoAdsBought = ()=>{};
	public static System.Action OnGoldPlatedBought = ()=>{};

	public GameObject loadingPanel;

	/// <summary>
	/// CheckFirstLaunch runs before instance is set and uses tutorialButton, so that reference must
	/// be assigned in the scene.
	/// </summary>
	void Awake(){
		CheckFirstLaunch();
		if(testStuff!=null) testStuff.SetActive(false);
		instance = this;
		winButtons.SetActive(false);
		UpdateScore();
	}

	void Start()
	{
		Splash.onSplashDismissed += SplashDismissed;
		UsbController.OnSuccessfulInsertion += OnSuccess;
	}

	void SplashDismissed()
	{
		IntroAnimation.instance.StartAnimation();
	}

	void UpdateScore()
	{
		// Shows hits over total attempts, so 7 hits and 3 misses read "7 / 10".
		scoreLabel.text = string.Format ("{0} / {1}", Stats.TotalHits, Stats.TotalMisses + Stats.TotalHits);
	}

	void OnSuccess(){
		StartCoroutine (PlaySuccessEffects());
	}

	/// <summary>
	/// The god ray stays visible for 2.8 seconds after each successful insertion.
	/// </summary>
	IEnumerator PlaySuccessEffects(){
		godRay.SetActive(true);
		yield return new WaitForSeconds(2.8f);
		godRay.SetActive(false);
	}

	/// <summary>
	/// Returns local state to not-purchased: both buy buttons reappear, ads are re-enabled and the
	/// banner is shown again.
	/// </summary>
	public void ClearTransactions()
	{
		Unibiller.clearTransactions();

		noAdsButton.SetActive( true );
		goldPlatedButton.SetActive( true );

		adsEnabled = true;
		goldPlatedBought = false;

		BrinerexBanners.instance.ShowAd();

	}
	
	public void ShowShare(){
		UsbController.instance.SetState (UsbController.State.Win);
		winButtons.SetActive (true);
	}
	public void GetItIn()
	{
		UsbController.instance.overrideWin = true;
	}

	public void OnNoAds()
	{
		adsEnabled = false;
		OnNoAdsBought();
		noAdsButton.SetActive(false);
	}
	public void OnGold()
	{
		goldPlatedBought = true;
		OnGoldPlatedBought();
		goldPlatedButton.SetActive(false);
	}
	public void BuyNoAds()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable){
			Dialog.Show(Dialog.DialogType.Message, "To remove ads, please connect to the internet");
		}
		else{
			// A purchase count above zero means the item is already owned, so it is applied
			// directly instead of starting a new purchase.
			if(Unibiller.GetPurchaseCount("com.brinerex.usbnoads") > 0){
				OnNoAds();
			}
			else{
				Unibiller.initiatePurchase("com.brinerex.usbnoads" , "");
			}
		}
	}
	
	public void BuyGoldPlated()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable){
			Dialog.Show(Dialog.DialogType.Message, "To buy this, please connect to the internet");
		}
		else
		{
			// Same owned-or-buy check as BuyNoAds, for the gold item.
			if(Unibiller.GetPurchaseCount("com.brinerex.usbgold") > 0){
				OnGold();
			}
			else{
				Unibiller.initiatePurchase("com.brinerex.usbgold" , "");
			}
		}
	}

	public void SettingsClicked()
	{
		Dialog.Show(Dialog.DialogType.Settings, null);
	}
	
	public void RestorePurchaseClicked()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable){
			Dialog.Show(Dialog.DialogType.Message, "To restore purchases, please connect to the internet");
		}
		else
		{
			// close settings dialog when they hit restore purchases
			if(Dialog.instances.ContainsKey(Dialog.DialogType.Settings))
				Dialog.instances[Dialog.DialogType.Settings].Close();

			ShowLoading();
			Unibiller.restoreTransactions();
			// The loading panel is hidden after ten seconds whether or not the restore has
			// finished.
			Invoke("HideLoading", 10);
		}
	}

	public void ShowLoading()
	{
		loadingPanel.SetActive( true );
	}

	public void HideLoading()
	{
		loadingPanel.SetActive( false );
	}
	
	public void PlayHelpVideo()
	{
		string movieName = "vid_help.mp4";
		Debug.Log("Play video: " + movieName);
		Handheld.PlayFullScreenMovie(movieName, Color.black, FullScreenMovieControlMode.CancelOnInput,FullScreenMovieScalingMode.AspectFill);
		Yerdy.LogFeatureUse("Tutorial Video");
	}

	public void PressedGooglePlayGameServices()
	{
		GooglePlayIntegration.Instance.PressedUIButton();
	}

	public void PlayAgain()
	{
		winButtons.SetActive(false);
		UsbController.instance.SetState(UsbController.State.Aiming);
	}
	
	void CheckFirstLaunch(){
		isFirstLaunch = PlayerPrefs.GetInt(firstLaunchKey, 1) == 1;
		PlayerPrefs.SetInt(firstLaunchKey, 0);
		
		if(!isFirstLaunch)
		{
			tutorialButton.SetActive(false);
		}
	}
}
