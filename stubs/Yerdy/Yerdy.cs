// Stand-in for the Yerdy analytics and messaging SDK: it writes what it would send; no message server is here.
using System;

public static class Yerdy
{
	public static bool ShouldShowAnotherMessageAfterUserCancel;

	public static void LogFeatureUse(string feature)
	{
		Console.WriteLine("[Yerdy] feature use: " + feature);
	}

	public static void StartPlayerProgression(string category, string milestone)
	{
		Console.WriteLine("[Yerdy] progression start: " + category + ", " + milestone);
	}

	public static void LogPlayerProgression(string category, string milestone)
	{
		Console.WriteLine("[Yerdy] progression: " + category + ", " + milestone);
	}

	public static bool IsMessageAvailable(string placement)
	{
		return false;
	}

	public static void ShowMessage(string placement)
	{
		Console.WriteLine("[Yerdy] message shown: " + placement);
	}
}

public static class YerdyCallbacks
{
	// Raised by nothing without the server.
	public static Action YerdyConnected;
}
