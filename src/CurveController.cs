/*
 * Singleton holding scene-tuned difficulty and timing values, set in Awake. The two Range
 * attributes limit their increments to 0–1 in the Inspector.
 */
using UnityEngine;

public class CurveController : MonoBehaviour
{
	public static CurveController instance;
	public float bombLifetime;
	public float spawnRateVariance = .2f;
	public float DoomTimerSpeedFactor = 2f;
	[Range(0f, 1f)]
	public float meterSpeedIncrement;
	public float doomSweetSpotRange = .05f;
	public Color outOfRangeColor;
	public Color inRangeColor;
	public float baseSpawnDelay = .5f;
	[Range(0f, 1f)]
	public float spawnIncrement;
	public int difficultyIncreaseDelay = 5;
	private void Awake()
	{
		instance = this;
	}
}
