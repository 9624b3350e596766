/*
 * Marks a spawn location with its paired point, side and occupancy.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour 
{
	public Transform spawnPoint;
	public SpawnPoint spawnPair;
	public SpawnPosition  spawnPosition;
	public bool isOccupied;
}

public enum SpawnPosition { Top, Right, Bottom, Left }
