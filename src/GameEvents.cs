/*
 * Thin wrappers that report feature use and player progression to Yerdy.
 */
using UnityEngine;

public static class GameEvents  {

	public static void GameStarted()
	{
		Yerdy.LogFeatureUse ("Game Started");
	}

	public static void GameFinished()
	{
		Yerdy.LogFeatureUse ("Game Finished");
	}

	public static void GamePaused()
	{
		Yerdy.LogFeatureUse ("Game Paused");
	}

	public static void ButtonPushed()
	{
		Yerdy.LogFeatureUse ("Button Pushed");
	}

	public static void AchievementsVisited()
	{
		Yerdy.LogFeatureUse ("Achievements Visited");
	}

	/// <summary>
	/// Starts the Time Played progression, then logs one milestone per threshold reached. For
	/// example, 40 seconds logs 5, 15 and 30 seconds.
	/// </summary>
	public static void TimePlayed(int seconds)
	{
		Yerdy.StartPlayerProgression ("Time Played", "1 second");
		for (int i = 0; i < GameConstants.playerTimesBucket.Length; i++) {
			int achievement = GameConstants.playerTimesBucket [i];
			if (seconds >= achievement) {
				Yerdy.LogPlayerProgression("Time Played",achievement.ToString()+" seconds");			
			}
		}
	}

	public static void PointsScored()
	{
		// Reads the integer stored under hSKey (0 if absent) and logs every points threshold at or
		// below it. For example, 60 logs 5 through 50 points.
		int score = PlayerPrefs.GetInt("hSKey",0);
		Yerdy.StartPlayerProgression ("Points Scored", "1 point");
		for (int i = 0; i < GameConstants.playerPointsBucket.Length; i++) {
			int achievement = GameConstants.playerPointsBucket [i];
			if (score >= achievement) {
				Yerdy.LogPlayerProgression("Points Scored",achievement.ToString()+" points");			
			}
		}
	}
}
