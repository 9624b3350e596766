/*
 * Runs one coroutine that waits a delay shortened by the doom HUD's stage, rolls each enemy type
 * against its chance, and puts a pooled enemy on a random unoccupied spawn point, which stays
 * taken until ReopenSpawn frees it.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// Spawns enemies on free spawn points, faster with each stage of the doom meter.
/// </summary>
public class SpawnController : MonoBehaviour
{
	public static SpawnController instance;

	public SpawnPoint[] spawnPoints;

	void Awake()
	{
		instance = this;
	}

	// Restarts the loop rather than running a second one.
	public void StartSpawningEnemies()
	{
		StopCoroutine("SpawnEnemies");
		StartCoroutine("SpawnEnemies");
	}

	// Enemies already out finish by themselves.
	public void StopSpawning()
	{
		StopCoroutine("SpawnEnemies");
	}

	IEnumerator SpawnEnemies()
	{
		while(true)
		{
			CurveController curve = CurveController.instance;
			// The stage is read on every pass: with a base of 1.5 and an increment of 0.1, stage 3
			// waits 1.5 × 0.9³ ≈ 1.09 s before variance.
			float delay = curve.baseSpawnDelay * Mathf.Pow(1 - curve.spawnIncrement, ProjectDoomHud.instance.GetCurrentStage());
			yield return new WaitForSeconds(delay + Random.Range(-curve.spawnRateVariance, curve.spawnRateVariance));

			foreach(EnemyType type in System.Enum.GetValues(typeof(EnemyType)))
			{
				// Types roll independently, so one pass can spawn several enemies.
				if(Random.value < GameConstants.enemyChances[type])
					Spawn(type);
			}
		}
	}

	void Spawn(EnemyType type)
	{
		SpawnPoint[] free = spawnPoints.Where(p => !p.isOccupied).ToArray();
		if(free.Length == 0)
			return;

		SpawnPoint spawn = free[Random.Range(0, free.Length)];
		spawn.isOccupied = true;
		Enemy enemy = EnemyManager.instance.GetEnemyByType(type);
		// No enemy of that type was free, so the point is released again.
		if(enemy == null)
		{
			spawn.isOccupied = false;
			return;
		}
		enemy.transform.parent = spawn.transform.parent;
		enemy.transform.localPosition = spawn.spawnPoint.localPosition;
		enemy.ActivateEnemy(spawn, GameConstants.enemyLifetimes[type]);
	}

	public void ReopenSpawn(Enemy enemy)
	{
		enemy.enemySpawn.isOccupied = false;
	}
}
