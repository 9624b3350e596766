using UnityEngine;
using System;

[Serializable]
public class BrinerexAchievement
{
	public BrinerexAchievementType achieveType;
	/// <summary>
	/// The key must be unique, as it stores the saved count in PlayerPrefs.
	/// </summary>
	public string name;			// Name of achievement to be shown to user, any extra text can be appended by scripts
	public string description;		// Description of achievement to be shown to the user, any extra text can be appended by scripts
	public string key;			// Identifier in PlayerPrefs for the saved count

	public int countToComplete;		// Total count for the achievement user to complete
	public int displayOrder;		// Display order for achievements
	public int best;		// The highest count reached for this achievement
	[HideInInspector]
	public int currentCount;
	[HideInInspector]
	public bool completed = false;
}

public enum BrinerexAchievementType { SAVE_WORLD, DESTROY_WORLD, DODGE_BOMBS, DODGE_LASERS, SCORE_POINTS, SURVIVE_TIME }
