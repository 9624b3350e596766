using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
	public AchievementsPanel achievementsPanel;
	public AchievementsBanner achievementsBanner;
	public BrinerexAchievement[] achievements;


	public static AchievementsManager instance;

	private Dictionary<BrinerexAchievementType, List<BrinerexAchievement>> achievementDict = new Dictionary<BrinerexAchievementType, List<BrinerexAchievement>>();

	void Awake ()
	{
		instance = this;
		achievementsBanner.gameObject.SetActive( false );
		achievementsPanel.gameObject.SetActive( false );
	}

	void Start()
	{
		// The dictionary is still empty at this point, so this call changes nothing on the first
		// Start.
		ResetSingleRunAchievements();

		// A saved count at or above the target marks the achievement as already done.
		foreach(BrinerexAchievement fa in achievements)
		{
			fa.currentCount = PlayerPrefs.GetInt(fa.key, 0);
			if(fa.currentCount >= fa.countToComplete)
			{
				fa.completed = true;
			}
			else
			{
				fa.completed = false;
			}
			fa.best = fa.currentCount;

			if(!achievementDict.ContainsKey(fa.achieveType))
			{
				achievementDict.Add(fa.achieveType, new List<BrinerexAchievement>());
			}
			achievementDict[fa.achieveType].Add(fa);
		}
	}

	public void ShowAchievements()
	{
		achievementsPanel.ShowAchievementsList(achievementDict);
		GameEvents.AchievementsVisited();
	}

	public void ResetSingleRunAchievements()
	{
		if(achievementDict.ContainsKey(BrinerexAchievementType.SCORE_POINTS))
		{
			foreach(BrinerexAchievement fa in achievementDict[BrinerexAchievementType.SCORE_POINTS])
			{
				if(!fa.completed)
				{
					fa.currentCount = 0;
				}
			}
		}

		if(achievementDict.ContainsKey(BrinerexAchievementType.SURVIVE_TIME))
		{
			foreach(BrinerexAchievement fa in achievementDict[BrinerexAchievementType.SURVIVE_TIME])
			{
				if(!fa.completed)
				{
					fa.currentCount = 0;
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

		// Every achievement of this type counts up and is saved, even after it is completed; the
		// banner shows only on the first completion.
		foreach(BrinerexAchievement fa in achievementDict[aType])
		{
			fa.currentCount++;
			PlayerPrefs.SetInt(fa.key, fa.currentCount);
			if(fa.currentCount > fa.best)
			{
				fa.best = fa.currentCount;
			}
			if(fa.currentCount >= fa.countToComplete && !fa.completed)
			{
				AchievementCompleted(fa);
			}
		}
	}

	public void SecondsPlayed(int seconds)
	{
		if(achievementDict.ContainsKey(BrinerexAchievementType.SURVIVE_TIME))
		{
			foreach(BrinerexAchievement fa in achievementDict[BrinerexAchievementType.SURVIVE_TIME])
			{
				// A time achievement completes only when seconds is strictly above its target; the
				// count itself is saved only on a new best.
				if(seconds > fa.countToComplete && !fa.completed)
				{
					AchievementCompleted(fa);
				}
				else
				{
					fa.currentCount = seconds;
					
					if(seconds > fa.best)
					{
						PlayerPrefs.SetInt(fa.key, fa.currentCount);
						fa.best = seconds;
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

		// Returns the saved count of the first achievement of this type only.
		foreach(BrinerexAchievement fa in achievementDict[aType])
		{
			return PlayerPrefs.GetInt(fa.key, fa.currentCount);
		}

		return defVal;
	}

	public void AchievementCompleted(BrinerexAchievement brinerexAchieve)
	{
		brinerexAchieve.completed = true;
		achievementsBanner.ShowBanner(brinerexAchieve);
	}

	/// <summary>
	/// Writes PlayerPrefs when the app goes to the background, because the app may be killed before
	/// a normal quit.
	/// </summary>
	void OnApplicationPause (bool paused)
	{
		if(paused)
		{
			PlayerPrefs.Save();
		}
	}
}
