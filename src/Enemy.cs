/*
 * Drives one pooled enemy. A bomb slides toward its paired spawn. A laser slides in, fires its
 * beam and slides back out. Each then reopens its spawn with SpawnController and returns itself to
 * EnemyManager. ActivateEnemy stops any running coroutine before starting the new behaviour.
 * WasHit sets a flag that the behaviours check before counting a dodge achievement.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

    public EnemyType enemyType;
	[HideInInspector]
	public string enemyName;
    private static int nameCounter = 0;
    public UISprite sprite;
    public UISprite beam;
    public SpawnPoint enemySpawn;
    private bool wasHit = false;

    void Awake()
    {
        // A shared static counter makes every name unique across types. For example, the first
        // enemy awakened becomes Bomb0 and the next Laser1 or Bomb1.
        enemyName = GameConstants.enemyNames[enemyType] + nameCounter++;
        name = enemyName;
    }

    public void ActivateEnemy(SpawnPoint spawn,float speedFactor)
    {
        StopAllCoroutines();
        // Reset on each activation because pooled enemies are reused.
        wasHit = false;
        enemySpawn = spawn;
        switch (enemyType)
        {
            case EnemyType.Bomb:
                StartCoroutine(BombBehaviour(speedFactor));
                break;
            case EnemyType.Laser:
                StartCoroutine(LaserBehaviour(speedFactor));
                break;
        }
    }

    IEnumerator BombBehaviour(float lifeTime)
    {
		// The value passed in as speedFactor serves here as the tween duration in seconds.
		yield return StartCoroutine(LerpTransPosLocal(transform, enemySpawn.spawnPair.transform.localPosition, lifeTime));
        SpawnController.instance.ReopenSpawn(this);
        EnemyManager.instance.ReturnEnemy(this);
        if (!wasHit)
            AchievementsManager.instance.IncrementAchievement(BrinerexAchievementType.DODGE_BOMBS);
    }

    IEnumerator LaserBehaviour(float lifeTime)
    {
		// Timeline: a 1 s slide in, 2 s after the laser sound, the beam for lifeTime seconds, then
		// a 1 s slide back to the spawn point.
		yield return StartCoroutine(LerpTransPosLocal(transform,LaserPositionForSpawnPosition(),1f));
        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Laser);
        yield return new WaitForSeconds(2f);
        beam.gameObject.SetActive(true);
        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Beam);
        yield return new WaitForSeconds(lifeTime);
        beam.gameObject.SetActive(false);
        yield return StartCoroutine(LerpTransPosLocal(transform,enemySpawn.spawnPoint.localPosition, 1f));
        SpawnController.instance.ReopenSpawn(this);
        EnemyManager.instance.ReturnEnemy(this);
        if (!wasHit)
            AchievementsManager.instance.IncrementAchievement(BrinerexAchievementType.DODGE_LASERS);
    }
    /// <summary>
    /// Offsets 100 local units away from the spawn side. For example, a Top spawn at (0,300,0)
    /// gives (0,200,0). Any other position gives the origin.
    /// </summary>
    public Vector3 LaserPositionForSpawnPosition()
    {
        switch (enemySpawn.spawnPosition)
        {
            case SpawnPosition.Top:
                return enemySpawn.spawnPoint.localPosition + new Vector3(0,-100,0);
            case SpawnPosition.Right:
                return enemySpawn.spawnPoint.localPosition + new Vector3(-100,0,0);
            case SpawnPosition.Bottom:
                return enemySpawn.spawnPoint.localPosition + new Vector3(0,100,0);
            case SpawnPosition.Left:
                return enemySpawn.spawnPoint.localPosition + new Vector3(100,0,0);
            default:
                return Vector3.zero;
        }
    }

    public void WasHit()
    {
        wasHit = true;
    }

    /// <summary>
    /// A linear tween on Time.time, so it follows timeScale and halts at 0. The final assignment
    /// snaps to the target because the last frame's t is below 1. A tweenTime of zero skips the
    /// loop and snaps at once.
    /// </summary>
    IEnumerator LerpTransPosLocal(Transform trans, Vector3 targetPos, float tweenTime)
    {
        if (trans != null)
        {
            float tweenStartTime = Time.time;
            Vector3 basePos = trans.localPosition;
            while (tweenStartTime + tweenTime > Time.time)
            {
                float t = (Time.time - tweenStartTime) / tweenTime;
                trans.localPosition = Vector3.Lerp(basePos, targetPos, t);
                yield return null;
            }
            trans.localPosition = targetPos;
        }
    }
}

public enum EnemyType { Bomb, Laser }
