// Stand-in for the MoPub SDK's receiver in the scene: it raises the SDK's callbacks, one a frame, never inside the call that caused them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubManager : MonoBehaviour
{
	public class RewardedVideoData
	{
		public string adUnitId;
		public float amount;
	}

	public static event Action<string> onInterstitialLoadedEvent, onInterstitialDismissedEvent;
	public static event Action<string> onRewardedVideoLoadedEvent, onRewardedVideoFailedEvent, onRewardedVideoExpiredEvent;
	public static event Action<string> onRewardedVideoFailedToPlayEvent, onRewardedVideoShownEvent, onRewardedVideoClosedEvent;
	public static event Action<RewardedVideoData> onRewardedVideoReceivedRewardEvent;

	static Queue<(int frame, Action raise)> pending = new Queue<(int, Action)>();

	internal static void Later(Action raise)
	{
		pending.Enqueue((Time.frameCount, raise));
	}

	internal static void Loaded(string adUnitId, bool rewarded)
	{
		(rewarded ? onRewardedVideoLoadedEvent : onInterstitialLoadedEvent)?.Invoke(adUnitId);
	}

	internal static void Shown(string adUnitId, bool rewarded)
	{
		if(!rewarded)
		{
			Later(() => onInterstitialDismissedEvent?.Invoke(adUnitId));
			return;
		}
		onRewardedVideoShownEvent?.Invoke(adUnitId);
		Later(() => onRewardedVideoReceivedRewardEvent?.Invoke(new RewardedVideoData { adUnitId = adUnitId, amount = 1 }));
		Later(() => onRewardedVideoClosedEvent?.Invoke(adUnitId));
	}

	void Update()
	{
		if(pending.Count > 0 && pending.Peek().frame < Time.frameCount)
		{
			pending.Dequeue().raise();
		}
	}
}
