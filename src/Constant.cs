/*
 * All members are static, so each value lasts for the whole run, and a value set in one scene is
 * still there in the next until code resets it. The constants give fixed values such as scene
 * names, gun prices, sprite ids and level counts, while the mutable fields hold flags and counters
 * that any script can read or write. AnimateText and _sync run their coroutines on the
 * MonoBehaviour passed in, since a static class cannot start one itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game-wide enums, scene names, tuning values and the counters the scenes share while the game runs.
/// </summary>
public static class Constant
{
	public enum Scenes
	{
		MainMenu,
		EpisodeSelect,
		LevelSelect,
		UpgradeScene,
		Gameplay,
		GamePause,
		LevelFail,
		LevelComplete,
		StoreGunScene,
		Store,
		BuyCash,
		BuyGold
	}

	/// <summary>The order GunsPrice is indexed by.</summary>
	public enum Guns
	{
		KnifeGun,
		BubbleGun,
		Pistol,
		Gernade,
		ShotGun
	}

	public enum BulletType
	{
		NORMAL,
		CLUSTER
	}

	public enum EnemyType
	{
	}

	public enum PrisnoerRunDirection
	{
		LEFT,
		RIGHT
	}

	public static class SceneNames
	{
		public const string MainMenu = "MainMenu";
		/// <summary>
		/// Level_Select holds "LevelMenu", not its own name, so loading by this constant opens the
		/// scene named LevelMenu.
		/// </summary>
		public const string Level_Select = "LevelMenu";
		public const string UpgradeScene = "UpgradeScene";
		public const string Store = "Store";
	}

	/// <summary>What a level keeps when the player leaves it for the store and comes back.</summary>
	public static class GameplayData
	{
		public static int EnemiesKilled;
		public static int BulletsLeft;
		public static int Score;
		public static List<string> EnemiesRemainingName = new List<string>();
	}

	public static class ClassSpriteID
	{
		private const int CONCRETE_BLOCK_ID = 20;
		private const int REFLECTIVE_BLOCK_ID = 21;
		private const int LEFT_DOOR_ID = 17;
		private const int RIGHT_DOOR_ID = 18;

		public static int getConcreteBlockId()
		{
			return CONCRETE_BLOCK_ID;
		}

		public static int getReflectiveBlockId()
		{
			return REFLECTIVE_BLOCK_ID;
		}

		public static int getLeftDoorIds()
		{
			return LEFT_DOOR_ID;
		}

		public static int getRightDoorIds()
		{
			return RIGHT_DOOR_ID;
		}
	}

	public const float SCREEN_WIDTH = 800f;
	public const float SCREEN_HEIGHT = 480f;

	public const int TOTAL_EPISODE = 1;
	public const int LEVELS_PER_EPISODE = 30;
	public const int LEVELS_MADE = 30;
	public const int StarsMargin = 1;
	/// <summary>
	/// Indexed by (int)Constant.Guns: GunsPrice[(int)Guns.Gernade] is GunsPrice[3], which is 20,
	/// while KnifeGun and Pistol cost 0. The array is public and not readonly, so any script can
	/// change a price.
	/// </summary>
	public static int[] GunsPrice = { 0, 10, 0, 20, 30 };
	public static int timeToShowPush = 10 * 60;

	public static int CURRENT_EPISODE = 1;
	public static int CURRENT_LEVEL = 1;
	public static Scenes Current_Scene = Scenes.MainMenu;
	public static BulletType CurrentBulletType = BulletType.NORMAL;

	public static bool isMusicEnabled = true;
	public static bool isGamePaused;
	public static bool isUserPlayedGame;
	public static bool isLevelSelected;
	public static bool fromStoreToGamePlay;
	public static bool comingFromGameplay;
	public static bool enableBulletAnimation;
	public static bool isBulletsRefilled;

	public static int totalBullets;
	public static int totalEnemies;
	public static int totalEnemyCount;
	public static int AliveEnemyCount;
	public static int totalScore;
	public static int totalHeadShotsCount;
	public static int multiKillsCount;
	public static int enemyKilledCountInOneBullet;
	public static int totalKilledEnemiesCount;
	public static int leveCounter;
	public static int LEVEL_BONUS;
	public static float secplayed;
	public static float timeToCompleteLevel;
	public static float timeToNotify;

	/// <summary>
	/// The coroutine belongs to mono, so it stops if mono is destroyed or its GameObject is
	/// deactivated before time runs out.
	/// </summary>
	public static void AnimateText(MonoBehaviour mono, TextMesh txt, float from, float to, float time)
	{
		mono.StartCoroutine(UtilMethods.animateTextCoroutine(txt, from, to, time));
	}

	/// <summary>Switches the music on or off, on the BGMusic object that outlives the scenes.</summary>
	public static void handleSound()
	{
		// The flag flips first, so it changes even when no BGMusic object exists and nothing is
		// played or stopped.
		isMusicEnabled = !isMusicEnabled;
		GameObject music = GameObject.Find("BGMusic");
		if (music != null)
		{
			if (isMusicEnabled)
				music.GetComponent<BGAudio>().PlayGameMusic();
			else
				music.GetComponent<BGAudio>().StopGameMusic();
		}
	}

	public static void resetGameplayData()
	{
		GameplayData.EnemiesKilled = 0;
		GameplayData.BulletsLeft = 0;
		GameplayData.Score = 0;
		GameplayData.EnemiesRemainingName.Clear();
	}

	/// <summary>Waits for the next frame, so a loop that yields it steps once a frame.</summary>
	public static Coroutine _sync(this MonoBehaviour mono)
	{
		return mono.StartCoroutine(nextFrame());
	}

	private static IEnumerator nextFrame()
	{
		// Yielding null resumes on the next frame, and then the coroutine ends; that end is what a
		// caller yielding _sync's Coroutine waits for.
		yield return null;
	}
}
