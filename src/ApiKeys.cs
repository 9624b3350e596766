using UnityEngine;

/// <summary>
/// Ad unit ids, one for phones and one for tablets.
/// </summary>
public class ApiKeys
{
	public static ApiKeys Instance = new ApiKeys();

	const string REWARDED_PHONE = "rewarded-phone-unit";
	const string REWARDED_TABLET = "rewarded-tablet-unit";
	const string INTERSTITIAL_PHONE = "interstitial-phone-unit";
	const string INTERSTITIAL_TABLET = "interstitial-tablet-unit";

	// A screen whose short side has 1200 pixels or more counts as a tablet.
	bool IsTablet(Resolution res)
	{
		return Mathf.Min(res.width, res.height) >= 1200;
	}

	public string MOPUB_REWARDED_ID(Resolution res)
	{
		return IsTablet(res) ? REWARDED_TABLET : REWARDED_PHONE;
	}

	public string MOPUB_INTERSTITIAL_ID(Resolution res)
	{
		return IsTablet(res) ? INTERSTITIAL_TABLET : INTERSTITIAL_PHONE;
	}
}
