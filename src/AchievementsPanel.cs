/*
 * Shows the achievements list inside a tweening panel. The first successful Show flattens all type
 * groups, sorts them by ascending displayOrder and binds them in that order to pooled buttons
 * added to the grid. Later openings only refresh the buttons already bound.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsPanel : TweeningPanel {

	public AchievementButton[] buttonPool;
	public UIGrid scrollGrid;

	private List<AchievementButton> achievementButtons = new List<AchievementButton>();
	bool isInitialized = false;

	void Start ()
	{
		base.Start();
	}

	public void ShowAchievementsList(Dictionary<BrinerexAchievementType, List<BrinerexAchievement>> achievementDict)
	{
		// Show() comes from TweeningPanel; when it returns false, nothing is built or refreshed.
		if(!Show())
		{
			return;
		}

		if(!isInitialized)
		{
			InitializeButtons(achievementDict);
			isInitialized = true;
		}
		else
		{
			foreach(AchievementButton b in achievementButtons)
			{
				b.Refresh();
			}
		}


	}

	void InitializeButtons(Dictionary<BrinerexAchievementType, List<BrinerexAchievement>> achievementDict)
	{
		List<BrinerexAchievement> allAchieves = new List<BrinerexAchievement>();

		foreach(KeyValuePair<BrinerexAchievementType, List<BrinerexAchievement>> entry in achievementDict)
		{
			allAchieves.AddRange(entry.Value);
		}

		allAchieves.Sort( (BrinerexAchievement a, BrinerexAchievement b) => {
			if(a.displayOrder == b.displayOrder)
			{
				return 0;
			}
			if(a.displayOrder < b.displayOrder)
			{
				return -1;
			}

			return 1;

		});
		
		int idx = 0;
		// The pool needs at least as many buttons as there are achievements, or indexing
		// buttonPool throws.
		foreach(BrinerexAchievement achievement in allAchieves)
		{
			buttonPool[idx].gameObject.SetActive(true);
			scrollGrid.AddChild(buttonPool[idx].transform);

			buttonPool[idx].Init(achievement);
			achievementButtons.Add(buttonPool[idx]);
			idx++;
		}
	}
}
