/*
 * Singleton that sequences a round. After the splash is dismissed it runs the tutorial (a tap,
 * then a swipe) and waits for the doom button tap. Then StartGame starts the HUD, spawning and
 * sound. GameWon and GameOver each end the round only once, guarded by the running flag, and a win
 * also increments the stored player level. Pause and unpause forward to the HUD, the pause panel
 * and the player controls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	public static GameController instance;

	private bool running;
	private bool firstPlay;

	public bool waitingForTap = true;

	private void Awake()
	{
		instance = this;
	}

	void Start()
	{
		firstPlay = true;
		GameOverPanel.instance.Hide();
		PausePanel.instance.Hide();

		PlayerController.instance.EnablePlayerControls(false);
		// The tutorial begins only when Splash raises onSplashDismissed, and controls stay
		// disabled until then.
		Splash.onSplashDismissed += SplashDismissed;

	}

	void SplashDismissed()
	{
		StartCoroutine(StartTutorial());
	}

	public IEnumerator StartTutorial()
	{
		TutorialPanel.instance.Activate();
		PlayerController.instance.EnablePlayerControls(true);
		// Polls once per frame until PlayerController reports the tap, then does the same for the
		// swipe.
		while(!PlayerController.instance.gotTutorialTap){
			yield return null;
		}

		TutorialPanel.instance.SwitchToSwipe();

		while(!PlayerController.instance.gotTutorialSwipe){
			yield return null;
		}
		TutorialPanel.instance.gameObject.SetActive(false);
		yield return new WaitForSeconds(.7f);
		ReadyToStart();
	}

	public void ReadyToStart()
	{
			SoundManager.instance.PlayMusic ();
			PlayerController.instance.EnablePlayerControls (true);
			// Started by name. Its loop runs until DoomButtonTapped clears waitingForTap, which
			// starts out true.
			StartCoroutine ("WaitForTap");
	}

	IEnumerator WaitForTap()
	{
		while(waitingForTap){
			yield return null;
		}
		StartGame(false);
	}

	IEnumerator WaitForPoint()
	{
		while (ProjectDoomHud.instance.GetCurrentScore() == 0)
			yield return null;
		firstPlay = false;
		StartGame(true);
	}

	public void StartGame(bool isFirstPlay = false)
	{
		ProjectDoomHud.instance.GameStarted();
		GameOverPanel.instance.GameStarted();
		PlayerController.instance.EnablePlayerControls(true);
		SpawnController.instance.StartSpawningEnemies();
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Alarm);
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Meter);
		SoundManager.instance.PlayMusic();
		running = true;
	}

	public void GameWon()
	{
		// Whichever of GameWon or GameOver runs first clears running, so any later end call in the
		// same round does nothing.
		if (running) {
			running = false;
			AchievementsManager.instance.IncrementAchievement(BrinerexAchievementType.SAVE_WORLD);
			SpawnController.instance.StopSpawning();
			ProjectDoomHud.instance.GameFinished();
			GameOverPanel.instance.GameFinished(true);
			PlayerController.instance.GameFinished();
			SoundManager.instance.TurnMusicOn(false);
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Victory);
			// The level is 0 when unset, so the first win stores 1. Save writes it to disk
			// immediately.
			int currLevel = PlayerPrefs.GetInt(GameConstants.PLAYER_LEVEL_PARAM,0);
			currLevel++;
			PlayerPrefs.SetInt(GameConstants.PLAYER_LEVEL_PARAM,currLevel);
			PlayerPrefs.Save();
		}
	}

	public void GameOver()
	{
		if (running) {
			running = false;
			AchievementsManager.instance.IncrementAchievement(BrinerexAchievementType.DESTROY_WORLD);
			SpawnController.instance.StopSpawning();
			ProjectDoomHud.instance.GameFinished();
			GameOverPanel.instance.GameFinished(false);
			PlayerController.instance.GameFinished();
			SoundManager.instance.TurnMusicOn(false);
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Defeat);
		}
	}

	private void incrementCounter(string key)
	{
		int c = PlayerPrefs.GetInt(key, 0);
		PlayerPrefs.SetInt(key, c + 1);
	}

	public void PauseGame()
	{
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Click);
		ProjectDoomHud.instance.Pause();
		PausePanel.instance.GamePaused();
		PlayerController.instance.EnablePlayerControls(false);
	}

	public void UnpauseGame()
	{
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Click);
		ProjectDoomHud.instance.Unpause();
		PausePanel.instance.GameResumed();
		PlayerController.instance.EnablePlayerControls(true);
	}

	public void DoomButtonTapped()
	{
		// Clearing the flag releases the WaitForTap loop. Every tap is also forwarded to the HUD.
		waitingForTap = false;
		ProjectDoomHud.instance.DoomTapped();
	}

	public bool GameIsRunning()
	{
		return running;
	}
}
