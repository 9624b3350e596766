using UnityEngine;

/// <summary>
/// Insertion totals of all sessions, kept in PlayerPrefs.
/// </summary>
public static class Stats
{
	public static int TotalHits
	{
		get { return PlayerPrefs.GetInt("TotalHits", 0); }
		set { PlayerPrefs.SetInt("TotalHits", value); }
	}

	public static int TotalMisses
	{
		get { return PlayerPrefs.GetInt("TotalMisses", 0); }
		set { PlayerPrefs.SetInt("TotalMisses", value); }
	}
}
