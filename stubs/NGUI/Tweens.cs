// Stand-in for NGUI's tweens: while enabled they run from 'from' to 'to' (or back) on unscaled time.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	float factor;
	bool forward = true;
	List<EventDelegate> onFinished = new List<EventDelegate>();

	// The start of the last direction played.
	public void ResetToBeginning()
	{
		factor = forward ? 0 : 1;
		OnUpdate(factor);
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void SetOnFinished(EventDelegate del)
	{
		onFinished.Clear();
		onFinished.Add(del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		onFinished.Remove(del);
	}

	void Update()
	{
		factor += (duration > 0 ? Time.unscaledDeltaTime / duration : 1) * (forward ? 1 : -1);
		bool finished = forward ? factor >= 1 : factor <= 0;
		factor = Mathf.Clamp01(factor);
		OnUpdate(factor);
		if(finished)
		{
			enabled = false;
			foreach(EventDelegate del in onFinished.ToArray())
			{
				del.Execute();
			}
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

// from and to are Euler angles.
public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

// Drives the alpha of the widget on its object.
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		widget.color.a = from + (to - from) * factor;
	}
}
