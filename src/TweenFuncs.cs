/// <summary>
/// Easing curves over 0..1.
/// </summary>
public static class TweenFuncs
{
	public static float Linear(float t)
	{
		return t;
	}

	public static float EaseIn(float t)
	{
		return t * t;
	}
}
