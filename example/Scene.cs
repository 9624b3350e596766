// The game's one scene, built in code as the engine would load it: objects, components and the fields the inspector sets.
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Sets the local position after parenting, so x and y are relative to the parent, or world
	/// coordinates for a root object; z is always 0.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Each component gets a new object of its own, named name.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Go(name, parent).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Added disabled: a tween only advances while enabled, so it waits for a Play call instead of
	/// running from the first frame.
	/// </summary>
	static T Tween<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static void Build()
	{
		Camera camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		// ShakeEffect moves its own transform, so a shake moves the camera and then settles it
		// back where it stood at Awake.
		camera.gameObject.AddComponent<ShakeEffect>();
		GameObject ui = Go("UI Root");
		// The logo is a child of the Splash object, so it disappears when Splash hides itself
		// after showSeconds.
		Label("Logo", Go("Splash", ui).AddComponent<Splash>().gameObject, "SPLASH");
		Add<GameController>("GameController");
		Add<IntroAnimation>("IntroAnimation");
		CurveController curve = Add<CurveController>("CurveController");
		curve.meterSpeedIncrement = .1f;
		curve.doomSweetSpotRange = .3f;
		curve.outOfRangeColor = new Color(1, 0, 0);
		curve.inRangeColor = new Color(0, 1, 0);
		// SpawnController waits baseSpawnDelay times (1 − spawnIncrement) to the power of the doom
		// stage, plus or minus spawnRateVariance: 1.5 s at stage 0, and 1.5 × 0.9 × 0.9 = 1.215 s
		// at stage 2.
		curve.baseSpawnDelay = 1.5f;
		curve.spawnIncrement = .1f;

		SoundManager sound = Add<SoundManager>("SoundManager");
		sound.musicSource = Add<AudioSource>("Music", sound.gameObject);
		// SoundManager plays effects on these four sources in turn, so the fifth effect in a row
		// restarts the first source with its own clip.
		sound.effectSources = Enumerable.Range(1, 4).Select(i => Add<AudioSource>("Effects " + i, sound.gameObject)).ToArray();

		// Four spawn points at the edges, each paired with the opposite one.
		GameObject field = Go("Field");
		SpawnController spawner = field.AddComponent<SpawnController>();
		// Up, right, down and left in index order, the same order as PlayerController's
		// sideDirections, each 300 units from the field's centre.
		Vector3[] edges = { new Vector3(0, 300, 0), new Vector3(300, 0, 0), new Vector3(0, -300, 0), new Vector3(-300, 0, 0) };
		spawner.spawnPoints = new SpawnPoint[4];
		for(int i = 0; i < 4; i++)
		{
			SpawnPoint point = spawner.spawnPoints[i] = Add<SpawnPoint>(((SpawnPosition)i).ToString(), field);
			point.transform.localPosition = edges[i];
			point.spawnPosition = (SpawnPosition)i;
			// SpawnController parents the enemy to the Field and copies this transform's local
			// position onto it, so the enemy appears exactly on the point.
			point.spawnPoint = point.transform;
		}
		for(int i = 0; i < 4; i++)
		{
			// (i + 2) % 4 pairs 0 with 2 and 1 with 3; for example, i = 3 gives 5 % 4 = 1.
			spawner.spawnPoints[i].spawnPair = spawner.spawnPoints[(i + 2) % 4];
		}

		GameObject pool = Go("Enemies");
		pool.AddComponent<EnemyManager>();
		// The pool holds three Bomb objects and two Laser objects; when GetEnemyByType gives null,
		// SpawnController frees the point and skips that spawn.
		foreach(EnemyType type in new[] { EnemyType.Bomb, EnemyType.Bomb, EnemyType.Bomb, EnemyType.Laser, EnemyType.Laser })
		{
			Enemy enemy = Add<Enemy>(type.ToString(), pool);
			enemy.enemyType = type;
			enemy.tag = "Enemy";
			enemy.gameObject.AddComponent<Collider>().radius = 20;
			enemy.sprite = enemy.gameObject.AddComponent<UISprite>();
			enemy.sprite.spriteName = type.ToString();
			// The beam reaches the player's side that the laser faces.
			enemy.beam = Add<UISprite>("Beam", enemy.gameObject);
			enemy.beam.spriteName = "Beam";
			enemy.beam.tag = "Beam";
			// The beam's collider radius is 150, against 20 for the enemy body and 30 for the
			// player's hit area.
			enemy.beam.gameObject.AddComponent<Collider>().radius = 150;
			Hidden(enemy.beam.gameObject);
		}

		GameObject particles = Go("Particles");
		particles.AddComponent<ParticleController>();
		Add<ParticleSystem>("Splatt", particles).main.duration = .5f;
		Add<ParticleSystem>("Splatt (1)", particles).main.duration = .5f;

		PlayerController player = Add<PlayerController>("Player");
		// This is a plain UIBasicSprite, so Program.Show prints it as a fill amount.
		player.doomMeter = Add<UIBasicSprite>("DoomMeter", ui);
		player.playerSprite = Add<UISprite>("Sprite", player.gameObject);
		// Range0 to Range2 use sprites named after themselves; SetRangeBars keeps only the bar at
		// its index active, and index 0 is the widest.
		player.rangeBars = Enumerable.Range(0, 3).Select(i => Add<UISprite>("Range" + i, ui)).Select(s => { s.spriteName = s.name; return s.gameObject; }).ToArray();
		// MoveTo places this child sideDistance (100 by default) from the player toward the chosen
		// side, carrying the radius-30 collider with it.
		player.hitArea = Add<PlayerCollisionDetection>("HitArea", player.gameObject).transform;
		player.hitArea.gameObject.AddComponent<Collider>().radius = 30;

		ProjectDoomHud doomHud = Add<ProjectDoomHud>("DoomHud", ui);
		doomHud.contents = Hidden(Go("Contents", doomHud.gameObject));
		doomHud.scoreLabel = Label("Score", doomHud.contents);
		// Over 0.2 s the score label grows from TweenScale's default scale of 1 to 1.5 in x and y,
		// with z left at 1.
		doomHud.scoreTween = Tween<TweenScale>(doomHud.scoreLabel.gameObject, .2f);
		doomHud.scoreTween.to = new Vector3(1.5f, 1.5f, 1);

		TutorialPanel tutorial = Add<TutorialPanel>("Tutorial", ui);
		// Rotates the tap hint from 0 to 30 degrees about z over one second.
		tutorial.rotTween = Tween<TweenRotation>(Go("Tilt", tutorial.gameObject), 1);
		tutorial.rotTween.gameObject.AddComponent<UISprite>().spriteName = "Tutorial_tap";
		tutorial.rotTween.to = new Vector3(0, 0, 30);
		tutorial.posTween = Tween<TweenPosition>(Go("Hand", tutorial.gameObject), .8f);
		tutorial.posTween.gameObject.AddComponent<UISprite>().spriteName = "Swipe_1";
		tutorial.swipeAnimation = tutorial.posTween.gameObject.AddComponent<UISpriteAnimation>();
		tutorial.swipeAnimation.frames = new[] { "Swipe_1", "Swipe_2", "Swipe_3" };
		// Three frames at 4 per second make one cycle of 0.75 s.
		tutorial.swipeAnimation.framesPerSecond = 4;
		tutorial.keys = Label("Keys", tutorial.gameObject, "ARROW KEYS").gameObject;
		tutorial.spaceBar = Label("SpaceBar", tutorial.gameObject, "SPACE").gameObject;

		GameOverPanel over = Add<GameOverPanel>("GameOver", ui);
		over.contents = Go("Contents", over.gameObject);
		UISprite background = Add<UISprite>("Background", over.contents);
		background.spriteName = "Dark";
		// The dark background fades from alpha 0 to 0.8 over one second; TweenAlpha drives the
		// UISprite on that same object.
		over.dargBgTween = Tween<TweenAlpha>(background.gameObject, 1);
		over.dargBgTween.from = 0;
		over.dargBgTween.to = .8f;
		over.gameOverContents = Go("Results", over.contents);
		over.Line1 = Label("Line1", over.gameOverContents);
		over.Line2 = Label("Line2", over.gameOverContents);
		over.Line3 = Label("Line3", over.gameOverContents);
		over.Line4 = Label("Line4", over.gameOverContents);
		over.Line5 = Label("Line5", over.gameOverContents);
		over.winTitles = new[] { "WORLD SAVED" };
		over.lossTitles = new[] { "KABOOM", "WORLD DESTROYED" };
		over.winMessages = new[] { "THE BUTTON HELD" };
		over.lossMessages = new[] { "TRY AGAIN", "SO CLOSE" };
		over.winShowDelay = 1;
		over.lossShowDelay = 1.5f;

		PausePanel pause = Add<PausePanel>("Pause", ui);
		pause.contents = Label("Paused", pause.gameObject, "PAUSED").gameObject;

		AchievementsManager achievements = Add<AchievementsManager>("Achievements");
		AchievementsPanel panel = achievements.achievementsPanel = Add<AchievementsPanel>("AchievementsPanel", ui);
		// tween is typed UITweener, so its start is set through a cast; the end stays at
		// TweenPosition's default of (0, 0, 0), a slide up from 800 below in 0.3 s.
		panel.tween = Tween<TweenPosition>(panel.gameObject, .3f);
		((TweenPosition)panel.tween).from = new Vector3(0, -800, 0);
		panel.scrollGrid = Add<UIGrid>("Grid", panel.gameObject);
		panel.buttonPool = new AchievementButton[6];
		for(int i = 0; i < 6; i++)
		{
			AchievementButton button = panel.buttonPool[i] = Add<AchievementButton>("Button" + i, panel.gameObject);
			button.achievementName = Label("Name", button.gameObject);
			button.achievementDesc = Label("Description", button.gameObject);
			button.achievementProgress = Label("Progress", button.gameObject);
			button.trophySprite = Add<UISprite>("Trophy", button.gameObject);
			Hidden(button.gameObject);
		}
		AchievementsBanner banner = achievements.achievementsBanner = Add<AchievementsBanner>("AchievementsBanner", ui);
		// Played forward, the banner moves from y 500 down to 300 in 0.3 s.
		banner.bannerTween = Tween<TweenPosition>(banner.gameObject, .3f);
		banner.bannerTween.from = new Vector3(0, 500, 0);
		banner.bannerTween.to = new Vector3(0, 300, 0);
		banner.bannerTitle = Label("Title", banner.gameObject);
		banner.bannerText = Label("Text", banner.gameObject);
		// Each countToComplete is the number its description names, for example 5 for destroying
		// the world 5 times, and displayOrder runs 0 to 5 in list order.
		achievements.achievements = new[]
		{
			new BrinerexAchievement { achieveType = BrinerexAchievementType.SCORE_POINTS, name = "Button masher", description = "Score 10 points in a round", key = "achScore", countToComplete = 10, displayOrder = 0 },
			new BrinerexAchievement { achieveType = BrinerexAchievementType.SAVE_WORLD, name = "Saviour", description = "Save the world", key = "achSave", countToComplete = 1, displayOrder = 1 },
			new BrinerexAchievement { achieveType = BrinerexAchievementType.DESTROY_WORLD, name = "Doomsayer", description = "Destroy the world 5 times", key = "achDestroy", countToComplete = 5, displayOrder = 2 },
			new BrinerexAchievement { achieveType = BrinerexAchievementType.DODGE_BOMBS, name = "Bomb dodger", description = "Dodge 10 bombs", key = "achBombs", countToComplete = 10, displayOrder = 3 },
			new BrinerexAchievement { achieveType = BrinerexAchievementType.DODGE_LASERS, name = "Laser dodger", description = "Dodge 5 lasers", key = "achLasers", countToComplete = 5, displayOrder = 4 },
			new BrinerexAchievement { achieveType = BrinerexAchievementType.SURVIVE_TIME, name = "Survivor", description = "Survive 30 seconds", key = "achTime", countToComplete = 30, displayOrder = 5 },
		};

		Hud hud = Add<Hud>("Hud", ui);
		// These buttons are captioned labels with no click wiring here; the console's click
		// command calls methods by name instead.
		hud.testStuff = Label("DebugButtons", hud.gameObject, "DEBUG").gameObject;
		hud.noAdsButton = Label("NoAds", hud.gameObject, "NO ADS").gameObject;
		hud.goldPlatedButton = Label("Gold", hud.gameObject, "GOLD PLUG").gameObject;
		hud.tutorialButton = Label("HelpVideo", hud.gameObject, "HOW TO PLAY").gameObject;
		hud.winButtons = Go("WinButtons", hud.gameObject);
		Label("Share", hud.winButtons, "SHARE");
		Label("PlayAgain", hud.winButtons, "PLAY AGAIN");
		hud.scoreLabel = Label("Hits", hud.gameObject);
		hud.godRay = Hidden(Add<UISprite>("GodRay", hud.gameObject).gameObject);
		// GetComponent still finds the sprite on the object after it has been deactivated.
		hud.godRay.GetComponent<UISprite>().spriteName = "GodRay";
		hud.loadingPanel = Hidden(Label("Loading", hud.gameObject, "LOADING").gameObject);

		// The plug moves between three markers; its head turns with the tilt.
		UsbController usb = Add<UsbController>("Usb");
		// These markers have no parent, so they sit at world y 3 for the socket and at -5, 1 and 2
		// for start, at-plug and inserted, from bottom to top.
		usb.usbSocket = Go("Socket", null, 0, 3);
		usb.rotatingPiece = Go("PlugHead", usb.gameObject);
		usb.usbStartPos = Go("UsbStart", null, 0, -5);
		usb.usbAtPlugPos = Go("UsbAtPlug", null, 0, 1);
		usb.usbInsertedPos = Go("UsbInserted", null, 0, 2);
		usb.greenLight = usb.usbSocket.AddComponent<Light>();
		usb.usbSuccessSound = Add<AudioSource>("UsbSuccess", usb.gameObject);
		usb.usbSuccessSound.clip = new AudioClip { name = "chime" };
		usb.usbFailSound = Add<AudioSource>("UsbFail", usb.gameObject);
		usb.usbFailSound.clip = new AudioClip { name = "clank" };
		usb.usbRenderer = usb.gameObject.AddComponent<Renderer>();
		usb.goldTexture = new Texture2D { name = "GoldPlug" };

		Add<AdManager>("AdManager");
		BrinerexBanners banners = Add<BrinerexBanners>("HouseBanner", ui);
		banners.bannerTexture = Add<UITexture>("BannerTexture", banners.gameObject);
		banners.bannerTexture.height = 200;
		banners.closeBannerButton = Label("CloseBanner", banners.gameObject, "X").gameObject;
		banners.bannerBorder = Go("Border", banners.gameObject);
		banners.belowBannerObjs = new[] { hud.scoreLabel.transform, doomHud.contents.transform };
		Add<BrinerexVideoManager>("VideoManager");
		Add<BrinerexAdsManager>("AdsManager");
		Add<MoPubManager>("MoPubManager");

		GenericDialog dialog = Add<GenericDialog>("GenericDialog", ui);
		dialog.dialogContents = Go("Contents", dialog.gameObject);
		// The tween moves the contents rather than the dialog object, starting 600 below and
		// ending at the default of (0, 0, 0).
		dialog.positionTween = Tween<TweenPosition>(dialog.dialogContents, .3f);
		dialog.positionTween.from = new Vector3(0, -600, 0);
		dialog.titleLabel = Label("Title", dialog.dialogContents);
		dialog.bodyLabel = Label("Body", dialog.dialogContents);
		dialog.yesButton = Label("Yes", dialog.dialogContents, "YES").gameObject;
		dialog.noButton = Label("No", dialog.dialogContents, "NO").gameObject;
		dialog.okButton = Label("Ok", dialog.dialogContents, "OK").gameObject;
		dialog.cancelButton = Label("Cancel", dialog.dialogContents, "CANCEL").gameObject;
		dialog.blocker = Go("Blocker", dialog.gameObject);

		Dialog message = Add<Dialog>("MessageDialog", ui);
		// type is left at its default, Message, the enum's first value; Dialog.Awake registers
		// each dialog under its type, so each type has one object.
		message.label = Label("Text", message.gameObject);
		Label("Ok", message.gameObject, "OK");
		Dialog settings = Add<Dialog>("SettingsDialog", ui);
		settings.type = Dialog.DialogType.Settings;
		Label("Restore", settings.gameObject, "RESTORE PURCHASES");
		Label("Clear", settings.gameObject, "CLEAR PURCHASES");
		Label("Close", settings.gameObject, "CLOSE");
	}
}
