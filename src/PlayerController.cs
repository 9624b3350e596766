using UnityEngine;

public enum PlayerPosition { Top, Right, Bottom, Left }

/// <summary>
/// Reads taps and swipes: first for the tutorial, then a tap hits the doom meter and a swipe moves
/// the player to that side.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public static PlayerController instance;

	public UIBasicSprite doomMeter;
	public UISprite playerSprite;
	// Index 0 is the widest range bar, 2 the narrowest.
	public GameObject[] rangeBars;
	// Carries the player's Collider and PlayerCollisionDetection.
	public Transform hitArea;
	public float sideDistance = 100f;
	// A touch that moves less than this is a tap.
	public float tapPixels = 20f;

	[HideInInspector] public bool gotTutorialTap;
	[HideInInspector] public bool gotTutorialSwipe;
	[HideInInspector] public PlayerPosition currentPlayerPos;

	bool controlsEnabled;
	Vector3 touchStart;

	// Directions of Top, Right, Bottom and Left.
	static readonly Vector3[] sideDirections = { new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(-1, 0, 0) };

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		MoveTo(PlayerPosition.Bottom);
	}

	public void EnablePlayerControls(bool enable)
	{
		controlsEnabled = enable;
	}

	void Update()
	{
		if(!controlsEnabled)
			return;

		if(Input.GetKeyDown(KeyCode.Space))
			Tap();
		if(Input.GetKeyDown(KeyCode.UpArrow))
			Swipe(PlayerPosition.Top);
		if(Input.GetKeyDown(KeyCode.RightArrow))
			Swipe(PlayerPosition.Right);
		if(Input.GetKeyDown(KeyCode.DownArrow))
			Swipe(PlayerPosition.Bottom);
		if(Input.GetKeyDown(KeyCode.LeftArrow))
			Swipe(PlayerPosition.Left);

		if(Input.GetMouseButtonDown(0))
			touchStart = Input.mousePosition;
		if(Input.GetMouseButtonUp(0))
		{
			// A drag goes the way of its main direction.
			Vector3 drag = Input.mousePosition - touchStart;
			if(Mathf.Abs(drag.x) < tapPixels && Mathf.Abs(drag.y) < tapPixels)
				Tap();
			else if(Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
				Swipe(drag.x > 0 ? PlayerPosition.Right : PlayerPosition.Left);
			else
				Swipe(drag.y > 0 ? PlayerPosition.Top : PlayerPosition.Bottom);
		}
	}

	// Until the tutorial's tap and swipe are both in, input feeds only the tutorial.
	void Tap()
	{
		if(!gotTutorialTap)
			gotTutorialTap = true;
		else if(gotTutorialSwipe)
			GameController.instance.DoomButtonTapped();
	}

	void Swipe(PlayerPosition side)
	{
		if(!gotTutorialTap)
			return;
		if(!gotTutorialSwipe)
			gotTutorialSwipe = true;
		else
			MoveTo(side);
	}

	void MoveTo(PlayerPosition side)
	{
		currentPlayerPos = side;
		playerSprite.spriteName = GameConstants.playerSpriteNames[side];
		hitArea.localPosition = sideDirections[(int)side] * sideDistance;
	}

	// 3 or more shows none.
	public void SetRangeBars(int index)
	{
		for(int i = 0; i < rangeBars.Length; i++)
		{
			rangeBars[i].SetActive(i == index);
		}
	}

	public void SuccessfulHit()
	{
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Button);
	}

	// A hit costs what a missed tap costs.
	public void CollideWithEnemy(Enemy enemy)
	{
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Explode);
		ProjectDoomHud.instance.DamageRange();
	}

	public void GameFinished()
	{
		EnablePlayerControls(false);
	}

	public void GameRestarted()
	{
		MoveTo(PlayerPosition.Bottom);
		EnablePlayerControls(true);
	}
}
