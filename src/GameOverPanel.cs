//
// GameOverPanel
//
// Handles the event that the player has won or lost using
// the fail or success panels. Also handles the player pressing
// any button on the panel.
//
using UnityEngine;

public class GameOverPanel : BasicPanel 
{
	/// <summary>
	/// Singleton reference that Awake assigns, so other code can reach the panel without a scene
	/// lookup.
	/// </summary>
	public static GameOverPanel instance;

	// For the screen information labels
	public UILabel Line1;
	public UILabel Line2;
	public UILabel Line3;
	public UILabel Line4;
	public UILabel Line5;

	public string[] winTitles;
	public string[] lossTitles;
	/// <summary>
	/// Filled with the achievement count and an "S" only when the count exceeds one, so 3 gives "3
	/// TIMES", while 1 or 0 gives "1 TIME" or "0 TIME".
	/// </summary>
	const string countTemplate = "{0} TIME{1}";
	public string[] winMessages;
	public string[] lossMessages;

	public float winShowDelay;
	public float lossShowDelay;

	/// <summary>
	/// PlayerPrefs key for the best score, read with a default of 0, so any positive first score
	/// becomes the record.
	/// </summary>
	const string HIGH_SCORE_PARAM = "hSKey";

	/// <summary>
	/// True only after ShowContents runs, so Space cannot restart the game during the delayed
	/// fade-in; ClickedPlayAgain clears it again.
	/// </summary>
	public bool canReset;

	public TweenAlpha dargBgTween;

	public GameObject gameOverContents;

	/// <summary>
	/// Counts finished games; at 4 or more, an interstitial is shown and the count resets only if
	/// one is available, otherwise counting continues until one is ready.
	/// </summary>
	public int deathCount;

	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		deathCount = 0;
	}

	void Update()
	{
		if( canReset )
		{
			if( Input.GetKeyDown(KeyCode.Space) )
			{
				ClickedPlayAgain();
				canReset = false;
			}
		}
	}

	public void GameStarted()
	{
		Hide();
	}

	// gets the response from the panel
	public void GameFinished( bool won )
	{
		// Chooses the achievement count, title and message pools and reveal delay by outcome; only
		// the loss branch raises GameEvents.GameFinished.
		int achiveCount = 0;
		string[] titles = null;
		string[] messages = null;
		float delay = 0.0f;
		if( won ) // show win screen
		{
			achiveCount = AchievementsManager.instance.GetAchievementCount(BrinerexAchievementType.SAVE_WORLD, 0);
			titles = winTitles;
			messages = winMessages;
			delay = winShowDelay;
			Line4.text = "SCORE " + ProjectDoomHud.instance.lastTimerString;
		}
		else if( !won ) // show lose screen
		{
			achiveCount = AchievementsManager.instance.GetAchievementCount(BrinerexAchievementType.DESTROY_WORLD, 0);
			titles = lossTitles;
			messages = lossMessages;
			delay = lossShowDelay;
			Line4.text = "SCORE " + ProjectDoomHud.instance.lastTimerString;
			GameEvents.GameFinished();
		}

		// The stored best is written before Line5 reads it, so the BEST line already shows a new
		// record.
		if ( ProjectDoomHud.instance.lastTimerValue > PlayerPrefs.GetInt(HIGH_SCORE_PARAM, 0) ) {
			Debug.LogError("New high score obtained: " + ProjectDoomHud.instance.lastTimerValue);
			PlayerPrefs.SetInt(HIGH_SCORE_PARAM, ProjectDoomHud.instance.lastTimerValue);
			GameEvents.PointsScored();
		}

		Line5.text = "BEST " + PlayerPrefs.GetInt(HIGH_SCORE_PARAM, 0);

		// Both pools must be non-empty; the int overload of Random.Range excludes its upper bound,
		// so indices run from 0 to Length-1.
		Line1.text = titles[Random.Range(0, titles.Length)];
		Line2.text = string.Format(countTemplate, achiveCount, achiveCount > 1 ? "S" : string.Empty);
		Line3.text = messages[Random.Range(0, messages.Length)];
		
		// Trigger the ShowContents to be executed in seconds( delay value coming from the respective panel )
		Show();
		// The background tween is rewound and given the same delay, so its fade ends as
		// ShowContents reveals the contents.
		dargBgTween.ResetToBeginning();
		dargBgTween.duration = delay;
		dargBgTween.Play(true);

		Invoke("ShowContents", delay);
		
		deathCount++;
		
		if (deathCount >= 4 && BrinerexAdsManager.Instance.HasInterstitial()) {
			deathCount = 0;
			BrinerexAdsManager.Instance.ShowInterstitial();
		}
	}

	void ShowContents()
	{
		gameOverContents.SetActive(true);
		canReset = true;
	}

	/// <summary>
	/// Deactivating the contents here means the next Show keeps them hidden until the delayed
	/// ShowContents call.
	/// </summary>
	protected override void OnHide()
	{
		gameOverContents.SetActive(false);
	}
	
	public void ClickedPlayAgain()
	{
		canReset = false;
		PlayerController.instance.GameRestarted();
		GameController.instance.StartGame(false);
		GameEvents.GameStarted();
	}

	public void ClickedAchievements()
	{
		AchievementsManager.instance.ShowAchievements();
	}
}
