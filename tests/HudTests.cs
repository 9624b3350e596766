/*
 * Drives the HUD, achievement, purchase, ad, rewarded video and dialog flows with scripted keys,
 * clicks and waits, then checks what is visible and what the Stats counters hold. Most tests start
 * from GameTest's state and use its helpers: Do runs input steps, Find looks up a component, and
 * Lines compares how often a message appeared. Many waits come in pairs that land on each side of
 * a time limit, such as 9.9 and then 0.2 more around ten seconds, so that both the before and
 * after states are checked.
 */
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	[Fact]
	public void CompletionShowsTheBannerAndThePanelListsInDisplayOrder()
	{
		NoBombs();
		StartRound();
		Do("key Space");
		// Winning right after the first tap completes SAVIOUR, so its banner must be up at once
		// and gone within five seconds.
		GameController.instance.GameWon();
		AchievementsBanner banner = AchievementsManager.instance.achievementsBanner;
		Assert.True(banner.gameObject.activeSelf);
		Assert.Equal("SAVIOUR", banner.bannerTitle.text);
		Do("wait 5");
		Assert.False(banner.gameObject.activeSelf);
		// Rows follow a fixed display order, not completion order. SAVIOUR is second even though
		// it is the only one completed, and BUTTON MASHER reads 1/10 from the single Space press.
		Do("click GameOverPanel.ClickedAchievements");
		Transform grid = AchievementsManager.instance.achievementsPanel.scrollGrid.transform;
		string[] names = Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<AchievementButton>().achievementName.text).ToArray();
		Assert.Equal(new[] { "BUTTON MASHER", "SAVIOUR", "DOOMSAYER", "BOMB DODGER", "LASER DODGER", "SURVIVOR" }, names);
		Assert.Equal("1/10", grid.GetChild(0).GetComponent<AchievementButton>().achievementProgress.text);
		Assert.Equal("COMPLETED!", grid.GetChild(1).GetComponent<AchievementButton>().achievementProgress.text);
		// The second row's y of -100 pins the vertical spacing of the grid rows.
		Assert.Equal(-100, grid.GetChild(1).localPosition.y);
		// Hiding slides the panel out, so it is checked only after half a second.
		Do("click AchievementsPanel.Hide", "wait 0.5");
		Assert.False(AchievementsManager.instance.achievementsPanel.gameObject.activeSelf);
	}

	[Fact]
	public void PlugHitCountsLightsAndShowsShareThenPlayAgainAimsAndAMissCounts()
	{
		// A Space with no turning plugs in after about 1.7 seconds. The hit turns on the green
		// light and the god ray, and the win buttons follow 2.5 seconds later.
		Do("key Space", "wait 1.7");
		Assert.Equal(1, Stats.TotalHits);
		Assert.True(UsbController.instance.greenLight.enabled);
		Assert.True(Hud.instance.godRay.activeSelf);
		Do("wait 2.5");
		Assert.True(Hud.instance.winButtons.activeSelf);
		// While the win buttons are up, a turned attempt adds no miss. Once PlayAgain hides them,
		// the same input does add one, and hits stay at 1.
		Do("key D 1", "key Space", "wait 2");
		Assert.Equal(0, Stats.TotalMisses);
		Do("click Hud.PlayAgain");
		Assert.False(Hud.instance.winButtons.activeSelf);
		Do("key D 1", "key Space", "wait 2");
		Assert.Equal(1, Stats.TotalMisses);
		Assert.Equal(1, Stats.TotalHits);
	}

	[Fact]
	public void BuyNoAdsOfflineOnlineAndOwnedThenRestoreAndSettings()
	{
		Do("wait 0.1");
		// Reachability is set directly, so the offline branch shows a dialog instead of starting a
		// purchase.
		Application.internetReachability = NetworkReachability.NotReachable;
		Do("click Hud.BuyNoAds");
		Assert.Equal("To remove ads, please connect to the internet", Find<Dialog>().label.text);
		Do("click Dialog.Close");
		Assert.Null(Find<Dialog>());
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Do("click Hud.BuyNoAds");
		// Online, one purchase request is logged but ads stay on until the product is recorded as
		// owned. The next click then turns off ads, the button and the house banner.
		Assert.Equal(1, Lines("purchase of com.brinerex.usbnoads"));
		Assert.True(Hud.instance.adsEnabled);
		Assert.True(BrinerexBanners.instance.bannerTexture.gameObject.activeSelf);
		Unibiller.RecordPurchaseForTests("com.brinerex.usbnoads");
		Do("click Hud.BuyNoAds");
		Assert.False(Hud.instance.adsEnabled);
		Assert.False(Hud.instance.noAdsButton.activeSelf);
		Assert.False(BrinerexBanners.instance.bannerTexture.gameObject.activeSelf);

		Do("click Hud.SettingsClicked");
		Assert.True(Dialog.instances.ContainsKey(Dialog.DialogType.Settings));
		// Restoring closes every open dialog and shows the loading panel. The panel is still up at
		// 9.9 seconds and gone by 10.1.
		Do("click Hud.RestorePurchaseClicked");
		Assert.Empty(Dialog.instances);
		Assert.True(Hud.instance.loadingPanel.activeSelf);
		Do("wait 9.9");
		Assert.True(Hud.instance.loadingPanel.activeSelf);
		Do("wait 0.2");
		Assert.False(Hud.instance.loadingPanel.activeSelf);
		Do("click Hud.SettingsClicked", "click Dialog.Close");
		Assert.Empty(Dialog.instances);
	}

	[Fact]
	public void InterstitialAfterTheFirstLaunchFailsAndItsDismissalBringsBackBannerAndAiming()
	{
		Do("key D 1");
		// Fourteen turned attempts show no interstitial. The fifteenth shows one within 1.75
		// seconds and hides the house banner, which returns a tenth of a second later.
		while(Stats.TotalMisses < 14)
		{
			Do("key Space", "wait 2");
		}
		Assert.Equal(0, Lines("interstitial shown"));
		Do("key Space", "wait 1.75");
		Assert.Equal(1, Lines("interstitial shown"));
		Assert.Equal(15, Stats.TotalMisses);
		Assert.False(BrinerexBanners.instance.bannerTexture.gameObject.activeSelf);
		Do("wait 0.1");
		Assert.True(BrinerexBanners.instance.bannerTexture.gameObject.activeSelf);
		Assert.False(Hud.instance.loadingPanel.activeSelf);
		// Aiming still works afterwards: one more attempt makes the sixteenth miss.
		Do("key Space", "wait 2");
		Assert.Equal(16, Stats.TotalMisses);
	}

	[Fact]
	public void HouseBannerRotatesEveryTenSecondsAndAClickOpensItsStore()
	{
		Do("wait 0.1");
		// The house banner starts on one texture and switches after ten seconds. Clicking it opens
		// its store link once and records one click in PlayerPrefs.
		Assert.Equal("DD_1280x200", BrinerexBanners.instance.bannerTexture.mainTexture.name);
		Do("wait 10");
		Assert.Equal("GB_1280x200", BrinerexBanners.instance.bannerTexture.mainTexture.name);
		Do("click BrinerexBanners.Clicked");
		Assert.Equal(1, Lines("[OpenURL] http://www.games-store.example/store?app=GrumpyBears"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelvevoAdsClicked"));
	}

	[Fact]
	public void RewardedVideoLoadsRewardsAndRetriesTwentySecondsAfterAFailure()
	{
		float reward = 0;
		// The callback stores the granted amount so the completion can be checked.
		BrinerexVideoManager.videoCompleted = amount => reward = amount;
		Do("wait 0.1");
		Assert.True(BrinerexVideoManager.instance.HasVideo());
		// A second ShowVideo while one is playing returns false. After completion the reward is 1
		// and another video is already loaded.
		Assert.True(BrinerexVideoManager.instance.ShowVideo());
		Assert.False(BrinerexVideoManager.instance.ShowVideo());
		Do("wait 0.1");
		Assert.Equal(1, reward);
		Assert.True(BrinerexVideoManager.instance.HasVideo());
		// A failure clears the loaded video, and the retry comes at twenty seconds: the request
		// count is still 2 at 19.9 and is 3 by 20.1.
		BrinerexVideoManager.instance.OnRewardedFailed("unit");
		Assert.False(BrinerexVideoManager.instance.HasVideo());
		Do("wait 19.9");
		Assert.Equal(2, Lines("Requesting rewarded video"));
		Do("wait 0.2");
		Assert.Equal(3, Lines("Requesting rewarded video"));
		Assert.True(BrinerexVideoManager.instance.HasVideo());
	}

	[Fact]
	public void GenericDialogYesRunsItsActionAndHidesAfterTheSlide()
	{
		Do("wait 0.1");
		GenericDialog dialog = GenericDialog.instance;
		bool yes = false, no = false;
		dialog.ShowYesNo("TITLE", "BODY", "YES", "NO", () => yes = true, () => no = true);
		// Yes/no mode shows only the two answer buttons, not OK.
		Assert.True(dialog.yesButton.activeSelf && dialog.noButton.activeSelf && !dialog.okButton.activeSelf);
		// Yes runs its action at once, but the contents and blocker stay until the 0.4 second
		// slide-out ends.
		Do("wait 0.5", "click GenericDialog.OnYesClicked");
		Assert.True(yes);
		Assert.True(dialog.dialogContents.activeSelf);
		Do("wait 0.4");
		Assert.False(dialog.dialogContents.activeSelf);
		Assert.False(dialog.blocker.activeSelf);
		// A no-buttons dialog shows its cancel button only after five seconds. Cancelling does not
		// run the earlier No action.
		dialog.ShowNoButtons("WAIT", "PLEASE");
		Do("wait 4.9");
		Assert.False(dialog.cancelButton.activeSelf);
		Do("wait 0.2");
		Assert.True(dialog.cancelButton.activeSelf);
		Do("click GenericDialog.OnCancelClicked", "wait 0.4");
		Assert.False(no);
		// Hiding before the five seconds and then opening an OK dialog must not let the old cancel
		// timer show a cancel button 5.4 seconds later.
		dialog.ShowNoButtons("WAIT", "PLEASE");
		dialog.Hide();
		Do("wait 0.4");
		dialog.ShowOk("OK", "DONE", "OK");
		Do("wait 5");
		Assert.False(dialog.cancelButton.activeSelf);
	}

	[Fact]
	public void StatusIsSuccessOnlyForSuccesses()
	{
		// Success maps to true, and InternalError is the failing status checked.
		Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Success));
		Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.InternalError));
	}
}
