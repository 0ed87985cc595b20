/*
 * Tests for the shared helpers, each starting from Player.Reset(): saved progress and currencies
 * in PreferenceManager, pooled spawning, the scene-surviving singleton base, angle and tag
 * utilities, collision ignoring, and timed text animation. Scene objects come from Level, and time
 * or frames advance through Player. The expected values are worked out in the comments beside each
 * test.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	/// <summary>
	/// An empty subclass, so SingeltonBase can be tested through a concrete type argument.
	/// </summary>
	public class Keeper : SingeltonBase<Keeper> { }

	/// <summary>
	/// Counts OnCollisionEnter calls, so a test can see which contacts got through after collisions
	/// were ignored.
	/// </summary>
	public class Hits : MonoBehaviour
	{
		public int count;

		void OnCollisionEnter(Collision collision) { count++; }
	}

	/// <summary>
	/// Gives the object a BoxCollider so Physics.Contact can reach it, and returns the counter
	/// rather than the GameObject.
	/// </summary>
	private static Hits Collidable(string name, string tag)
	{
		GameObject body = Level.Make(name, null, tag);
		body.AddComponent<BoxCollider>();
		return body.AddComponent<Hits>();
	}

	[Fact]
	public void SavedProgressReadsBackWithTheFirstEpisodeLevelAndWeaponAlwaysOpen()
	{
		// After a reset, episode 1, level 1 of an episode (here episode 2) and weapon 0 read as
		// open without being saved. Unset fuel reads -1 and an unset close time reads
		// DateTime.MinValue.
		Player.Reset();
		Assert.True(PreferenceManager.getEpisodeUnlockedStatus(1));
		Assert.False(PreferenceManager.getEpisodeUnlockedStatus(2));
		Assert.True(PreferenceManager.GetIsLevelComplete(2, 1));
		Assert.False(PreferenceManager.GetIsLevelComplete(1, 2));
		Assert.True(PreferenceManager.GetIsWeaponBought(0));
		Assert.False(PreferenceManager.GetIsWeaponBought(2));
		Assert.Equal(-1f, PreferenceManager.getFuelValue());
		Assert.Equal(DateTime.MinValue, PreferenceManager.getGameCloseTime());

		PreferenceManager.SaveEpisodeUnlocked(2);
		PreferenceManager.SetIsLevelComplete(1, 2, true);
		PreferenceManager.setLevelStars(1, 2, 3);
		PreferenceManager.SetIsWeaponBought(2);
		PreferenceManager.setPurchasedGunItem(Constant.Guns.ShotGun);
		PreferenceManager.setFuelValue(0.5f);
		// The close time is written under de-DE and read under en-US. It must still parse to
		// within two seconds of now, so the stored form cannot depend on the current culture.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		PreferenceManager.setGameCloseTime();
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		PreferenceManager.setTutorialPlayed(3);

		Assert.True(PreferenceManager.getEpisodeUnlockedStatus(2));
		Assert.True(PreferenceManager.GetIsLevelComplete(1, 2));
		Assert.Equal(3, PreferenceManager.getLevelStars(1, 2));
		Assert.True(PreferenceManager.GetIsWeaponBought(2));
		Assert.Equal("ShotGun", PreferenceManager.getPurchasedGunItem(Constant.Guns.ShotGun));
		Assert.Equal("", PreferenceManager.getPurchasedGunItem(Constant.Guns.Pistol));
		Assert.Equal(0.5f, PreferenceManager.getFuelValue());
		Assert.InRange(DateTime.Now - PreferenceManager.getGameCloseTime(), TimeSpan.Zero, TimeSpan.FromSeconds(2));
		CultureInfo.CurrentCulture = culture;
		// setPlayedLevel adds one to the stored total, taking it from 5 to 6.
		PlayerPrefs.SetInt("TOTAL_PLAYED_LEVELS", 5);
		PreferenceManager.setPlayedLevel();
		Assert.Equal(6, PreferenceManager.getPlayedLevels());
		// The numbered tutorial flag and the flag with no argument are kept apart, and setting 3
		// leaves 4 unset.
		Assert.True(PreferenceManager.getHasTutorialPlayed(3));
		Assert.False(PreferenceManager.getHasTutorialPlayed());
		PreferenceManager.setTutorialPlayed();
		Assert.True(PreferenceManager.getHasTutorialPlayed());
		Assert.False(PreferenceManager.getHasTutorialPlayed(4));
	}

	[Fact]
	public void CurrenciesStartAtTheirDefaultsSumsClampAtZeroAndTheHunterCountIsAddedTo()
	{
		Player.Reset();
		Assert.Equal(50, PreferenceManager.GetCash());
		Assert.Equal(1500, PreferenceManager.GetCoins());
		Assert.Equal(20, PreferenceManager.GetGameGold());
		// Sums clamp at zero. Cash goes 50 - 80 to 0, and gold goes 20 - 30 to 0 and then + 5 to
		// 5. Coins go 1500 + 100 to 1600.
		PreferenceManager.addCash(-80);
		PreferenceManager.addGameCoins(100);
		PreferenceManager.addGameGold(-30);
		PreferenceManager.addGameGold(5);
		Assert.Equal(0, PreferenceManager.GetCash());
		Assert.Equal(1600, PreferenceManager.GetCoins());
		Assert.Equal(5, PreferenceManager.GetGameGold());
		Assert.Equal(0, PreferenceManager.GetGrenadeCount());
		PreferenceManager.addGrenadeCount(2);
		Assert.Equal(2, PreferenceManager.GetGrenadeCount());

		// Saves add to the stored count, starting from the -1 default: -1 + 3 + 2 = 4. One use
		// then leaves 3.
		Assert.Equal(-1, PreferenceManager.getHunterWeaponCount());
		PreferenceManager.saveHunterWeaponCount(3);
		PreferenceManager.saveHunterWeaponCount(2);
		PreferenceManager.consumeHunterWeapon();
		Assert.Equal(3, PreferenceManager.getHunterWeaponCount());
	}

	[Fact]
	public void APooledShotRecyclesItselfAndTheNextSpawnReusesItWhileAnUnpooledOneIsDestroyed()
	{
		Player.Reset();
		GameObject shotObject = new GameObject("Bullet") { tag = "Bullet" };
		Bullet prefab = shotObject.AddComponent<Bullet>();
		Player.MakePrefab(shotObject);
		// Before CreatePool, Recycle destroys the spawned copy, and by the next frame it compares
		// as null.
		Bullet fresh = prefab.Spawn(Vector3.zero);
		fresh.Recycle();
		Player.Frame();
		Assert.False(fresh);

		// Once the pool exists, a new instance is spawned at the given position and rotation.
		// After maxTime it deactivates itself and goes back into the pool, so the pool count
		// becomes 1.
		prefab.CreatePool();
		Bullet shot = prefab.Spawn(new Vector3(5, 6, 0), Quaternion.Euler(0, 0, 90));
		Assert.NotSame(fresh, shot);
		Assert.Equal(new Vector3(5, 6, 0), shot.transform.position);
		Assert.Equal(90, shot.transform.eulerAngles.z, 3);
		Player.Run(prefab.maxTime + 0.1f);
		Assert.False(shot.gameObject.activeSelf);
		Assert.Equal(1, ObjectPoolExtensions.Count(prefab));

		// The next spawn takes that same inactive instance, turns it back on and moves it, leaving
		// the pool empty.
		Assert.Same(shot, ObjectPool.Spawn(prefab, new Vector3(1, 2, 0)));
		Assert.True(shot.gameObject.activeSelf);
		Assert.Equal(new Vector3(1, 2, 0), shot.transform.position);
		Assert.Equal(0, ObjectPoolExtensions.Count(prefab));
	}

	[Fact]
	public void TheSingeltonFoundInTheSceneOutlivesSceneLoadsASecondDestroysItselfAndAMissingOneIsMadeHidden()
	{
		Player.Reset();
		Keeper first = null, found = null;
		// The instance is read inside the scene build, right after the component is added, and it
		// must be the object already in the scene.
		Player.AddScene("Menu", () => { first = Level.Make("Keeper").AddComponent<Keeper>(); found = Keeper.Instance; });
		Player.AddScene("Next", () => { });
		Application.LoadLevel("Menu");
		Player.Frame();
		Assert.Same(first, found);
		// A second Keeper destroys itself within a frame, while the first survives the load of
		// "Next".
		Keeper second = Level.Make("Second").AddComponent<Keeper>();
		Player.Frame();
		Assert.False(second);
		Application.LoadLevel("Next");
		Player.Frame();
		Assert.True(first);
		Assert.Same(first, Keeper.Instance);

		// With no Keeper in the world, reading Instance creates one with HideAndDontSave flags,
		// and later reads return that same object.
		Player.Reset();
		Keeper hidden = Keeper.Instance;
		Assert.Equal(HideFlags.HideAndDontSave, hidden.gameObject.hideFlags);
		Assert.Same(hidden, Keeper.Instance);
	}

	[Fact]
	public void AnglesTagsByPartAndIgnoredCollisions()
	{
		Player.Reset();
		// The results match atan2 of the first point minus the second, in radians. (3,5)-(3,1)
		// gives (0,4), so π/2. (0,0)-(2,2) gives (-2,-2), so -3π/4. (-1,0)-(0,0) gives (-1,0), so
		// π.
		Assert.Equal(Mathf.PI / 2, UtilMethods.getAngle(new Vector2(3, 5), new Vector2(3, 1)), 5);
		Assert.Equal(-3 * Mathf.PI / 4, UtilMethods.getAngle(new Vector2(0, 0), new Vector2(2, 2)), 5);
		Assert.Equal(Mathf.PI, UtilMethods.getAngle(new Vector2(-1, 0), new Vector2(0, 0)), 5);

		Hits hero = Collidable("hero", "Hero"), tank = Collidable("tank", "EnemyTank"), ally = Collidable("ally", "EnemyTank"), enemy = Collidable("enemy", "EnemyTank");
		// Tags match by part, so "EnemyTank" counts as both "Enemy" and "Tank". The array form is
		// true when any element matches.
		Assert.True(UtilMethods.checkTag(new[] { hero.gameObject, tank.gameObject }, "Enemy"));
		Assert.False(UtilMethods.checkTag(new[] { hero.gameObject }, "Enemy"));
		Assert.True(UtilMethods.checkTag(tank.gameObject, "Tank"));
		Assert.False(UtilMethods.checkTag(hero.gameObject, "Tank"));

		// The hero ignores every "EnemyTank" object, so it gets no hits. The tank ignores them all
		// except enemy, the third argument. That leaves the hits at tank 1, ally 0 and enemy 1,
		// with enemy's hit coming from the tank alone.
		UtilMethods.ignoreCollision(hero.gameObject, "EnemyTank");
		UtilMethods.ignoreCollisionForTanks(tank.gameObject, "EnemyTank", enemy.gameObject);
		Physics.Contact(hero.gameObject, tank.gameObject);
		Physics.Contact(hero.gameObject, enemy.gameObject);
		Physics.Contact(tank.gameObject, ally.gameObject);
		Physics.Contact(tank.gameObject, enemy.gameObject);
		Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { hero.count, tank.count, ally.count, enemy.count });
	}

	[Fact]
	public void TextCountsUpOrDownToItsTargetAndTypesItsStringOverTime()
	{
		Player.Reset();
		Hits host = Collidable("host", "Untagged");
		TextMesh up = Level.Text("up", host.gameObject), down = Level.Text("down", host.gameObject), typed = Level.Text("typed", host.gameObject);
		// Each count runs over one second, so at 0.5 s the up count sits near 50 and the down
		// count near 5. The typed string shows its first letter at once.
		Constant.AnimateText(host, up, 0, 100, 1);
		Constant.AnimateText(host, down, 10, 0, 1);
		UtilMethods.AnimateTextString(host, typed, "GO!", 0.3f);
		Assert.Equal("G", typed.text);

		// The 0.3 s typing is finished by 0.5 s. After 1.1 s both counts land exactly on their
		// targets.
		Player.Run(0.5f);
		Assert.InRange(int.Parse(up.text), 30, 70);
		Assert.InRange(int.Parse(down.text), 3, 7);
		Assert.Equal("GO!", typed.text);
		Player.Run(0.6f);
		Assert.Equal("100", up.text);
		Assert.Equal("0", down.text);
	}
}
