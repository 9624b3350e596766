//
// PausePanel
//
// Handdles the events that needs to take place once
// the player pauses the game.
//
using UnityEngine;

public class PausePanel : BasicPanel 
{
	public static PausePanel instance;

	void Awake()
	{
		instance = this;
	}

	// Listeners

	//Called from GameController when the game pauses
	public void GamePaused()
	{
		Show();
		// A time scale of 0 stops scaled timers and WaitForSeconds coroutines until resume sets it
		// back.
		Time.timeScale = 0; // completely freezes the game

		GameEvents.GamePaused();
	}

	//called from GameController when the game resumes from pause
	public void GameResumed()
	{
		Hide();
		Time.timeScale = 1; // sets the timeScale back to 1
	}

	public void ClickedGooglePlayGameServices()
	{
		AchievementsManager.instance.ShowAchievements();
		GameEvents.AchievementsVisited();
	}

	public void ClickedResume()
	{
		GameController.instance.UnpauseGame();
	}

	/// <summary>
	/// Leaving the app pauses the game, but returning does not resume it; the player must press
	/// resume.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if( paused )
		{
			GamePaused();
		}
	}
}
