/*
 * Shows one achievement as a list row. Init stores it and writes its upper-cased name and
 * description. Refresh, which the panel also calls later, swaps the trophy sprite and shows either
 * the completion text or best against countToComplete.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour {
	[HideInInspector]
	public BrinerexAchievement achievement;
	public UILabel achievementName;
	public UILabel achievementDesc;
	public UILabel achievementProgress;
	public UISprite trophySprite;

	public void Init (BrinerexAchievement achievement)
	{
		this.achievement = achievement;
		achievementName.text = achievement.name.ToUpper();
		achievementDesc.text =achievement.description.ToUpper();

		Refresh();
	}

	public void Refresh ()
	{
		if(achievement.completed)
		{
			trophySprite.spriteName = "Achievement_complete";
			achievementProgress.text = "COMPLETED!";
		}
		else
		{
			trophySprite.spriteName = "Achievement_empty";
			// Shows best rather than currentCount, so best 7 with a target of 10 reads "7/10" even
			// after a run reset currentCount to 0.
			achievementProgress.text = achievement.best + "/" + achievement.countToComplete;
		}


	}
}
