/*
 * Drives the level props through play scenarios and checks the state they leave behind. Each test
 * either loads a numbered level through Load or resets the Player and builds its objects by hand.
 * It then steps frames and time with Player.Frame and Player.Run, fires contacts with
 * Physics2D.Contact, and asserts on the objects. The private builders at the end assemble the
 * component graphs the props need. AddGrenade reuses AddExplosive, so grenades and the oil barrel
 * share one blast setup and its 0.5 s delay.
 */
using UnityEngine;
using Xunit;

public class PropsTests
{
	[Fact]
	public void ABulletSetsOffAnOilBarrelWhoseBlastKillsTheEnemyBesideIt()
	{
		Level level = Load(1);
		GameObject barrel = Level.Body("OilBarrel");
		barrel.AddComponent<SpriteRenderer>();
		var oil = barrel.AddComponent<OilBarrel>();
		// The barrel waits half a second after the hit: the asserts below expect its explosive
		// still hidden at 0.4 s and the barrel stripped by 0.6 s.
		oil.delayBeforeExplode = 0.5f;
		// The explosive starts as a hidden child of the barrel; once it goes off it is expected to
		// be unparented, with its own blast shown.
		Explosive explosive = oil.explosive = AddExplosive(barrel);
		Player.Frame();

		// The tap on the fire button's screen point fires a bullet, which the next line finds by
		// its Bullet tag.
		Level.Tap(level.ScreenPoint(level.btnFire.transform.position));
		Physics2D.Contact(GameObject.FindGameObjectWithTag("Bullet"), barrel);
		Player.Run(0.4f);
		Assert.False(explosive.gameObject.activeSelf);
		Player.Run(0.2f);
		Assert.Null(barrel.rigidbody2D);
		Assert.False(barrel.GetComponent<SpriteRenderer>().enabled);
		Assert.True(explosive.blast.activeSelf && explosive.transform.parent == null);

		Player.Run(0.5f);
		// A further half second on, the blast collider's radius is expected at 10.5, with
		// AddExplosive having set rediousOfImpact to 50.
		Assert.Equal(10.5f, explosive.GetComponent<CircleCollider2D>().radius);
		Physics2D.Contact(explosive.gameObject, FirstEnemy(level).gameObject);
		Assert.False(FirstEnemy(level).isAlive);
		// One enemy is expected to stay alive after the blast kills the first.
		Assert.Equal(1, Constant.AliveEnemyCount);
		Player.Run(1f);
		// UnityEngine.Object converts to false once destroyed, so this checks that the explosive
		// is gone within one more second.
		Assert.False(explosive);
	}

	[Fact]
	public void TheLevelTwoTutorialShowsItsStepsUntilAnEnemysBalloonIsPopped()
	{
		Player.Reset();
		TutorialHandler tutorial = null;
		Enemy hanging = null;
		// Each load of lvl2 runs this builder, which assigns the tutorial and the enemy the test
		// asserts on.
		Player.AddScene("lvl2", () =>
		{
			Level.Current = Level.Build();
			tutorial = AddTutorial(2, 2);
			// The enemy hangs at y 100 from the balloon, so its parent is the balloon that the
			// shot below pops.
			hanging = Level.AddEnemy(AddBalloon().gameObject, "hanging", new Vector3(0, 100, 0));
		});
		Application.LoadLevel("lvl2");
		Player.Frame();
		TextMesh text = Level.Text("text", tutorial.transform.FindChild("step1").gameObject);
		text.text = "Tap";
		// With time 0.3 the text is typed out: one frame shows "T" and 0.1 s more shows "Ta".
		text.gameObject.AddComponent<TutorialText>().time = 0.3f;
		Player.Frame();
		Assert.True(tutorial.tutorialPanel.activeSelf);
		Assert.Equal("T", text.text);
		Player.Run(0.1f);
		Assert.Equal("Ta", text.text);

		// Switching guns advances the tutorial to step 2; reset() is then expected to bring back
		// step1's text with step2 hidden.
		Level.Current.hudScript.SwtichGunButtonPressed();
		Assert.Equal(2, tutorial.getCurrentStep());
		tutorial.reset();
		Assert.True(text.gameObject.activeInHierarchy && !tutorial.transform.FindChild("step2").gameObject.activeSelf);
		// Popping the balloon the enemy hangs from records level 2's tutorial as played and hides
		// the handler.
		Physics2D.Contact(Shot(Level.Current), hanging.transform.parent.gameObject);
		Assert.True(PreferenceManager.getHasTutorialPlayed(2));
		Assert.False(tutorial.gameObject.activeSelf);

		// The second load is expected to keep the panel hidden, because level 2's tutorial is now
		// recorded as played.
		Application.LoadLevel("lvl2");
		Player.Frame();
		Player.Frame();
		Assert.False(tutorial.tutorialPanel.activeSelf);
	}

