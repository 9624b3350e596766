/*
 * Handles the player's trigger contacts with enemies and their beams. A direct enemy hit also
 * frees the spawn, returns the enemy to its pool and shows a "Splatt" effect beside the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCollisionDetection : MonoBehaviour {

	void OnTriggerEnter (Collider other) {

		if(other.gameObject.tag == "Enemy")
		{
			Enemy enemy = other.gameObject.GetComponent<Enemy>();
			enemy.WasHit();
			PlayerController.instance.CollideWithEnemy(enemy);
			SpawnController.instance.ReopenSpawn(enemy);
            EnemyManager.instance.ReturnEnemy(enemy);
            SpawnParticle("Splatt");
        }else if(other.gameObject.tag == "Beam")
		{
			// Beam colliders are children of the enemy, so the Enemy is read from the parent; the
			// enemy is not returned and no effect plays.
			Enemy enemy = other.transform.parent.gameObject.GetComponent<Enemy>();
			enemy.WasHit();
			PlayerController.instance.CollideWithEnemy(enemy);
		}
	}

    private void SpawnParticle(string particleName)
    {
        ParticleSystem ps = ParticleController.instance.GetParticleByName(particleName).GetComponent<ParticleSystem>();
        Vector3 particlePos = Vector3.zero;

        // Offsets are local to the particle's parent, the pool object; for example, Right gives
        // (2, 0, 0), and any other position leaves it at zero.
        switch (PlayerController.instance.currentPlayerPos)
        {
            case PlayerPosition.Top:
                particlePos = new Vector3(0, 1f, 0);
                break;
            case PlayerPosition.Right:
                particlePos = new Vector3(2f, 0, 0);
                break;
            case PlayerPosition.Bottom:
                particlePos = new Vector3(0, -1f, 0);
                break;
            case PlayerPosition.Left:
                particlePos = new Vector3(-2f, 0, 0);
                break;
        }

        ps.transform.localPosition = particlePos;
        ps.Play();
        // The particle was borrowed without autoReturn, so this coroutine is what puts it back.
        StartCoroutine(ReturnParticle(ps));
    }

    IEnumerator ReturnParticle(ParticleSystem particle)
    {
        yield return new WaitForSeconds(particle.main.duration);
        ParticleController.instance.ReturnParticle(particle.gameObject);
    }
}
