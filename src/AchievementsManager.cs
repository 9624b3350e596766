/*
 * Tracks achievement progress. Start loads each configured achievement's count from PlayerPrefs,
 * derives completed and best from it, and groups achievements by type so that every achievement of
 * a type advances together. Gameplay reports progress through IncrementAchievement and
 * SecondsPlayed, which save counts and, when a target is first reached, hand the achievement to
 * the banner through AchievementCompleted. ShowAchievements passes the grouped lists to the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
	public AchievementsPanel achievementsPanel;
	public AchievementsBanner achievementsBanner;
	public BrinerexAchievement[] achievements;


	public static AchievementsManager instance;

	/// <summary>
	/// Each list keeps inspector order, and one type can hold several achievements with different
	/// targets, all advanced by the same calls.
	/// </summary>
	private Dictionary<BrinerexAchievementType, List<BrinerexAchievement>> achievementDict = new Dictionary<BrinerexAchievementType, List<BrinerexAchievement>>();

	void Awake ()
	{
		instance = this;
		achievementsBanner.gameObject.SetActive( false );
		achievementsPanel.gameObject.SetActive( false );
	}

	void Start()
	{
		ResetSingleRunAchievements();

		foreach(BrinerexAchievement achievement in achievements)
		{
			achievement.currentCount = PlayerPrefs.GetInt(achievement.key, 0);
			// Completion is recomputed from the saved count, since the count is the only value
			// stored: a saved 12 against a target of 10 loads as completed.
			if(achievement.currentCount >= achievement.countToComplete)
			{
				achievement.completed = true;
			}
			else
			{
				achievement.completed = false;
			}
			achievement.best = achievement.currentCount;

			if(!achievementDict.ContainsKey(achievement.achieveType))
			{
				achievementDict.Add(achievement.achieveType, new List<BrinerexAchievement>());
			}
			achievementDict[achievement.achieveType].Add(achievement);
		}
	}

	public void ShowAchievements()
	{
		achievementsPanel.ShowAchievementsList(achievementDict);
		GameEvents.AchievementsVisited();
	}

	/// <summary>
	/// Only unfinished score and survival goals restart per run; best and the PlayerPrefs values
	/// are left untouched.
	/// </summary>
	public void ResetSingleRunAchievements()
	{
		if(achievementDict.ContainsKey(BrinerexAchievementType.SCORE_POINTS))
		{
			foreach(BrinerexAchievement achievement in achievementDict[BrinerexAchievementType.SCORE_POINTS])
			{
				if(!achievement.completed)
				{
					achievement.currentCount = 0;
				}
			}
		}

		if(achievementDict.ContainsKey(BrinerexAchievementType.SURVIVE_TIME))
		{
			foreach(BrinerexAchievement achievement in achievementDict[BrinerexAchievementType.SURVIVE_TIME])
			{
				if(!achievement.completed)
				{
					achievement.currentCount = 0;
				}
			}
		}
	}

	public void IncrementAchievement(BrinerexAchievementType aType)
	{
		if(!achievementDict.ContainsKey(aType))
		{
			Debug.LogWarning("Achievement Type " + aType +" hasn't been configured on the achievements manager yet");
			return;
		}

		foreach(BrinerexAchievement achievement in achievementDict[aType])
		{
			// Completed achievements keep counting and saving, but the !completed check below
			// stops a second banner. For example, with target 10 and saved 9, this call makes 10
			// and completes it.
			achievement.currentCount++;
			PlayerPrefs.SetInt(achievement.key, achievement.currentCount);
			if(achievement.currentCount > achievement.best)
			{
				achievement.best = achievement.currentCount;
			}
			if(achievement.currentCount >= achievement.countToComplete && !achievement.completed)
			{
				AchievementCompleted(achievement);
			}
		}
	}

	public void SecondsPlayed(int seconds)
	{
		if(achievementDict.ContainsKey(BrinerexAchievementType.SURVIVE_TIME))
		{
			foreach(BrinerexAchievement achievement in achievementDict[BrinerexAchievementType.SURVIVE_TIME])
			{
				// The test is strictly greater, so a 60-second goal completes at 61 and that call
				// skips updating currentCount. After completion the else branch tracks seconds and
				// saves only new bests.
				if(seconds > achievement.countToComplete && !achievement.completed)
				{
					AchievementCompleted(achievement);
				}
				else
				{
					achievement.currentCount = seconds;
					
					if(seconds > achievement.best)
					{
						PlayerPrefs.SetInt(achievement.key, achievement.currentCount);
						achievement.best = seconds;
					}
				}
			}
		}
	}

	public int GetAchievementCount(BrinerexAchievementType aType, int defVal = 0)
	{
		if(!achievementDict.ContainsKey(aType))
		{
			Debug.LogError("Achievement Type " + aType +" hasn't been configured on the achievements manager yet");
			return defVal;
		}

		foreach(BrinerexAchievement achievement in achievementDict[aType])
		{
			// Returns the saved value for the first achievement of the type, falling back to its
			// in-memory count when no key is stored.
			return PlayerPrefs.GetInt(achievement.key, achievement.currentCount);
		}

		return defVal;
	}

	public void AchievementCompleted(BrinerexAchievement brinerexAchieve)
	{
		brinerexAchieve.completed = true;
		// The banner queues its input, so several completions in one increment show one after
		// another.
		achievementsBanner.ShowBanner(brinerexAchieve);
	}

	void OnApplicationPause (bool paused)
	{
		// Flushes pending PlayerPrefs writes to disk whenever the app is paused.
		if(paused)
		{
			PlayerPrefs.Save();
		}
	}
}
