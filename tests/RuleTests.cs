/*
 * Checks the game's numeric rules: sweet spot width per miss, logged progression buckets,
 * achievement targets and resets, pool limits, the plug's tolerance window and how often
 * interstitials show. Values are read from singletons, and one private field is read through
 * reflection. They are compared with hand-worked numbers at a stated decimal precision.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	// The widest distance from the middle at which a tap scores, over a full swing.
	static float SweetSpotHalfWidth()
	{
		// Each frame where TappingRange holds records |fill − 0.5|, so the result is only as fine
		// as the meter's step per frame.
		float widest = 0;
		for(int i = 0; i < 600; i++)
		{
			Host.Frame();
			if(ProjectDoomHud.instance.TappingRange())
				widest = Math.Max(widest, Math.Abs(PlayerController.instance.doomMeter.fillAmount - .5f));
		}
		return widest;
	}

	[Fact]
	public void SweetSpotNarrowsByThirdsAndFiveHitsInARowWidenIt()
	{
		NoBombs();
		StartRound();
		// The half-width goes 0.15, 0.10, 0.05: each miss removes 0.05, a third of the start,
		// checked to two decimals.
		Assert.Equal(.15f, SweetSpotHalfWidth(), 2);
		Miss();
		Assert.Equal(.1f, SweetSpotHalfWidth(), 2);
		Miss();
		Assert.Equal(.05f, SweetSpotHalfWidth(), 2);
		// Five sweet-spot hits on the narrowest bar (index 2) move the range back to bar 1.
		for(int i = 0; i < 5; i++)
		{
			Assert.True(PlayerController.instance.rangeBars[2].activeSelf);
			Until(() => ProjectDoomHud.instance.TappingRange());
			Do("key Space");
		}
		Assert.True(PlayerController.instance.rangeBars[1].activeSelf);
	}

	[Fact]
	public void GameEventsLogEveryBucketReached()
	{
		// Forty seconds reaches three time buckets, each logged once, including 30 seconds. A best
		// score of 25 likewise logs three point buckets.
		GameEvents.TimePlayed(40);
		Assert.Equal(3, Lines("progression: Time Played, "));
		Assert.Equal(1, Lines("Time Played, 30 seconds"));
		PlayerPrefs.SetInt("hSKey", 25);
		GameEvents.PointsScored();
		Assert.Equal(3, Lines("progression: Points Scored, "));
		Assert.Equal(1, Lines("Points Scored, 25 points"));
	}

	[Fact]
	public void SurviveTimeCompletesOnlyAboveItsTargetAndARunResetKeepsCompletedOnes()
	{
		Do("wait 0.1");
		AchievementsManager manager = AchievementsManager.instance;
		BrinerexAchievement survive = manager.achievements.First(a => a.achieveType == BrinerexAchievementType.SURVIVE_TIME);
		BrinerexAchievement score = manager.achievements.First(a => a.achieveType == BrinerexAchievementType.SCORE_POINTS);
		// Exactly 30 seconds is stored but does not complete the achievement, and 31 does, so the
		// target must be exceeded. The reset zeroes the score count and leaves survive's count at
		// 30.
		manager.SecondsPlayed(30);
		Assert.False(survive.completed);
		Assert.Equal(30, PlayerPrefs.GetInt(survive.key));
		manager.SecondsPlayed(31);
		Assert.True(survive.completed);
		manager.IncrementAchievement(BrinerexAchievementType.SCORE_POINTS);
		manager.ResetSingleRunAchievements();
		Assert.Equal(0, score.currentCount);
		Assert.Equal(30, survive.currentCount);
	}

	[Fact]
	public void AnUnconfiguredAchievementTypeIsSkipped()
	{
		AchievementsManager manager = Find<AchievementsManager>();
		// With DODGE_LASERS removed before start-up, an increment logs that it is not configured
		// and GetAchievementCount returns the given default of 7.
		manager.achievements = manager.achievements.Where(a => a.achieveType != BrinerexAchievementType.DODGE_LASERS).ToArray();
		Do("wait 0.1");
		manager.IncrementAchievement(BrinerexAchievementType.DODGE_LASERS);
		Assert.Equal(1, Lines("DODGE_LASERS hasn't been configured"));
		Assert.Equal(7, manager.GetAchievementCount(BrinerexAchievementType.DODGE_LASERS, 7));
	}

	[Fact]
	public void PoolsGiveNullWhenEmptyOrUnknownAndAnEnemyReturnedTwiceIsPooledOnce()
	{
		Do("wait 0.1");
		EnemyManager enemies = EnemyManager.instance;
		// The laser pool gives two enemies and then null, and an unknown type gives null.
		// Returning the same enemy twice pools it once, and Splatt particles likewise run out
		// after two.
		Enemy first = enemies.GetEnemyByType(EnemyType.Laser);
		enemies.GetEnemyByType(EnemyType.Laser);
		Assert.Null(enemies.GetEnemyByType(EnemyType.Laser));
		Assert.Null(enemies.GetEnemyByType((EnemyType)7));
		enemies.ReturnEnemy(first);
		enemies.ReturnEnemy(first);
		Assert.Single(enemies.enemyDict[EnemyType.Laser]);
		ParticleController particles = ParticleController.instance;
		Assert.Null(particles.GetParticleByName("Smoke"));
		particles.GetParticleByName("Splatt");
		particles.GetParticleByName("Splatt");
		Assert.Null(particles.GetParticleByName("Splatt"));
	}

	static float PlugWindow()
	{
		// Reads the private varianceToWin window from the live UsbController.
		return (float)typeof(UsbController).GetField("varianceToWin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UsbController.instance);
	}

	[Fact]
	public void PlugWindowWidensFivePercentAMissUpToItsCapAndResetsOnAHit()
	{
		// One miss widens the window from 0.5 to 0.525. After 34 misses it is 0.5 × 1.05^33 (about
		// 2.50), so growth stops after 33 widenings. A hit puts it back to 0.5.
		Do("key D 1", "key Space", "wait 2");
		Assert.Equal(.525f, PlugWindow(), 4);
		while(Stats.TotalMisses < 34)
		{
			Do("key Space", "wait 2");
		}
		Assert.Equal(.5 * Math.Pow(1.05, 33), PlugWindow(), 3);
		Do("click Hud.GetItIn", "wait 5");
		Assert.Equal(1, Stats.TotalHits);
		Assert.Equal(.5f, PlugWindow());
	}

	[Fact]
	public void APlugAFifthOfADegreeShortOfAFullTurnIsAHit()
	{
		// The small tilt and six D presses leave the plug just short of a full turn, which must
		// still count as a hit.
		Do("tilt -0.024 0 0", "tilt 0 0 0", "key D 6", "key Space", "wait 2");
		Assert.Equal(1, Stats.TotalHits);
	}

	[Fact]
	public void GameOverShowsAnInterstitialEveryFourthTimeOnlyWhenOneIsLoaded()
	{
		NoBombs();
		StartRound();
		// Three game overs show no interstitial. After ShowInterstitial is called, the fourth
		// shows one and the fifth another, and deathCount then reads 0.
		for(int i = 0; i < 3; i++)
		{
			GameController.instance.GameOver();
			Do("wait 2", "key Space");
		}
		Assert.Equal(0, Lines("interstitial shown"));
		BrinerexAdsManager.Instance.ShowInterstitial();
		GameController.instance.GameOver();
		Assert.Equal(1, Lines("interstitial shown"));
		Do("wait 2", "key Space");
		GameController.instance.GameOver();
		Assert.Equal(2, Lines("interstitial shown"));
		Assert.Equal(0, GameOverPanel.instance.deathCount);
	}
}
