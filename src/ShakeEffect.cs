using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes its own transform by small random offsets, then puts it back.
/// </summary>
public class ShakeEffect : MonoBehaviour
{
	public static ShakeEffect instance;

	public float amount = 10f;

	Vector3 restPosition;
	float shakeEnd;

	void Awake()
	{
		instance = this;
		restPosition = transform.localPosition;
	}

	public void OnShake(float seconds)
	{
		shakeEnd = Time.time + seconds;
		StopCoroutine("Shake");
		StartCoroutine("Shake");
	}

	IEnumerator Shake()
	{
		while(Time.time < shakeEnd)
		{
			Vector2 offset = Random.insideUnitCircle * amount;
			transform.localPosition = restPosition + new Vector3(offset.x, offset.y, 0);
			yield return null;
		}
		transform.localPosition = restPosition;
	}
}
