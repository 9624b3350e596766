/*
 * Writes error lines tagged as "tag: message" to the Unity log.
 */
using UnityEngine;

public static class Trace
{
	public static void Error(string tag, string message)
	{
		Debug.LogError(tag + ": " + message);
	}

	// Only in a debug build.
	public static void DebugError(string tag, string message)
	{
		if(Debug.isDebugBuild)
			Error(tag, message);
	}
}