	[Fact]
	public void ABubbleTrapsAndLiftsWhatItHitsUntilABulletOrSpikesPopIt()
	{
		Level level = Load(1);
		Enemy enemy = FirstEnemy(level);
		Civilian civilian = AddCivilian(null);
		GameObject crate = Level.Body("crate");
		// enableBaloonShot lets a bubble capture the crate in the loop below.
		crate.AddComponent<PhysicsBody>().enableBaloonShot = true;
		Player.Frame();
		// With the bubble gun, the fire tap spawns a BubbleShotBullet tagged BaloonShot.
		level.player.gunType = Constant.Guns.BubbleGun;
		Level.Tap(level.ScreenPoint(level.btnFire.transform.position));
		var bubble = GameObject.FindGameObjectWithTag("BaloonShot").GetComponent<BubbleShotBullet>();
		Ballon trap = bubble.baloonShot.GetComponent<Ballon>();
		// On contact the bubble's sprite and the enemy's collider turn off; one frame later the
		// enemy has no rigidbody and sits under the trap balloon.
		Physics2D.Contact(enemy.gameObject, bubble.gameObject);
		Assert.False(bubble.GetComponent<SpriteRenderer>().enabled || enemy.collider2D.enabled);
		Player.Frame();
		Assert.True(enemy.rigidbody2D == null && trap.gameObject.activeSelf);
		Assert.Equal(trap.transform, enemy.transform.parent);
		Player.Run(1f);
		// After a second the enemy rests at local (0, 0, 10) in the trap, with its ragdoll on and
		// recorded as the trap's ragdoll.
		Assert.Equal(new Vector3(0, 0, 10), enemy.transform.localPosition);
		Assert.True(enemy.ragDol.activeSelf && trap.isActive);
		Assert.Equal(enemy.ragDol, trap.ragdol);
		Player.Run(1f);
		// After one more second the trap has grown to scale 15 and is rising.
		Assert.Equal(15, trap.transform.localScale.x);
		Assert.True(trap.rigidbody2D.velocity.y > 0);

		// Each fresh shot captures its load: the load goes under the shot's balloon with its
		// collider off, and the balloon is active 1.1 s later.
		foreach (GameObject load in new[] { civilian.gameObject, crate })
		{
			var shot = (BubbleShotBullet)Object.Instantiate(level.player.GetComponent<BaloonGun>().BulletPrefab);
			Physics2D.Contact(load, shot.gameObject);
			Assert.Equal(shot.baloonShot.transform, load.transform.parent);
			Assert.False(load.collider2D.enabled);
			Player.Run(1.1f);
			Assert.True(shot.baloonShot.GetComponent<Ballon>().isActive);
		}
		Assert.True(civilian.isAlive && civilian.ragdoll.activeSelf);

		// Three kinds of pop: a bullet on the enemy's trap, spikes on the civilian's balloon, and
		// a bullet on the crate's balloon.
		Physics2D.Contact(Shot(level), trap.gameObject);
		Physics2D.Contact(Level.Body("spikes", null, "Spikes"), civilian.transform.parent.gameObject);
		Physics2D.Contact(Shot(level), crate.transform.parent.gameObject);
		Player.Frame();
		// After one frame every load is detached and the first bubble is destroyed.
		Assert.False(bubble || enemy.transform.parent || civilian.transform.parent || crate.transform.parent);
		Assert.False(enemy.ragDol.transform.GetChild(0).rigidbody2D.isKinematic);
		// The civilian and the crate come back with their colliders on and a rigidbody present.
		Assert.True(civilian.collider2D.enabled && civilian.rigidbody2D != null && crate.collider2D.enabled && crate.rigidbody2D != null);
	}

