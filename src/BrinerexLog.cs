/*
 * Wraps Unity's Debug logging so logs, warnings and errors can all be silenced by one static flag.
 */
using UnityEngine;

public static class BrinerexLog
{
	private static bool loggingEnabled = true;

	public static void Log(string message)
	{
		if(loggingEnabled)
			Debug.Log(message);
	}

	public static void LogError(string message)
	{
		if(loggingEnabled)
			Debug.LogError(message);
	}

	public static void LogWarning(string message)
	{
		if(loggingEnabled)
			Debug.LogWarning(message);
	}
}
