using UnityEngine;

/// <summary>
/// A panel that slides in with its tween and is deactivated once it has slid out.
/// </summary>
public class TweeningPanel : MonoBehaviour
{
	public UITweener tween;

	EventDelegate hidden;

	protected void Start()
	{
		tween.ResetToBeginning();
	}

	// False when already showing.
	public bool Show()
	{
		if(gameObject.activeSelf)
			return false;

		gameObject.SetActive(true);
		tween.PlayForward();
		return true;
	}

	public void Hide()
	{
		hidden = new EventDelegate(FinishHide);
		tween.SetOnFinished(hidden);
		tween.PlayReverse();
	}

	void FinishHide()
	{
		tween.RemoveOnFinished(hidden);
		gameObject.SetActive(false);
	}
}
