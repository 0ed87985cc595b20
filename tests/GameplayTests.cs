/*
 * Plays level 1 through the real splash and scene loading, then drives it with taps, collider
 * contacts, key presses and pauses. It checks Constant's counters, the HUD texts, the panels,
 * achievement progress and the log. Play resets the static game state each test leans on, because
 * those statics keep their values from earlier tests. Fire, EnemyAt, Head and Text reach into the
 * built level by child order and name, and Progress reads progress back through Social. Timed
 * effects need Player.Frame or Player.Run after the action before anything is asserted.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class GameplayTests
{
	/// <summary>Starts the game from the splash, whose managers outlive it, then opens level 1 as the upgrade screen's Next does.</summary>
	private static Level Play(int enemies = 2)
	{
		// Constant's fields are static and keep values from the previous test, so the level
		// number, flags and bullet and kill counters start from known values here.
		Player.Reset();
		Constant.CURRENT_LEVEL = 1;
		Constant.isGamePaused = Constant.comingFromGameplay = false;
		Constant.totalBullets = Constant.totalKilledEnemiesCount = Constant.enemyKilledCountInOneBullet = 0;
		Scenes.Add();
		Level.AddScene(1, enemies);
		Application.LoadLevel(Scenes.Splash);
		// The splash runs for 2.2 seconds so its start-up finishes before the level loads.
		Player.Run(2.2f);
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		Application.LoadLevel("lvl1");
		// Two frames after the load let the new scene's components run before Level.Current and
		// its objects are used.
		Player.Frame();
		Player.Frame();
		return Level.Current;
	}

	private static GameObject Fire(Level level)
	{
		// Returns the last object tagged Bullet, or null when none is found, so a caller passing
		// it to Physics2D.Contact needs the tap to have fired.
		Level.Tap(level.ScreenPoint(level.btnFire.transform.position));
		return GameObject.FindGameObjectsWithTag("Bullet").LastOrDefault();
	}

	/// <summary>
	/// Enemies are picked by their child order under enemyContainer.
	/// </summary>
	private static Enemy EnemyAt(Level level, int index) { return level.enemyContainer.transform.GetChild(index).GetComponent<Enemy>(); }

	private static GameObject Head(Enemy enemy) { return enemy.ragDol.transform.FindChild("head").gameObject; }

	private static string Text(GameObject panel, string name) { return panel.transform.FindChild(name).GetComponent<TextMesh>().text; }

	/// <summary>
	/// Works only when LoadAchievements calls back before it returns, since achievements is read
	/// right after; an id with no loaded entry yields 0, the default double from FirstOrDefault.
	/// </summary>
	private static double Progress(string id)
	{
		IAchievement[] achievements = null;
		Social.LoadAchievements(loaded => achievements = loaded);
		return achievements.Where(a => a.id == id).Select(a => a.percentCompleted).FirstOrDefault();
	}

	private static void BackKey()
	{
		// Press and release both happen before any frame runs; the two frames then let the key
		// handler and whatever it opens run.
		Input.SetKey(KeyCode.Escape, true);
		Input.SetKey(KeyCode.Escape, false);
		Player.Frame();
		Player.Frame();
	}

	[Fact]
	public void ATouchTurnsTheGunAndTheFireButtonShootsFromThePoolUntilTheShotsRunOutAndTheRefillButtonGivesThemBack()
	{
		Level level = Play();
		TextMesh shots = level.txtBullets.GetComponent<TextMesh>();
		// A touch straight above the origin turns the gun top to 90 degrees about z.
		Level.Tap(level.ScreenPoint(new Vector3(0, 100, 0)));
		Assert.Equal(90f, level.topCenter.transform.eulerAngles.z, 3);

		// The gun starts with three shots: after one the HUD shows x2, after three x0, and a
		// fourth tap fires nothing, so totalBullets stays at 3.
		GameObject first = Fire(level);
		Assert.True(first.rigidbody2D.velocity.y > 0);
		Assert.Equal("x2", shots.text);
		Fire(level);
		Fire(level);
		Assert.Equal("x0", shots.text);
		Fire(level);
		Assert.Equal(3, Constant.totalBullets);
		Assert.True(level.refillButton.activeSelf && level.refillButton.GetComponent<ScaleUpDownAnimation>().enabled);

		// After 3 seconds the first bullet is inactive again, and after the refill the same object
		// is fired again, so shots come from a pool.
		Player.Run(3);
		Assert.False(first.activeSelf);
		level.hud.SendMessage("refillBullets");
		Assert.False(level.refillButton.activeSelf);
		Assert.Equal("x 5", shots.text);
		Assert.Same(first, Fire(level));
		Assert.Equal("x2", shots.text);
	}

	/// <summary>
	/// Records only the touch type of the last touch to end; start and move are ignored.
	/// </summary>
	public class Touches : TouchHandler
	{
		public ScreenTouchType ended = ScreenTouchType.TouchNormal;

		protected override void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType) { }

		protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) { }

		protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType) { ended = touchType; }
	}

	[Fact]
	public void ATouchFindsEveryObjectUnderItAndAHeldTouchEndsAsALongOne()
	{
		Level level = Play();
		Assert.Contains(level.btnFire, level.player.GetTouchedGameObjs(level.ScreenPoint(level.btnFire.transform.position)));
		var touches = level.camera.AddComponent<Touches>();
		// With the long-touch time at 0.5 seconds, holding the mouse for 1 second makes the touch
		// end as TouchLong.
		Level.Set(touches, "touchLongTriggTime", 0.5f);
		Input.SetMouseButton(0, true);
		Player.Run(1);
		Input.SetMouseButton(0, false);
		Player.Frame();
		Assert.Equal(TouchHandler.ScreenTouchType.TouchLong, touches.ended);
	}

	[Fact]
	public void ASubGunsShotGunSpreadsItsSideShotsALittleWithAboutTheSameForce()
	{
		Player.Reset();
		Level level = Level.Build();
		GameObject shot = Level.Make("shot");
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<BoxCollider>();
		shot.AddComponent<tk2dSprite>();
		Bullet prefab = Player.MakePrefab(shot).AddComponent<Bullet>();
		var subGun = level.topCenter.transform.FindChild("top1").GetComponent<SubFireScript>();
		Level.Set(subGun, "BulletPrefab", prefab);
		// A child named tip sits 10 units along the sub-gun's x axis before it fires.
		Level.Make("tip", subGun.gameObject).transform.localPosition = new Vector3(10, 0, 0);
		subGun.ShotGunFire();
		// Collects the velocity of every Bullet in the scene, which must be exactly the three
		// shots.
		Vector3[] shots = ((Bullet[])Object.FindObjectsOfType(typeof(Bullet))).Select(b => b.rigidbody.velocity).ToArray();
		Assert.Equal(3, shots.Length);
		// A shot whose |y| is at most half its x stays within about 26.6 degrees of the x axis
		// (tan 26.6° ≈ 0.5), and each speed must lie between 800 and 900.
		Assert.All(shots, v => Assert.InRange(Mathf.Abs(v.y), 0, v.x / 2));
		Assert.All(shots, v => Assert.InRange(v.magnitude, 800, 900));
	}

	[Fact]
	public void ABulletKillsEnemiesByBodyOrHeadAndTheLastKillOpensLevelCompleteAndUnlocksKillAchievements()
	{
		Level level = Play();
		// Starting at 4 kills, the two kills in this test take the total to 6, enough for the kill
		// achievement checked at the end to read 100.
		Constant.totalKilledEnemiesCount = 4;
		AchievementController.SignIn();
		Level.AddTutorial(7);
		Enemy first = EnemyAt(level, 0), second = EnemyAt(level, 1);
		// The second enemy's ragdoll is switched on so its head can be hit.
		second.ragDol.SetActive(true);

		GameObject bullet = Fire(level);
		Physics2D.Contact(bullet, first.gameObject);
		Assert.True(!first.isAlive && first.ragDol.activeSelf && first.blast.activeSelf && !first.animatedEnemy.activeSelf);
		// The same bullet then hits the second enemy's head, counting a head shot and, with two
		// kills from one bullet, one multi-kill.
		Physics2D.Contact(bullet, Head(second));
		Assert.Equal(1, Constant.totalHeadShotsCount);
		Assert.True(PreferenceManager.getHasTutorialPlayed(7));
		Assert.Equal("0", Text(level.hud, "txtZombieCount"));

		// The level-complete panel opens between 2.5 and 3.5 seconds after the last kill.
		Player.Run(2.5f);
		Assert.False(level.levelCompletePanel.activeSelf);
		Player.Run(1);
		Assert.True(level.levelCompletePanel.activeSelf);
		Assert.Equal(1, Constant.multiKillsCount);
		Assert.Equal(100, Progress(AchievementController.A_KILLED5ENERMY));
	}

	[Fact]
	public void AHeadShotAfterABodyShotCountsNoHeadShotADeadEnemyDiesOnlyOnceAndTheFloorKills()
	{
		Level level = Play();
		Enemy enemy = EnemyAt(level, 0);
		enemy.ragDol.SetActive(true);
		GameObject body = enemy.ragDol.transform.FindChild("body").gameObject;
		// The first body hit kills the enemy; the later head hit on the dead enemy counts no head
		// shot, and the repeat body hit no second kill.
		Physics2D.Contact(Fire(level), body);
		GameObject bullet = Fire(level);
		Physics2D.Contact(bullet, Head(enemy));
		Physics2D.Contact(bullet, body);
		Assert.Equal(0, Constant.totalHeadShotsCount);
		Assert.Equal(1, Constant.totalKilledEnemiesCount);
		Assert.Equal("1", Text(level.hud, "txtZombieCount"));

		// A contact between a plain collider named floor and the second enemy counts as that
		// enemy's kill.
		GameObject floor = Level.Make("floor");
		floor.AddComponent<BoxCollider2D>();
		Physics2D.Contact(floor, EnemyAt(level, 1).gameObject);
		Assert.Equal(2, Constant.totalKilledEnemiesCount);
	}

	[Fact]
	public void AKilledCivilianOpensTheLevelFailPanelWithTheHeadShotsAndMultiKillsAndRetryReloadsTheLevel()
	{
		// Three enemies, so the two kills leave one alive and the level is not complete when the
		// civilian is shot.
		Level level = Play(3);
		Civilian civilian = Level.AddCivilian(level.root, "civilian", new Vector3(-100, 0, 0));
		Enemy second = EnemyAt(level, 1);
		second.ragDol.SetActive(true);
		GameObject bullet = Fire(level);
		Physics2D.Contact(bullet, EnemyAt(level, 0).gameObject);
		Physics2D.Contact(bullet, Head(second));
		Physics2D.Contact(Fire(level), civilian.gameObject);
		Assert.True(level.levelFailPanel.activeSelf && civilian.blast.activeSelf);

		// After 2 seconds the fail panel shows the one head shot and one multi-kill made by the
		// first bullet.
		Player.Run(2);
		Assert.Equal("1", Text(level.levelFailPanel, "headShots"));
		Assert.Equal("1", Text(level.levelFailPanel, "multikills"));
		level.levelFailPanel.SendMessage("onRetryPressed");
		Player.Frame();
		// Retry reloads lvl1 and builds a new Level rather than reusing the old one.
		Assert.NotSame(level, Level.Current);
		Assert.Equal("lvl1", Application.loadedLevelName);
	}

	[Fact]
	public void ABlastOnTheHeroOrAnEscapedPrisonerFailsTheLevelButNoFailOpensOverACompletedLevel()
	{
		Level level = Play(1);
		// First case: a shot barrel with impact radius 50 and a 1-second delay, touched against
		// the hero after 1.2 seconds, fails the level.
		GameObject hero = Level.Make("hero", level.root, "Hero");
		hero.AddComponent<BoxCollider2D>();
		GameObject barrel = Level.Make("barrel", level.root);
		barrel.AddComponent<CircleCollider2D>();
		var explosive = barrel.AddComponent<Explosive>();
		explosive.rediousOfImpact = 50;
		explosive.explodeTime = explosive.delayBeforeExplode = 1;
		Physics2D.Contact(Fire(level), barrel);
		Player.Run(1.2f);
		Physics2D.Contact(barrel, hero);
		Assert.True(level.levelFailPanel.activeSelf);
		level.levelFailPanel.SendMessage("onBackPressed");
		Player.Frame();
		Assert.Equal(Constant.SceneNames.MainMenu, Application.loadedLevelName);

		// Second case: a shot opens the gate, and 6.1 seconds later the prisoner, given a Run
		// clip, has escaped and the level fails.
		level = Play(1);
		Enemy prisoner = Level.AddEnemy(level.root, "prisoner", new Vector3(-100, 0, 0));
		var dance = Level.Make("t1", prisoner.gameObject).AddComponent<tk2dSpriteAnimator>();
		dance.clips = new[] { new tk2dSpriteAnimationClip { name = "Run" } };
		GameObject gate = Level.Make("gate", level.root);
		gate.AddComponent<BoxCollider2D>();
		gate.AddComponent<tk2dSpriteAnimator>();
		var opener = gate.AddComponent<OpenGateScript>();
		opener.dancingPrisoner = prisoner.gameObject;
		opener.moveAbleSlidesList = new MoveAbleSlide[0];
		Player.Frame();
		Physics2D.Contact(Fire(level), gate);
		Player.Run(6.1f);
		Assert.True(level.levelFailPanel.activeSelf);

		// Third case: a piece of the killed enemy's ragdoll touching the civilian leaves it alive;
		// once the complete panel is up after 3.5 seconds, spikes kill the civilian without
		// opening the fail panel.
		level = Play(1);
		Civilian civilian = Level.AddCivilian(level.root, "civilian", new Vector3(-100, 0, 0));
		Physics2D.Contact(Fire(level), EnemyAt(level, 0).gameObject);
		Physics2D.Contact(EnemyAt(level, 0).ragDol.transform.GetChild(0).gameObject, civilian.gameObject);
		Assert.True(civilian.isAlive);
		Player.Run(3.5f);
		GameObject spikes = Level.Make("spikes", level.root, "Spikes");
		spikes.AddComponent<BoxCollider2D>();
		Physics2D.Contact(spikes, civilian.gameObject);
		Assert.False(civilian.isAlive);
		Assert.True(level.levelCompletePanel.activeSelf);
		Assert.False(level.levelFailPanel.activeSelf);
	}

	[Fact]
	public void ABubbleShotTrapsACivilianAndMarksTheTutorialOfItsOwnLevelPlayed()
	{
		Level level = Play();
		Level.AddTutorial(6);
		Civilian civilian = Level.AddCivilian(level.root, "civilian", new Vector3(-100, 0, 0));
		// The bubble gun's bullet prefab gets an inactive balloon, which the shot brings out as
		// the BaloonShot object found below.
		level.player.gunType = Constant.Guns.BubbleGun;
		GameObject balloon = Level.Make("balloon", level.root, active: false);
		balloon.AddComponent<BoxCollider2D>();
		level.topCenter.GetComponent<BaloonGun>().BulletPrefab.baloonShot = balloon;
		Fire(level);
		Physics2D.Contact(GameObject.FindWithTag("BaloonShot"), civilian.gameObject);
		Assert.True(PreferenceManager.getHasTutorialPlayed(6));
		Assert.True(civilian.ragdoll.activeSelf);
		Assert.False(PreferenceManager.getHasTutorialPlayed(1));
	}

	[Fact]
	public void PauseStopsTheGameAndItsFireButtonResumeStartsThemAndLeavingTheAppSchedulesTheFuelNotification()
	{
		Level level = Play();
		level.hud.SendMessage("onPausePressed");
		Player.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(level.pausePanel.activeSelf);
		// While paused a fire tap shoots nothing; after resume the same tap shoots one.
		Fire(level);
		Assert.Equal(0, Constant.totalBullets);
		level.pausePanel.SendMessage("onResumePressed");
		Player.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(level.pausePanel.activeSelf);
		Fire(level);
		Assert.Equal(1, Constant.totalBullets);

		// 300 seconds to notify appears as 300000 in the appExit call, the value times 1000.
		Constant.timeToNotify = 300;
		Player.Pause(true);
		Assert.Contains("Android: com.velmevo.fuelPushManager.MainActivity.appExit(300000, 600, , , )", Player.Log);
		Player.Pause(false);
		Assert.Contains("Android: com.velmevo.fuelPushManager.MainActivity.StopService()", Player.Log);
		// Two more pause-resume cycles must bring the game_resume lines to exactly two in all.
		for (int i = 0; i < 2; i++)
		{
			Player.Pause(true);
			Player.Pause(false);
		}
		Assert.Equal(2, Player.Log.Count(line => line == "showing PH tag : game_resume"));
	}

	[Fact]
	public void TheBackKeyStepsBackFromEachScreen()
	{
		Level level = Play();
		BackKey();
		Assert.True(level.pausePanel.activeSelf);
		Assert.Equal(Constant.Scenes.GamePause, Constant.Current_Scene);
		BackKey();
		Assert.False(level.pausePanel.activeSelf);
		level.hud.SendMessage("SwtichGunButtonPressed");
		BackKey();
		Assert.False(level.storeScenePanel.activeSelf);

		// Empty scenes are registered under these names so the back key can load them.
		foreach (string scene in new[] { Constant.SceneNames.Level_Select, Constant.SceneNames.UpgradeScene, Constant.SceneNames.Store })
			Player.AddScene(scene, () => { });
		// Each pair is a screen state and the scene the back key must load from it.
		var steps = new[]
		{
			(Constant.Scenes.LevelFail, Constant.SceneNames.Level_Select),
			(Constant.Scenes.Store, Constant.SceneNames.UpgradeScene),
			(Constant.Scenes.UpgradeScene, Constant.SceneNames.Level_Select),
			(Constant.Scenes.LevelSelect, Constant.SceneNames.MainMenu),
			(Constant.Scenes.EpisodeSelect, Constant.SceneNames.MainMenu),
		};
		foreach ((Constant.Scenes from, string to) in steps)
		{
			Constant.Current_Scene = from;
			Player.Log.Clear();
			BackKey();
			Assert.Contains("Loaded level " + to, Player.Log);
		}
		// Back on the main menu quits the app and also schedules the appExit notification.
		Constant.Current_Scene = Constant.Scenes.MainMenu;
		BackKey();
		Assert.Contains("Application.Quit", Player.Log);
		Assert.Contains(Player.Log, line => line.Contains("MainActivity.appExit"));
	}

	[Fact]
	public void TheGunPanelBuysAGunWithGoldThenTakesItIntoUse()
	{
		Level level = Play();
		AchievementController.SignIn();
		var guns = level.purchasePanel.GetComponent<PurchaseGunScript>();
		level.hud.SendMessage("SwtichGunButtonPressed");
		Assert.True(level.storeScenePanel.activeSelf);
		// Without gold the buy opens the dialog panel; with 20 gold added the shotgun costs 10,
		// leaving 10, and its button turns to USE.
		level.purchasePanel.SendMessage("shotGun");
		Assert.True(level.dialogPanel.activeSelf);

		PreferenceManager.addGameGold(20);
		level.hud.SendMessage("SwtichGunButtonPressed");
		level.purchasePanel.SendMessage("shotGun");
		Assert.Equal(10, PreferenceManager.GetGameGold());
		Assert.Equal("USE", guns.shotGunBtnText.text);
		Assert.Equal(100, Progress(AchievementController.FIRST_GUN_BOUGHT));

		// Pressing the bought gun's button again takes it into use: gun type, sprites and bullet
		// text change and the store closes back to gameplay.
		level.purchasePanel.SendMessage("shotGun");
		Assert.Equal(Constant.Guns.ShotGun, level.player.gunType);
		Assert.Equal(10, level.selectedGun.GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(31, level.btnFire.GetComponent<tk2dSprite>().spriteId);
		Assert.Equal("3", level.txtBullets.GetComponent<TextMesh>().text);
		Assert.False(level.storeScenePanel.activeSelf);
		Assert.Equal(Constant.Scenes.Gameplay, Constant.Current_Scene);
	}

	[Fact]
	public void TheAchievementsButtonSignsInThenShowsTheProgressReportedSince()
	{
		Play();
		GameObject topBar = Level.Make("TopBar");
		topBar.AddComponent<TopBarScript>();
		// This unlock comes before sign-in and leaves no progress behind, as the last assert
		// shows.
		AchievementController.UnlockAchievement(AchievementController.A_KILLEDFIRSTENERMY);
		// The first press signs in; the second, after two more reports, shows achievements, logged
		// with a count of 2.
		topBar.SendMessage("OnAchievemtsPressed");
		Assert.True(Social.localUser.authenticated);

		AchievementController.UnlockAchievement(AchievementController.FIRST_GUN_BOUGHT);
		AchievementController.UnlockIncrementalAchievement(AchievementController.A_KILLED5ENERMY, 40);
		topBar.SendMessage("OnAchievemtsPressed");
		Assert.Contains("PlayGamesPlatform: achievements shown (2)", Player.Log);
		Assert.Equal(40, Progress(AchievementController.A_KILLED5ENERMY));
		Assert.Equal(0, Progress(AchievementController.A_KILLEDFIRSTENERMY));
	}
}
