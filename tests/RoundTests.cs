/*
 * Plays whole rounds: the splash, the tutorial tap and swipe, scoring taps, misses, game over,
 * winning and pausing. After each scripted step the tests check panels, labels, PlayerPrefs and
 * the time scale. RoundTests starts from a fresh launch, while each DoomRoundTests case first
 * calls NoBombs and StartRound so that only taps and misses decide the outcome.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void SplashThenTutorialTapAndSwipeThenTheDoomTapStartsARound()
	{
		// Space at 2.9 seconds does nothing while the splash is up. A touch at 3.1 seconds removes
		// the splash and counts as the tutorial tap.
		Do("wait 2.9", "key Space");
		Assert.NotNull(Find<Splash>());
		Assert.False(PlayerController.instance.gotTutorialTap);
		Do("wait 0.2", "touch 100 100");
		Assert.Null(Find<Splash>());
		Assert.True(PlayerController.instance.gotTutorialTap);
		Assert.True(TutorialPanel.instance.posTween.gameObject.activeSelf);
		// A vertical drag from y 100 to y 300 is the tutorial swipe. It closes the tutorial, but
		// the round HUD waits for the next Space.
		Do("touch 100 100 100 300", "wait 1");
		Assert.True(PlayerController.instance.gotTutorialSwipe);
		Assert.False(TutorialPanel.instance.gameObject.activeSelf);
		Assert.False(ProjectDoomHud.instance.contents.activeSelf);
		Do("key Space");
		Assert.True(GameController.instance.GameIsRunning());
		Assert.True(ProjectDoomHud.instance.contents.activeSelf);
		Assert.Equal("0", ProjectDoomHud.instance.scoreLabel.text);
		// Once the round runs, bombs leave the pool, so its count falls below 3 within Until's
		// limit.
		Assert.True(Until(() => EnemyManager.instance.enemyDict[EnemyType.Bomb].Count < 3, 30));
	}
}

public class DoomRoundTests : GameTest
{
	[Fact]
	public void SweetSpotTapScoresMissesNarrowTheRangeAndTheThirdEndsTheRound()
	{
		NoBombs();
		StartRound();
		Do("key Space");
		// A tap straight after StartRound scores one point. A miss leaves the score alone and
		// moves the shown range bar from index 0 to index 1.
		Assert.Equal(1, ProjectDoomHud.instance.GetCurrentScore());
		Miss();
		Assert.Equal(1, ProjectDoomHud.instance.GetCurrentScore());
		Assert.True(PlayerController.instance.rangeBars[1].activeSelf);
		Assert.False(PlayerController.instance.rangeBars[0].activeSelf);
		Miss();
		// Two misses keep the round running. The third ends it within a tenth of a second and
		// swaps the round HUD for the game-over panel.
		Assert.True(GameController.instance.GameIsRunning());
		Miss();
		Do("wait 0.1");
		Assert.False(GameController.instance.GameIsRunning());
		Assert.True(GameOverPanel.instance.contents.activeSelf);
		Assert.False(ProjectDoomHud.instance.contents.activeSelf);
	}

	[Fact]
	public void GameOverPanelShowsScoreBestTitleAndCountThenSpaceOrPlayAgainRestarts()
	{
		NoBombs();
		StartRound();
		Do("key Space");
		// Score, best and a title taken from lossTitles show at once, but gameOverContents appears
		// only after 1.5 seconds.
		Lose();
		GameOverPanel panel = GameOverPanel.instance;
		Assert.Equal("SCORE 1", panel.Line4.text);
		Assert.Equal("BEST 1", panel.Line5.text);
		Assert.Contains(panel.Line1.text, panel.lossTitles);
		Assert.False(panel.gameOverContents.activeSelf);
		Do("wait 1.5");
		Assert.True(panel.gameOverContents.activeSelf);
		Assert.Equal("1 TIME", panel.Line2.text);
		Do("key Space");
		Assert.True(GameController.instance.GameIsRunning());
		Assert.False(panel.contents.activeSelf);
		// A scoreless second round keeps BEST at 1, and the play count moves to the plural 2
		// TIMES.
		Lose();
		Assert.Equal("SCORE 0", panel.Line4.text);
		Assert.Equal("BEST 1", panel.Line5.text);
		Do("wait 1.5", "click GameOverPanel.ClickedPlayAgain");
		Assert.True(GameController.instance.GameIsRunning());
		Assert.Equal("2 TIMES", panel.Line2.text);
	}

	[Fact]
	public void AWonRoundSavesTheNextLevelCountsSaveWorldAndShowsTheWinPanel()
	{
		NoBombs();
		StartRound();
		// Winning stores level 1 and one SAVE_WORLD count at once. The WORLD SAVED title shows a
		// second later, and achDestroy stays 0.
		GameController.instance.GameWon();
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.PLAYER_LEVEL_PARAM));
		Assert.Equal(1, AchievementsManager.instance.GetAchievementCount(BrinerexAchievementType.SAVE_WORLD));
		Do("wait 1");
		Assert.Equal("WORLD SAVED", GameOverPanel.instance.Line1.text);
		Assert.True(GameOverPanel.instance.gameOverContents.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("achDestroy"));
	}

	[Fact]
	public void PauseAndResumeByTheButtonAndByTheAppLeaving()
	{
		NoBombs();
		StartRound();
		// While paused, time scale is 0, Space is ignored, and neither the meter fill nor the
		// score changes. Resuming sets the scale back to 1 and the meter moves again.
		Do("click ProjectDoomHud.ClickedPause");
		float fill = PlayerController.instance.doomMeter.fillAmount;
		Do("wait 1", "key Space");
		Assert.Equal(0, Time.timeScale);
		Assert.True(PausePanel.instance.contents.activeSelf);
		Assert.Equal(fill, PlayerController.instance.doomMeter.fillAmount);
		Assert.Equal(0, ProjectDoomHud.instance.GetCurrentScore());
		Do("click PausePanel.ClickedResume", "wait 0.2");
		Assert.Equal(1, Time.timeScale);
		Assert.False(PausePanel.instance.contents.activeSelf);
		Assert.NotEqual(fill, PlayerController.instance.doomMeter.fillAmount);
		// Going to the background pauses as well, and coming back stays paused until Resume is
		// clicked.
		Do("background");
		Assert.Equal(0, Time.timeScale);
		Assert.True(PausePanel.instance.contents.activeSelf);
		Do("foreground");
		Assert.Equal(0, Time.timeScale);
		Do("click PausePanel.ClickedResume");
		Assert.Equal(1, Time.timeScale);
	}
}
