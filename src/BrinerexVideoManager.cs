using System.Collections;
using System.Linq;

using UnityEngine;

/// <summary>
/// Singleton ad manager that survives scene loads and keeps at most one rewarded ad either loaded
/// or requested at any time.
/// </summary>
public class BrinerexVideoManager : MonoBehaviour
{
	public delegate void VideoCompletedDelegate( float amount );
	public static VideoCompletedDelegate videoCompleted;
	
	private bool mopubVideoReady;								// mopub // true when a video has been loaded and is ready to show
	private bool mopubVideoRequestPending;                   // true when when trying to load a video
	
	public static BrinerexVideoManager instance = null;
	private static bool hasInit = false;
	

	private const string MoPubYerdyName = "MoPubRewardedVideo";

	private bool rewardReady = false;
	private string unitID = string.Empty;

	void Awake()
	{
		// A later copy destroys itself, so only the first instance ever handles ad events.
		if( instance != null )
		{
			Object.Destroy( gameObject );
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	// Use this for initialization
	void Start() {
		StartCoroutine(Init());
	}

	private IEnumerator Init() {
		// The static flag limits plugin loading and event subscription to once per process;
		// subscribing again would make every callback fire more than once.
		if (!hasInit) {
			hasInit = true;
			unitID = ApiKeys.Instance.MOPUB_REWARDED_ID(Screen.currentResolution);
			loadPlugins(unitID);
			try {
				MoPub.initializeRewardedVideo();
			}
			catch {
				Trace.DebugError("BrinerexVideoManager", "Failed to inititalize rewarded video");
			}
			try {
				MoPubManager.onRewardedVideoLoadedEvent += OnRewardedLoaded;
				MoPubManager.onRewardedVideoFailedEvent += OnRewardedFailed;
				MoPubManager.onRewardedVideoExpiredEvent += OnRewardedExpired;
				MoPubManager.onRewardedVideoFailedToPlayEvent += OnRewardedFailedToPlay;
				MoPubManager.onRewardedVideoReceivedRewardEvent += OnRewardedReward;
				MoPubManager.onRewardedVideoClosedEvent += OnRewardedClosed;
				MoPubManager.onRewardedVideoShownEvent += OnRewardedShown;
			}
			catch {
				Trace.Error("BrinerexVideoManager", "Failed to assign mopub callbacks");
			}

		}

		yield return null;
		// wait one extra frame to let the empty string initialize
		yield return null;
		try {
			RequestVideo();
		}
		catch {
			Trace.Error("BrinerexVideoManager", "Failed to request video");
		}

	}
	
	void loadPlugins(string id)
	{
		MoPub.loadRewardedVideoPluginsForAdUnits(new string[] { id });
	}

	//---------------------------------------------------------------
	// Video Callbacks
	//---------------------------------------------------------------
	
	public bool HasVideo()
	{
		return mopubVideoReady;
	}

	/// <summary>
	/// This does nothing while an ad is loaded or a request is in flight, so callers may call it
	/// freely. The pending flag is set only after the request call returns.
	/// </summary>
	public void RequestVideo() {
		if(mopubVideoReady)	{
			Debug.Log("BrinerexVideoManager - mopub ad already loaded, canceling request ");
			return;
		}

		if( mopubVideoRequestPending ) {
			Debug.Log("BrinerexVideoManager - mopub ad request still pending ");
			return;
		}

		Debug.Log("BrinerexVideoManager - Requesting rewarded video using mopub rewarded video ad unit id: " + unitID);
		MoPub.requestRewardedVideo(unitID, null, null, 99999d, 99999d, null);
		mopubVideoRequestPending = true;
		LogAdRequest(MoPubYerdyName);

	}

	public bool ShowVideo() {
		if (mopubVideoReady) {
			Trace.Error("BrinerexVideoManager", "Showing rewarded video...");
			MoPub.showRewardedVideo(unitID);
			// The ready flag is cleared at once, so HasVideo is false during playback and a second
			// call returns false. The next load starts from OnRewardedClosed.
			mopubVideoReady = false;
			return true;
		} else {
			Trace.Error("BrinerexVideoManager", "Trying to show rewarded video but it is not ready");
		}
		return false;
	}
	
	/// <summary>
	/// Both flags are cleared so the delayed RequestVideo is not blocked. If several retries
	/// overlap, the pending check drops all but one request.
	/// </summary>
	void RetryRequest() {
		mopubVideoReady = false;
		mopubVideoRequestPending = false;
		StartCoroutine(WaitAndRetry());
	}

	IEnumerator WaitAndRetry() {
		Debug.Log("BrinerexVideoManager - wait 20 seconds before mopub video request... ");
		yield return new WaitForSeconds(20.0f);
		Debug.Log("BrinerexVideoManager - request mopub video now... ");
		RequestVideo();
	}

	// The methods that'll be called on various event examples.
	public void OnRewardedLoaded(string val) {
		Debug.Log("BrinerexVideoManager - mopub onRewardedLoaded: " + val);
		// A load event is ignored unless a request is pending.
		if (mopubVideoRequestPending) {
			mopubVideoReady = true;
			mopubVideoRequestPending = false;
			LogAdFill(MoPubYerdyName);
		}
	}

	public void OnRewardedFailed(string val) {
		Debug.Log("BrinerexVideoManager - mopub onRewardedFailed: " + val);
		ResumeFromAd();
		RetryRequest();				// if MoPub fails to get a video, try again in 20 seconds
	}
	
	public void OnRewardedExpired(string val) {
		Debug.Log("BrinerexVideoManager - mopub onRewardedExpired: " + val);
		ResumeFromAd();
		RetryRequest();				// if MoPub expires, try again in 20 seconds
	}
	
	public void OnRewardedFailedToPlay(string val) {
		Debug.Log("BrinerexVideoManager - mopub onRewardedFailedToPlay: " + val);
		ResumeFromAd();
		RetryRequest();				// if MoPub fail to play, try again in 20 seconds
	}
	
	public void OnRewardedReward(MoPubManager.RewardedVideoData reward) {
		Debug.Log("[BrinerexVideoManager] - Received award for unit ID " + reward.adUnitId + " of amount " + reward.amount);
		
		videoCompleted(reward.amount);
	}
	
	public void OnRewardedClosed(string val) {
		Debug.Log("BrinerexVideoManager - mopub onRewardedClosed: " + val);
		
		mopubVideoReady = false;
		mopubVideoRequestPending = false;

		// if a video was requested while the ad was playing, it would have been killed off, so ask for another after the video closes
		RequestVideo();
	}

	public void ResumeFromAd() {
	}

	public void OnRewardedShown(string val) {
		Debug.Log("BrinerexVideoManager - mopub onRewardedShown: " + val);
	}


	private void LogAdRequest(string networkName) {
	}

	private void LogAdFill(string networkName) {
	}



}
