using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	// Only the Right spawn point is free, so enemies cross from Right to Left.
	static Enemy SpawnOnTheRight(EnemyType type)
	{
		foreach(SpawnPoint point in SpawnController.instance.spawnPoints.Where(p => p.spawnPosition != SpawnPosition.Right))
		{
			point.isOccupied = true;
		}
		Assert.True(Until(() => EnemyManager.instance.enemyDict[type].Count < (type == EnemyType.Bomb ? 3 : 2), 60));
		return Find<Enemy>();
	}

	[Fact]
	public void BombCrossesToItsPairOrHitsThePlayerAndReturnsToThePool()
	{
		StartRound();
		Enemy bomb = SpawnOnTheRight(EnemyType.Bomb);
		Assert.Equal(SpawnPosition.Right, bomb.enemySpawn.spawnPosition);
		Do("wait 0.6");
		Assert.InRange(bomb.transform.localPosition.x, -100, 100);
		Do("wait 0.7");
		Assert.False(bomb.gameObject.activeSelf);
		Assert.Equal(3, EnemyManager.instance.enemyDict[EnemyType.Bomb].Count);
		Assert.Equal(1, AchievementsManager.instance.GetAchievementCount(BrinerexAchievementType.DODGE_BOMBS));
		Assert.True(PlayerController.instance.rangeBars[0].activeSelf);

		Do("key LeftArrow");
		Assert.Equal("Dazzle_left", PlayerController.instance.playerSprite.spriteName);
		bomb = SpawnOnTheRight(EnemyType.Bomb);
		Assert.True(Until(() => !bomb.gameObject.activeSelf, 2));
		Assert.True(PlayerController.instance.rangeBars[1].activeSelf);
		Assert.Equal(3, EnemyManager.instance.enemyDict[EnemyType.Bomb].Count);
		Assert.False(bomb.enemySpawn.isOccupied);
		Assert.Single(ParticleController.instance.particles["Splatt"]);
		Assert.True(Find<ParticleSystem>().gameObject.activeSelf);
		Assert.Equal(1, AchievementsManager.instance.GetAchievementCount(BrinerexAchievementType.DODGE_BOMBS));
		Do("wait 0.6");
		Assert.Equal(2, ParticleController.instance.particles["Splatt"].Count);
	}

	[Fact]
	public void LaserFiresItsBeamThenLeavesCountingADodge()
	{
		NoBombs();
		GameConstants.enemyChances[EnemyType.Laser] = 1;
		StartRound();
		Enemy laser = SpawnOnTheRight(EnemyType.Laser);
		Do("wait 1.1");
		Assert.Equal(200, laser.transform.localPosition.x, 1);
		Assert.Equal(1, Lines("plays laser"));
		Do("wait 2");
		Assert.True(laser.beam.gameObject.activeSelf);
		Assert.Equal(1, Lines("plays laserbeam"));
		Do("wait 2");
		Assert.False(laser.beam.gameObject.activeSelf);
		Do("wait 1");
		Assert.False(laser.gameObject.activeSelf);
		Assert.Equal(1, AchievementsManager.instance.GetAchievementCount(BrinerexAchievementType.DODGE_LASERS));
		Assert.True(PlayerController.instance.rangeBars[0].activeSelf);
	}
}
