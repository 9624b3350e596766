/*
 * Runs a tapping round: a meter value bounces between 0 and meterFillTime, and a tap scores only
 * while the value sits inside a window around the midpoint that narrows as currentRangeIndex
 * rises. GameStarted resets state and restarts three coroutines: DoomTimer moves the meter each
 * frame and calls GameController.GameOver once the player dies, DifficultyIncrease raises the
 * stage that speeds the meter, and TimePlayed reports elapsed seconds. DoomTapped and the range
 * methods share currentRangeIndex. Three misses in a row end the run, and five consecutive hits
 * undo one level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DoomMeterAlarm
{
	public float startAfterSeconds;
	public float lastsSeconds;
	[HideInInspector] public bool wasTriggered;
}

public class ProjectDoomHud : BasicPanel 
{
	public static ProjectDoomHud instance;

	//This is the meter itself.
	private UIBasicSprite doomMeter;

	//These are the labels that will flutter up when the meter fills.
	public UILabel scoreLabel;
	public TweenScale scoreTween;

	bool isPaused;
	bool timerPlaying;
	float meterFillTime = 1f;
	/// <summary>
	/// Meter travel direction, +1 while rising and -1 while falling; DoomTimer flips it at each
	/// bound.
	/// </summary>
	int meterDirection = -1;
	float currentMeterAmount = 0;
	bool waitingForFirstClick = true;
	bool tapped;

	[HideInInspector] public string lastTimerString;
	/// <summary>
	/// Mirrors currentPoints at each label update, so the game-over panel can read the final score
	/// after the HUD hides.
	/// </summary>
	[HideInInspector] public int lastTimerValue;

	int currentSeconds;
	int currentPoints;
	int currentStage;

	bool playerAlive;
	bool alarmPlaying;

	float timePlayed;
	int currentRangeIndex;

	int currentAlarmIndex;

	AudioSource alarmAudio;

	int consecutiveTaps = 0;

	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		doomMeter = PlayerController.instance.doomMeter;
		doomMeter.color = CurveController.instance.inRangeColor;
		doomMeter.fillAmount = 0.5f;
		scoreLabel.text = string.Empty;
	}

	IEnumerator DebugTime()
	{
		while( playerAlive )
		{
			Debug.LogError("Time played is " + timePlayed);
			Debug.LogError("Current Meter amount is " + currentMeterAmount + " / " + meterFillTime);
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void GameStarted()
	{
		BrinerexLog.Log("Game Started");
		currentRangeIndex = 0;
		PlayerController.instance.SetRangeBars(currentRangeIndex);

		meterDirection = 1;
		meterFillTime = 1;

		currentMeterAmount = meterFillTime / 2;
		doomMeter.fillAmount = currentMeterAmount;
		doomMeter.color = MeterColor();

		timePlayed = 0;
		currentPoints = 0;
		currentStage = 0;
		currentSeconds = 0;

		waitingForFirstClick = false;
		timerPlaying = true;
		playerAlive = true;
		Show();
		UpdateTimerLabel();

		// Each coroutine is stopped by name before starting, so a restart never leaves a duplicate
		// loop running.
		StopCoroutine("DoomTimer");
		StartCoroutine("DoomTimer");
		
		StopCoroutine("DifficultyIncrease");
		StartCoroutine("DifficultyIncrease");

		StopCoroutine("TimePlayed");
		StartCoroutine("TimePlayed");
	}

	public void GameFinished()
	{	
		scoreLabel.text = string.Empty;

		StopCoroutine("DoomTimer");
		waitingForFirstClick = true;
		doomMeter.fillAmount = 0;

		if( alarmAudio != null )
			alarmAudio.Stop();

		Hide();
	}

	public void ClickedPause()
	{
		GameController.instance.PauseGame();
	}

	public void Pause()
	{
		Hide();
		isPaused = true;
	}

	public void Unpause()
	{
		isPaused = false;
		Show();
	}

	bool IsWithinRange( float floatToCheck, float min, float max ){
		return ( floatToCheck >= min && floatToCheck <= max );
	}

	public bool TappingRange()
	{
		// With a float range of 0.3, half is 0.15, scaled by (3-index)/3: index 0 gives a window
		// of 0.35 to 0.65 at fill time 1, index 1 gives 0.4 to 0.6, index 2 gives 0.45 to 0.55,
		// and index 3 gives a single point.
		float tappingRange = CurveController.instance.doomSweetSpotRange / 2 * (3 - currentRangeIndex) / 3;
		return IsWithinRange( currentMeterAmount, meterFillTime * (0.5f - tappingRange), meterFillTime * (0.5f + tappingRange));
	}

	public void DoomTapped()
	{
		if( !isPaused ) 
		{
			waitingForFirstClick = false;

			if( TappingRange() ) // successful
			{
				currentPoints++;
				consecutiveTaps++;
				// Every fifth consecutive hit widens the window by one level and restarts the
				// streak.
				if (consecutiveTaps >= 5)
				{
					consecutiveTaps = 0;
					IncreaseRange();
				}
				AchievementsManager.instance.IncrementAchievement(BrinerexAchievementType.SCORE_POINTS);
				PlayerController.instance.SuccessfulHit();
				scoreTween.ResetToBeginning();
				scoreTween.Play(true);
			}
			else if( GameController.instance.GameIsRunning() ) // damaged
			{
				consecutiveTaps = 0;
				ShakeEffect.instance.OnShake(0.7f);
				SoundManager.instance.PlaySoundEffect( GameConstants.SOUND_Error );
				DamageRange();
			}
		}
	}

	public void IncreaseRange()
	{
		// Index 0 is the widest window, so the range cannot grow further.
		if( currentRangeIndex <= 0)
			return;

		currentRangeIndex--;
		
		PlayerController.instance.SetRangeBars(currentRangeIndex);
	}

	public void DamageRange()
	{
		currentRangeIndex++;

		PlayerController.instance.SetRangeBars(currentRangeIndex);

		// Level 3 ends the run: PlayerHit only clears playerAlive, and DoomTimer exits its loop on
		// its next frame and calls GameOver.
		if( currentRangeIndex >= 3)
		{
			PlayerHit();
		}
	}

	public void PlayerHit()
	{
		playerAlive = false;
		AchievementsManager.instance.ResetSingleRunAchievements();
		ShakeEffect.instance.OnShake(0.7f);
	}

	public void PauseTimer()
	{
		timerPlaying = false;
	}

	/// <summary>
	/// With DoomTimerSpeedFactor 10, stage 0 and no alarm, the value moves 1 unit per second, so a
	/// sweep of meterFillTime 1 takes one second. An alarm multiplies each step by 1.25.
	/// </summary>
	IEnumerator DoomTimer()
	{
		while( playerAlive )
		{
			if( timerPlaying && !waitingForFirstClick )
			{
				timePlayed += Time.deltaTime;

				doomMeter.fillAmount = currentMeterAmount / meterFillTime;

				float alarmMeterStep = IsAlarmPlaying() ? 1.25f : 1;

				currentMeterAmount += alarmMeterStep * Time.deltaTime * meterDirection * CurveController.instance.DoomTimerSpeedFactor / 10 * (1 + DifficultyModifier());
				UpdateTimerLabel();

				currentSeconds = (int)timePlayed;

				// At alarm index 0 the window is whole seconds 31 to 34; after one increment it
				// moves to 71 to 74, so each window advances the index once.
				if( (currentSeconds > (30 + currentAlarmIndex * 40 )) && (currentSeconds < (35 + currentAlarmIndex * 40 )) && (alarmPlaying == false) )
				{
					currentAlarmIndex++;
				}

				doomMeter.color = MeterColor();

			}

			
			// Clamping and reversing at the bounds makes the value ping-pong between 0 and
			// meterFillTime.
			if( currentMeterAmount < 0 )
			{
				currentMeterAmount = 0;
				meterDirection = 1;
			}
			else if( currentMeterAmount > meterFillTime )
			{
				currentMeterAmount = meterFillTime;
				meterDirection = -1;
			}

			yield return null;
		}

		if( !playerAlive )
		{
			GameController.instance.GameOver();
		}
	}

	public float DifficultyModifier()
	{
		return currentStage * CurveController.instance.meterSpeedIncrement;
	}

	/// <summary>
	/// The stage restarts at 0 and rises after each difficultyIncreaseDelay; stage 2 with an
	/// increment of 0.1 makes the meter 1.2 times faster.
	/// </summary>
	IEnumerator DifficultyIncrease()
	{
		currentStage = 0;
		while( playerAlive )
		{
			yield return new WaitForSeconds( CurveController.instance.difficultyIncreaseDelay );
			currentStage++;
		}
	}

	IEnumerator TimePlayed()
	{
		while( playerAlive )
		{
			yield return new WaitForSeconds(1);
			AchievementsManager.instance.SecondsPlayed(currentSeconds);
		}

		// Reported once, after the player dies and the loop ends.
		GameEvents.TimePlayed(currentSeconds);
	}

	Color MeterColor ()
	{
		if (TappingRange())
		{
			return CurveController.instance.inRangeColor;
		}
		else
		{
			return CurveController.instance.outOfRangeColor;
		}
	}

	IEnumerator TriggerAlarm( float alarmDuration )
	{
		alarmPlaying = true;
		
		alarmAudio = SoundManager.instance.PlaySoundEffect( GameConstants.SOUND_Alarm, alarmDuration );

		yield return new WaitForSeconds( alarmDuration );

		alarmPlaying = false;
		alarmAudio = null;
	}

	void UpdateTimerLabel()
	{
		scoreLabel.text = currentPoints.ToString();
		lastTimerString = scoreLabel.text;
		lastTimerValue = currentPoints;
	}

	public bool IsAlarmPlaying()
	{
		return alarmPlaying;
	}

	public int GetCurrentScore()
	{
		return currentPoints;
	}

	public int GetCurrentStage()
	{
		return currentStage;
	}
}