	[Fact]
	public void AGrenadeExplodesOnItsTimeOrSticksToABalloonAndExplodesAfterItsDelay()
	{
		Level level = Load(5);
		TutorialHandler tutorial = AddTutorial(5, 1);
		Enemy enemy = FirstEnemy(level);
		// thrown starts inactive and the button launches it; stuck starts active for the balloon
		// contact.
		Gernade thrown = AddGrenade(false), stuck = AddGrenade(true);
		var fire = Level.Make("btnGernade").AddComponent<FireGernade>();
		fire.gernade = thrown.gameObject;
		Ballon balloon = AddBalloon();
		// The balloon is scaled by 2, so the grenade stuck to it is expected at local scale 0.5,
		// which keeps its world size at 1.
		balloon.transform.localScale = new Vector3(2, 2, 1);
		Player.Frame();
		GameObject hero = Level.Make("hero", null, "Hero");
		hero.transform.localPosition = new Vector3(-200, -100, 0);
		// The press places the thrown grenade at the hero's position, (-200, -100, 0).
		fire.SendMessage("onGernadePressed");
		Assert.Equal(hero.transform.localPosition, thrown.transform.localPosition);
		Player.Frame();
		// The thrown grenade hitting the enemy ragdolls it and counts as playing level 5's
		// tutorial, which hides the handler.
		Physics2D.Contact(thrown.gameObject, enemy.gameObject);
		Physics2D.Contact(stuck.gameObject, balloon.gameObject);
		Assert.True(enemy.ragDol.activeSelf && PreferenceManager.getHasTutorialPlayed(5));
		Assert.False(tutorial.gameObject.activeSelf);
		// At 0.2 s the stuck grenade is under the balloon, and the thrown one is still free with
		// its rigidbody.
		Player.Run(0.2f);
		Assert.Equal(balloon.transform, stuck.transform.parent);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), stuck.transform.localScale);
		Assert.True(thrown.rigidbody2D != null && thrown.transform.parent == null);
		// At 0.6 s, 0.5 s after sticking plus a frame, the stuck grenade has left the balloon and
		// shows its blast, while the thrown one is still visible.
		Player.Run(0.4f);
		Assert.True(stuck.transform.parent == null && stuck.explosive.blast.activeSelf && thrown.GetComponent<SpriteRenderer>().enabled);
		// At 2.1 s, past its DefaultTimeToexplode of 2, the thrown grenade is hidden with its
		// collider off and its blast showing.
		Player.Run(1.5f);
		Assert.False(thrown.GetComponent<SpriteRenderer>().enabled || thrown.collider2D.enabled);
		Assert.True(thrown.explosive.blast.activeSelf);
	}

	[Fact]
	public void AKnifeSticksInAHeadOrSpikesStopsInAWallAndPassesCivilians()
	{
		Level level = Load(1);
		// Tagged CivilianParent, the civilian is expected to let the knife pass and to stay alive.
		Civilian civilian = AddCivilian(null, "CivilianParent");
		// The ragdoll exposes a Head-tagged part; its scale of 2 is why the stuck knife is
		// expected at local scale 0.5.
		FirstEnemy(level).ActivateRagDoll();
		GameObject head = GameObject.FindGameObjectWithTag("Head");
		head.transform.localScale = new Vector3(2, 2, 1);
		GameObject wall = Level.Body("wall", null, "ConcreteWall"), spikes = Level.Body("spikes", null, "Spikes");
		Knife prefab = level.player.GetComponent<KnifeGun>().knifePrefab;
		// Placed at (90, 5, 0), the knife is expected to snap to local zero under the head.
		Knife inHead = (Knife)Object.Instantiate(prefab, new Vector3(90, 5, 0), Quaternion.identity);
		Knife inWall = (Knife)Object.Instantiate(prefab), inSpikes = (Knife)Object.Instantiate(prefab);
		Player.Frame();
		Physics2D.Contact(inHead.gameObject, civilian.gameObject);
		Physics2D.Contact(inHead.gameObject, head);
		Physics2D.Contact(inWall.gameObject, wall);
		Physics2D.Contact(inSpikes.gameObject, spikes);
		Player.Frame();
		Player.Frame();
		Assert.True(civilian.isAlive);
		Assert.Equal(head.transform, inHead.transform.parent);
		Assert.Equal(Vector3.zero, inHead.transform.localPosition);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), inHead.transform.localScale);
		Assert.Equal(spikes.transform, inSpikes.transform.parent);
		// Whatever it hit, every knife ends with no rigidbody and a disabled collider.
		foreach (Knife knife in new[] { inHead, inWall, inSpikes })
			Assert.False(knife.rigidbody2D != null || knife.collider2D.enabled);
	}

	[Fact]
	public void AWoodenBoxBurstsThenHidesItselfAndThenItsBlast()
	{
		Player.Reset();
		GameObject box = Level.Make("box");
		box.AddComponent<AudioSource>();
		box.AddComponent<BoxCollider>();
		var wooden = box.AddComponent<WoodenBoxScript>();
		GameObject blast = Level.Make("blast", box, active: false);
		wooden.BlastAnim = blast.AddComponent<tk2dSpriteAnimator>();
		// At 10 fps, DisbleRenderOfParent fires at 0.1 s and AnimationEnded at 0.3 s. So by 0.15 s
		// the box is hidden with the blast still shown, and by 0.35 s the blast is off too.
		wooden.BlastAnim.clips = new[] { Clip("Blast", "", "DisbleRenderOfParent", "", "AnimationEnded") };
		Player.Frame();
		wooden.playAnimation();
		// playAnimation plays the sound, shows the blast and turns off the box collider.
		Assert.True(box.audio.isPlaying && blast.activeSelf && !box.collider.enabled);
		Player.Run(0.15f);
		Assert.True(!box.activeSelf && blast.activeInHierarchy);
		Player.Run(0.2f);
		Assert.False(blast.activeSelf);
	}

	[Fact]
	public void ASwitchMovesTheSlidesAndAGateLetsItsPrisonerRun()
	{
		Level level = Load(3);
		TutorialHandler tutorial = AddTutorial(3, 1);
		var trigger = Level.Body("switch").AddComponent<SlidesTrigger>();
		trigger.tutorialStep = 3;
		var slide = Level.Make("slide").AddComponent<MoveAbleSlide>();
		// The slide starts at y 0 and its target is y 60.
		slide.position = new Vector3(0, 60, 0);
		trigger.moveAbleSlidesList = new[] { slide };
		var gate = Level.Body("gate").AddComponent<OpenGateScript>();
		gate.gameObject.AddComponent<tk2dSpriteAnimator>().clips = new[] { Clip("Open", "") };
		Enemy prisoner = Level.AddEnemy(null, "prisoner", new Vector3(-100, 0, 0));
		var dance = Level.Make("t1", prisoner.gameObject).AddComponent<tk2dSpriteAnimator>();
		dance.clips = new[] { Clip("Dance", ""), Clip("Run", "") };
		gate.dancingPrisoner = prisoner.gameObject;
		gate.moveAbleSlidesList = new MoveAbleSlide[0];
		// A body tagged enemy presses the switch.
		GameObject part = Level.Body("part", null, "enemy");
		Player.Frame();

		// The first press records level 3's tutorial as played and sinks the switch to y -1 within
		// 0.6 s, with the slide not yet moved.
		Physics2D.Contact(part, trigger.gameObject);
		Assert.True(PreferenceManager.getHasTutorialPlayed(3) && !tutorial.gameObject.activeSelf);
		Player.Run(0.6f);
		Assert.Equal(-1, trigger.transform.localPosition.y, 3);
		Assert.Equal(0, slide.transform.localPosition.y);
		// Pressing again and shooting leave the switch at -1. The slide is halfway, at y 30, after
		// 3.4 s and reaches (0, 60, 0) 3.1 s later.
		Physics2D.Contact(part, trigger.gameObject);
		Physics2D.Contact(Shot(level), trigger.gameObject);
		Player.Run(3.4f);
		Assert.Equal(-1, trigger.transform.localPosition.y, 3);
		Assert.Equal(30, slide.transform.localPosition.y, 0);
		Player.Run(3.1f);
		Assert.Equal(slide.position, slide.transform.localPosition);

		// Shooting the gate plays Open. The prisoner dances for the first 3.1 s with no fail
		// panel. By 6.1 s it runs, faces left with scale x -1, loses its collider, and the fail
		// panel shows.
		Physics2D.Contact(Shot(level), gate.gameObject);
		Assert.True(gate.GetComponent<tk2dSpriteAnimator>().Playing);
		Player.Run(3.1f);
		Assert.True(dance.Playing && dance.CurrentClip.name == "Dance" && !level.levelFailPanel.activeSelf);
		Player.Run(3f);
		Assert.Equal("Run", dance.CurrentClip.name);
		Assert.Equal(-1, prisoner.transform.localScale.x);
		Assert.True(!prisoner.collider2D.enabled && level.levelFailPanel.activeSelf);
	}

	private static Level Load(int number)
	{
		// Resets the Player, registers and loads lvl<number>, and returns Level.Current after one
		// frame.
		Player.Reset();
		Level.AddScene(number);
		Application.LoadLevel("lvl" + number);
		Player.Frame();
		return Level.Current;
	}

	private static Enemy FirstEnemy(Level level) { return level.enemyContainer.transform.GetChild(0).GetComponent<Enemy>(); }

	/// <summary>
	/// Each call makes a fresh bullet from the level's prefab to push into contacts.
	/// </summary>
	private static GameObject Shot(Level level) { return (GameObject)Object.Instantiate(level.bulletPrefab.gameObject); }

	private static Explosive AddExplosive(GameObject parent)
	{
		GameObject blast = Level.Make("explosive", parent, active: false);
		// The blast body is kinematic; it gets a circle collider for the radius check, a 0.5 s
		// delay, a 1 s explode time and a hidden blast child.
		blast.AddComponent<Rigidbody2D>().isKinematic = true;
		blast.AddComponent<CircleCollider2D>();
		var explosive = blast.AddComponent<Explosive>();
		explosive.rediousOfImpact = 50;
		explosive.delayBeforeExplode = 0.5f;
		explosive.explodeTime = 1;
		explosive.blast = Level.Make("blast", blast, active: false);
		return explosive;
	}

	/// <summary>A balloon under its holder, which a pop destroys; its load goes under it as its first child.</summary>
	private static Ballon AddBalloon()
	{
		var balloon = Level.Body("balloon", Level.Make("holder")).AddComponent<Ballon>();
		balloon.force = 5;
		return balloon;
	}

	/// <summary>The tutorial of a level: its hidden panel, and the handler with its steps, step1 shown.</summary>
	private static TutorialHandler AddTutorial(int level, int steps)
	{
		var tutorial = Level.Make("Tutorial", null, "TutorialHandler").AddComponent<TutorialHandler>();
		tutorial.level = level;
		tutorial.tutorialPanel = Level.Make("TutorialPanel", null, active: false);
		GameObject next = null;
		// Steps are built from the last back to the first, so each one can point at the next
		// through nextStep. The last step's nextStep stays null, and only step1 starts active.
		for (int i = steps; i > 0; i--)
		{
			var step = Level.Make("step" + i, tutorial.gameObject, active: i == 1).AddComponent<TutorialStep>();
			step.nextStep = next;
			next = step.gameObject;
		}
		return tutorial;
	}

	private static Civilian AddCivilian(GameObject parent, string tag = "Civilian")
	{
		var civilian = Level.Body("civilian", parent, tag).AddComponent<Civilian>();
		civilian.animatedEnemy = Level.Make("animated", civilian.gameObject);
		// The blast and ragdoll start hidden; the ragdoll gets one body part, so capture and
		// ragdoll checks have something to act on.
		civilian.blast = Level.Make("blast", civilian.gameObject, active: false);
		civilian.ragdoll = Level.Make("ragdoll", civilian.gameObject, active: false);
		Level.Body("part", civilian.ragdoll);
		return civilian;
	}

	private static Gernade AddGrenade(bool active)
	{
		GameObject body = Level.Body("grenade", null, active: active);
		body.AddComponent<SpriteRenderer>();
		var grenade = body.AddComponent<Gernade>();
		// A 2 s fuse and a 0.5 s delay after sticking, with the same explosive setup as the
		// barrel.
		grenade.DefaultTimeToexplode = 2;
		grenade.delayBeforeExplode = 0.5f;
		grenade.explosive = AddExplosive(body);
		return grenade;
	}

	/// <summary>A clip of ten frames a second, with a frame for each event given ("" for none).</summary>
	private static tk2dSpriteAnimationClip Clip(string name, params string[] events)
	{
		var clip = new tk2dSpriteAnimationClip { name = name, fps = 10 };
		// One frame per event string, so the clip runs for events.Length / 10 seconds; for
		// example, four events give 0.4 s.
		clip.frames = System.Array.ConvertAll(events, e => new tk2dSpriteAnimationFrame { eventInfo = e });
		return clip;
	}
}
