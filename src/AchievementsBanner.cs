/*
 * Queues completion banners and shows them one at a time. ShowBanner appends to the list and
 * starts BannerRoutine only if none is running. The routine drains the list in arrival order,
 * sliding each banner in, holding it and sliding it out, then deactivates the tween object once
 * the list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementsBanner : MonoBehaviour {

	public TweenPosition bannerTween;
	public UILabel bannerTitle;
	public UILabel bannerText;

	private bool bannerShowing = false;

	private List<BrinerexAchievement> achievementsForBanner = new List<BrinerexAchievement>();

	private float bannerDuration = 3.5f;

	public void ShowBanner(BrinerexAchievement achievement)
	{
		achievementsForBanner.Add(achievement);
		gameObject.SetActive(true);
		if(!bannerShowing)
		{
			StartCoroutine("BannerRoutine");
		}
	}

	IEnumerator BannerRoutine()
	{
		bannerShowing = true;

		while(achievementsForBanner.Count > 0)
		{
			BrinerexAchievement achievement = achievementsForBanner[0];
			achievementsForBanner.RemoveAt(0);

			bannerTitle.text = achievement.name.ToUpper();
			bannerText.text = achievement.description.ToUpper();

			bannerTween.transform.localPosition = bannerTween.from;
			bannerTween.gameObject.SetActive(true);
			bannerTween.PlayForward();

			// Real time keeps the timing going even when Time.timeScale is 0; with a 0.5-second
			// tween, each banner takes 0.5 + 3.5 + 0.5 + 0.5 = 5 seconds.
			float start = Time.realtimeSinceStartup;
			while( Time.realtimeSinceStartup < start + bannerTween.duration + bannerDuration)
			{
				yield return null;
			}

			bannerTween.PlayReverse();
			start = Time.realtimeSinceStartup;
			while( Time.realtimeSinceStartup < start + bannerTween.duration + .5f)
			{
				yield return null;
			}
		}

		bannerTween.gameObject.SetActive(false);
		bannerShowing = false;
	}
}
