using UnityEngine;
using System.Collections;

/// <summary>
/// Shows for a few seconds, then hides and raises onSplashDismissed once.
/// </summary>
public class Splash : MonoBehaviour
{
	public static System.Action onSplashDismissed;

	public float showSeconds = 3f;

	void Start()
	{
		StartCoroutine(Show());
	}

	IEnumerator Show()
	{
		yield return new WaitForSeconds(showSeconds);
		gameObject.SetActive(false);
		if(onSplashDismissed != null)
			onSplashDismissed();
	}
}
