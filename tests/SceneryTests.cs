/*
 * Builds each scene by hand after Player.Reset and checks the tank, the airstrike and hunter
 * missiles, the patrol, the screen animations and the GameAnalytics example scripts. Each test
 * steps frames and time, then asserts. MainCamera uses an orthographic size of half the screen
 * height, so one world unit spans one pixel and mouse positions map straight onto world offsets.
 * MissilePrefab is shared by the two missile tests. Body gives the example tests a 3D rigidbody,
 * box collider and renderer.
 */
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	private static Camera MainCamera()
	{
		GameObject camera = Level.Make("Main Camera", null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		Camera cam = camera.AddComponent<Camera>();
		cam.orthographicSize = Screen.height / 2f;
		return cam;
	}

	/// <summary>A missile prefab with its hidden blast, whose clip hides the missile on its second frame and itself on its fourth.</summary>
	private static AirstrikeMissileScript MissilePrefab()
	{
		GameObject missile = new GameObject("Missile");
		missile.AddComponent<BoxCollider>();
		missile.AddComponent<AudioSource>();
		var script = missile.AddComponent<AirstrikeMissileScript>();
		script.BlastAnim = Level.Make("Blast", missile, active: false).AddComponent<tk2dSpriteAnimator>();
		// The four frames at 10 fps hide the missile at 0.1 s and end the blast at 0.3 s, played
		// once.
		script.BlastAnim.clips = new[] { new tk2dSpriteAnimationClip { name = "blast", fps = 10, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once, frames = new[] {
			new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame { eventInfo = "DisbleRenderOfParent" },
			new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame { eventInfo = "AnimationEnded" } } } };
		Player.MakePrefab(missile);
		return script;
	}

	[Fact]
	public void TankTurnsAndFiresOneBulletAPressAndTheMissilesHomeOnTheEnemies()
	{
		Player.Reset();
		Camera cam = MainCamera();
		Level.Button("FireButton", null, "FireButton").transform.position = new Vector3(350, -200, 0);
		GameObject bullet = new GameObject("TankBullet");
		bullet.AddComponent<Rigidbody>();
		GameObject tankObject = Level.Make("Tank");
		// Bullets leave from the Tip, 50 units ahead of the tank along its local x.
		Level.Make("Tip", tankObject).transform.localPosition = new Vector3(50, 0, 0);
		var tank = tankObject.AddComponent<HeroTankScript>();
		tank.cam = cam;
		tank.BulletPrefab = Player.MakePrefab(bullet).AddComponent<Bullet>();
		// Two bullets in all, so the later taps reach the out-of-bullets case.
		tank.maxBullets = 2;
		tank.BULLETSPEED = 10;
		Level.Make("enemyLeft", null, "enemy").transform.position = new Vector3(-300, 100, 0);
		Level.Make("enemyRight", null, "enemy").transform.position = new Vector3(300, 100, 0);
		var strike = Level.Make("Airstrike").AddComponent<AirstrikeScript>();
		Level.Set(strike, "MissilePrefab", MissilePrefab());
		GameObject hunter = Level.Make("Hunter");
		hunter.transform.position = new Vector3(-300, -200, 0);
		GameObject signal = Level.Make("Signal", hunter);
		Level.Set(hunter.AddComponent<HunterMissileMovementScript>(), "SignalAnimator", signal.AddComponent<tk2dSpriteAnimator>());
		Player.Frame();

		// The press is expected to turn the tank to 90 degrees, aiming straight up.
		Input.mousePosition = new Vector3(400, 340, 0);
		Input.SetMouseButton(0, true);
		Player.Frame();
		Assert.Equal(90, tankObject.transform.eulerAngles.z, 3);
		Input.SetMouseButton(0, false);
		Player.Frame();
		Input.mousePosition = new Vector3(750, 40, 0);
		Input.SetMouseButton(0, true);
		// Holding for 0.1 s fires a single bullet. It flies up at BULLETSPEED 10 from y 50, the
		// Tip after the 90 degree turn.
		Player.Run(0.1f);
		Bullet[] shots = (Bullet[])Object.FindObjectsOfType(typeof(Bullet));
		Assert.Single(shots);
		Assert.Equal(10, shots[0].rigidbody.velocity.y, 3);
		Assert.Equal(50, shots[0].transform.position.y, 3);
		Input.SetMouseButton(0, false);
		Player.Frame();
		// Only one more bullet fits under maxBullets 2: the second tap logs "No More Bullets" and
		// the label reads 0.
		Level.Tap(Input.mousePosition);
		Level.Tap(Input.mousePosition);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Bullet)).Length);
		Assert.Contains("No More Bullets", Player.Log);
		Assert.Contains("Bullets : 0", GUI.Labels);

		// launchStrike makes one real missile per enemy-tagged object, two here, plus four to
		// seven dummies whose colliders are off.
		strike.SendMessage("launchStrike");
		var missiles = (AirstrikeMissileScript[])Object.FindObjectsOfType(typeof(AirstrikeMissileScript));
		var real = missiles.Where(m => m.collider.enabled).ToList();
		Assert.InRange(missiles.Length - real.Count, 4, 7);
		Assert.Equal(2, real.Count);
		Assert.True(signal.activeSelf);
		Assert.Equal(-200, hunter.transform.position.y);
		// After 1.6 s there is one real missile on each side, toward the enemies at x -300 and
		// 300, both shrunk below scale 0.2. The hunter's signal is hidden, and the hunter has
		// risen and scaled to between 0.6 and 1.
		Player.Run(1.6f);
		Assert.Equal(new[] { -1, 1 }, real.Select(m => System.Math.Sign(m.transform.position.x)).OrderBy(sign => sign));
		Assert.All(real, m => Assert.InRange(m.transform.localScale.x, 0, 0.2f));
		Assert.False(signal.activeSelf);
		Assert.InRange(hunter.transform.position.y, -190, 100);
		Assert.InRange(hunter.transform.localScale.x, 0.6f, 1);
	}

	[Fact]
	public void DummyMissileBlastsNearItsTargetAndAMissileWhoseTargetIsGoneHides()
	{
		Player.Reset();
		AirstrikeMissileScript prefab = MissilePrefab();
		GameObject target = Level.Make("target"), enemy = Level.Make("enemy", null, "enemy");
		target.transform.position = enemy.transform.position = new Vector3(300, 0, 0);
		AirstrikeMissileScript dummy = prefab.Spawn(Vector3.zero), real = prefab.Spawn(Vector3.zero);
		// A dummy launch turns off the collider; the real missile aims at the enemy-tagged object
		// at the same spot.
		dummy.launchMissile(target, true);
		real.launchMissile(enemy, false);
		Assert.False(dummy.collider.enabled);
		GameObject blast = dummy.BlastAnim.gameObject;
		Player.Run(1);
		float before = dummy.transform.position.x;
		Player.Frame();
		// Once under way, the dummy covers 8 to 8.5 units per frame.
		Assert.InRange(dummy.transform.position.x - before, 8, 8.5f);
		// Up to 300 frames are allowed for the blast to show, which must happen within 30 units of
		// the target.
		for (int frame = 0; frame < 300 && !blast.activeSelf; frame++) Player.Frame();

		Assert.True(blast.activeSelf && dummy.gameObject.activeSelf);
		Assert.InRange(Vector3.Distance(dummy.transform.position, target.transform.position), 0, 30);
		Assert.False(real.BlastAnim.gameObject.activeSelf);
		// At 0.2 s the dummy is hidden with its blast still in the hierarchy; at 0.4 s the blast
		// is off and parented to the dummy again.
		Player.Run(0.2f);
		Assert.False(dummy.gameObject.activeSelf);
		Assert.True(blast.activeInHierarchy);
		Player.Run(0.2f);
		Assert.False(blast.activeSelf);
		Assert.Same(dummy.transform, blast.transform.parent);

		// Launched again from the pool, the dummy blasts again, with its blast on it.
		dummy.transform.position = Vector3.zero;
		dummy.gameObject.SetActive(true);
		dummy.launchMissile(target, true);
		for (int frame = 0; frame < 300 && !blast.activeSelf; frame++) Player.Frame();
		Assert.True(blast.activeSelf);
		Assert.Equal(dummy.transform.position, blast.transform.position);

		Assert.True(real.gameObject.activeSelf);
		// Destroying its target hides the real missile within 0.05 s.
		Object.Destroy(enemy);
		Player.Run(0.05f);
		Assert.False(real.gameObject.activeSelf);
	}

	[Fact]
	public void PatrolMovesByItsOffsetTurnsAtEachEndAndStopsWhenItsEnemyDies()
	{
		Player.Reset();
		Level.Build();
		GameObject body = GameObject.Find("enemy1"), animated = body.GetComponent<Enemy>().animatedEnemy;
		var patrol = body.AddComponent<AnimationController>();
		patrol.enemy = animated;
		animated.AddComponent<tk2dSprite>();
		patrol.anim = animated.AddComponent<tk2dSpriteAnimator>();
		patrol.anim.clips = new[] { new tk2dSpriteAnimationClip { name = "WomenWalk", frames = new[] { new tk2dSpriteAnimationFrame() } } };

		// The expected timeline: at x 300 facing right by 7 s, then flipped to scale -1 at 300 by
		// 11 s, then back at 100 facing right by 14 s with sprite 28.
		Player.Run(7);
		Assert.True(patrol.anim.Playing);
		Assert.Equal(300, body.transform.position.x, 5.0);
		Assert.Equal(1, animated.transform.localScale.x);
		Player.Run(4);
		Assert.Equal(300, body.transform.position.x, 5.0);
		Assert.Equal(-1, animated.transform.localScale.x);
		Player.Run(3);
		Assert.Equal(100, body.transform.position.x, 0.5);
		Assert.Equal(1, animated.transform.localScale.x);
		Assert.Equal(28, animated.GetComponent<tk2dSprite>().spriteId);

		GameObject shot = Level.Make("shot", null, "Bullet");
		shot.AddComponent<Rigidbody2D>();
		shot.AddComponent<BoxCollider2D>();
		// A Bullet-tagged contact kills the enemy; for 16 more seconds it stays at 100 facing
		// right.
		Physics2D.Contact(body, shot);
		Player.Run(16);
		Assert.Equal(100, body.transform.position.x, 0.5);
		Assert.Equal(1, animated.transform.localScale.x);
	}

	[Fact]
	public void MoveAnimationOnStartMovesItsObjectsByTheScreenWorldWidthThenStopsTheParallax()
	{
		Player.Reset();
		var resolution = Level.Make("Root").AddComponent<ScreenResolutionHandler>();
		resolution.left = Level.Make("left").transform;
		resolution.right = Level.Make("right").transform;
		resolution.up = Level.Make("up").transform;
		resolution.down = Level.Make("down").transform;
		// The screen world width is 600, from -300 to 300, so movVector x 0.5 with considerX Yes
		// puts the box at x 300.
		resolution.left.position = new Vector3(-300, 0, 0);
		resolution.right.position = new Vector3(300, 0, 0);
		GameObject box = Level.Make("box"), background = Level.Make("background");
		background.AddComponent<Renderer>();
		var mover = Level.Make("mover").AddComponent<MoveAnimationHandler>();
		mover.animType = MoveAnimationHandler.AnimationType.MoveBy;
		mover.considerX = MoveAnimationHandler.ConsiderX.Yes;
		mover.movVector = new Vector3(0.5f, 0, 0);
		mover.totalTime = 6;
		mover.gameObjsToMov = new[] { box };
		mover.movEndGameObj = background;
		mover.movEndFunction = "stopParallax";
		background.AddComponent<ParallaxHandler>().SPEED = 0.05f;

		Player.Run(4.1f);
		Assert.Equal(300, box.transform.position.x, 0.5);
		Material material = background.renderer.material;
		// The texture offset scrolls at SPEED 0.05 per second: 0.05 × 4.1 = 0.205.
		Assert.InRange(material.GetTextureOffset("_MainTex").x, 0.2f, 0.21f);
		Player.Run(6.5f);
		// After the move ends, stopParallax is expected to freeze the offset between 0.27 and
		// 0.29.
		float stopped = material.GetTextureOffset("_MainTex").x;
		Player.Run(1);
		Assert.Equal(stopped, material.GetTextureOffset("_MainTex").x);
		Assert.InRange(stopped, 0.27f, 0.29f);
	}

	[Fact]
	public void ScaleUpDownAnimationShrinksToItsLowerBoundAndGrowsBack()
	{
		Player.Reset();
		GameObject button = Level.Make("btnRefill");
		button.AddComponent<ScaleUpDownAnimation>();
		Player.Run(0.4f);
		// Scale x is about 0.8 at 0.4 s and back between 1 and 1.1 by 1 s.
		Assert.InRange(button.transform.localScale.x, 0.79f, 0.81f);
		Player.Run(0.6f);
		Assert.InRange(button.transform.localScale.x, 1, 1.1f);
	}

	[Fact]
	public void ASwayingObjectSwaysFromItsOwnAngleAndKeepsItsTilt()
	{
		Player.Reset();
		GameObject logo = Level.Make("Logo");
		logo.transform.localRotation = Quaternion.Euler(20, 0, -5);
		logo.AddComponent<MainSceenObjectRotation>();
		Player.Run(1);
		// DeltaAngle turns 357.5 into -2.5. Starting from z -5, the sway reaches -2.5 after a
		// second and keeps the x tilt of 20.
		Assert.Equal(-2.5f, Mathf.DeltaAngle(0, logo.transform.localEulerAngles.z), 1);
		Assert.Equal(20, logo.transform.localEulerAngles.x, 1);
	}

	private static GameObject Body(string name)
	{
		GameObject go = Level.Make(name);
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<Renderer>();
		return go;
	}

	[Fact]
	public void ExampleBallKeepsItsSpeedScoresOnATargetAndEndsTheGameOnTheFloor()
	{
		Player.Reset();
		GameObject ball = Body("Ball"), target = Body("Target"), floor = Body("Floor"), wall = Body("Wall");
		ball.AddComponent<GA_ExampleBall>().Speed = 5;
		target.AddComponent<GA_ExampleTarget>();
		floor.AddComponent<GA_ExampleFloor>();
		wall.AddComponent<GA_ExampleWall>();
		Player.Frame();
		// The first frame sets the ball falling at about Speed 5; after a second its speed is
		// still 5.
		Assert.InRange(ball.rigidbody.velocity.y, -5, -4.9f);
		Player.Run(1);
		Assert.Equal(5, ball.rigidbody.velocity.magnitude, 3);
		Assert.Equal(Color.gray, wall.renderer.material.color);
		Assert.Equal(Color.yellow, target.renderer.material.color);

		int score = GA_ExampleHighScore.Score;
		// Hitting the target adds 10 and turns it green.
		Physics.Contact(ball, target);
		Assert.Equal(score + 10, GA_ExampleHighScore.Score);
		Assert.Equal(Color.green, target.renderer.material.color);
		// The floor logs the game over with the score, resets the score to 0 and destroys the
		// ball, which compares equal to null a frame later.
		Physics.Contact(ball, floor);
		Assert.Contains("Game over at (0.0, 0.0, 0.0): score " + (score + 10), Player.Log);
		Assert.Equal(0, GA_ExampleHighScore.Score);
		Player.Frame();
		Assert.True(ball == null);
	}

	[Fact]
	public void ExampleTargetScoresOnceDuringItsFlash()
	{
		Player.Reset();
		GameObject ball = Body("Ball"), target = Body("Target"), wall = Body("Wall");
		target.AddComponent<GA_ExampleTarget>();
		Player.Frame();
		int score = GA_ExampleHighScore.Score;
		// A wall hit scores nothing, and a second ball hit 0.4 s into the green flash adds nothing
		// more.
		Physics.Contact(wall, target);
		Assert.Equal(score, GA_ExampleHighScore.Score);
		Physics.Contact(ball, target);
		Player.Run(0.4f);
		Physics.Contact(ball, target);
		Assert.Equal(score + 10, GA_ExampleHighScore.Score);
		Assert.Equal(Color.green, target.renderer.material.color);
		// By 0.6 s the target is yellow again, so the next hit scores another 10.
		Player.Run(0.2f);
		Assert.Equal(Color.yellow, target.renderer.material.color);
		Physics.Contact(ball, target);
		Assert.Equal(score + 20, GA_ExampleHighScore.Score);
	}

	[Fact]
	public void ExampleControllerCapsEachCorrection()
	{
		Player.Reset();
		GameObject board = Body("Board");
		var controller = board.AddComponent<GA_ExampleController>();
		controller.Speed = 5;
		board.rigidbody.velocity = new Vector3(-8, 3, 0);
		Input.SetAxis("Horizontal", 1);
		Player.Frame();
		// With Speed 5 and the axis at 1, x goes from -8 to 2, a step of 10, and then to 5, where
		// it stops at Speed; y stays 3.
		Assert.Equal(new Vector3(2, 3, 0), board.rigidbody.velocity);
		Player.Frame();
		Assert.Equal(new Vector3(5, 3, 0), board.rigidbody.velocity);
	}
}
