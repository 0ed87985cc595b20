/*
 * Persists player progress, currencies, purchases and one-off flags in Unity PlayerPrefs through
 * static get/set pairs, each working on one key taken from the nested SharedPreference strings or
 * a literal. Most counter setters read the current value through their getter and write back the
 * sum, so a getter's missing-key default feeds straight into the first addition. Several getters
 * use a sentinel default to detect a missing key, seed a starting value and then re-read it.
 */
using UnityEngine;
using System;
using System.Globalization;

public class PreferenceManager
{

	/// <summary>
	/// Used only as the default for the stored kill total when its key is absent; nothing in this
	/// class changes it.
	/// </summary>
	private static int TOTAL_KILLED_ENEMIES = 0;
	/// <summary>
	/// Cache of the played-level count: setPlayedLevel overwrites it with each new total, and
	/// getPlayedLevels uses it as the default when the key is missing.
	/// </summary>
	private static int TOTAL_PLAYED_LEVELS = 0;
	public PreferenceManager ()
	{
	}

	private static int INITIAL_CASH = 50;
	/// <summary>
	/// Default hunter weapon count when nothing is stored; since saveHunterWeaponCount adds to the
	/// getter's result, granting 5 on an empty key stores 4.
	/// </summary>
	private static int INITIAL_MISISLE_COUNT = -1;

	public static void SaveEpisodeUnlocked (int EpisodeNumber)
	{
		// The int is appended to the prefix, so episode 3 uses the key "EP3".
		PlayerPrefs.SetInt (SharedPreference.EPISODE + EpisodeNumber, 1);
	}

	public static bool getEpisodeUnlockedStatus (int EpisodeNumber)
	{
		// Episode 1 counts as unlocked without any stored flag.
		if (EpisodeNumber == 1)
						return true;
		return PlayerPrefs.GetInt (SharedPreference.EPISODE + EpisodeNumber, 0) == 1;
	}

	public static void saveHunterWeaponCount (int count)
	{
		PlayerPrefs.SetInt (SharedPreference.HUNTER_WEAPON, getHunterWeaponCount () + count);
	}

	public static int getHunterWeaponCount ()
	{
		return PlayerPrefs.GetInt (SharedPreference.HUNTER_WEAPON, INITIAL_MISISLE_COUNT);
	}

	public static void consumeHunterWeapon ()
	{
		// Decrements with no lower bound, so a stored 0 becomes -1 and a missing key (read as -1)
		// becomes -2.
		PlayerPrefs.SetInt (SharedPreference.HUNTER_WEAPON, getHunterWeaponCount () - 1);
	}

	public static void SetIsWeaponBought (int weaponId)
	{
		PlayerPrefs.SetInt (SharedPreference.WEAPON + weaponId, 1);
	}
	
	public static bool GetIsWeaponBought (int weaponId)
	{
		// Weapon id 0 counts as owned from the start; other ids need the flag written by
		// SetIsWeaponBought.
		if (weaponId == 0)
			return true;
		return PlayerPrefs.GetInt (SharedPreference.WEAPON + weaponId, 0) == 1;

	}

	public static void setGameCloseTime ()
	{
		// Written in the invariant culture's date format, which getGameCloseTime parses whatever
		// the device's culture is by then.
		PlayerPrefs.SetString (SharedPreference.GAME_CLOSE_TIME, DateTime.Now.ToString (CultureInfo.InvariantCulture));
	}
	
	public static DateTime getGameCloseTime ()
	{
		string str = PlayerPrefs.GetString (SharedPreference.GAME_CLOSE_TIME, string.Empty);
		// DateTime.MinValue is returned when no close time was ever saved, so callers can tell
		// that case apart from a real time.
		if (str == string.Empty)
						return DateTime.MinValue;
		return DateTime.Parse (str, CultureInfo.InvariantCulture);
	}

	public static void setFuelValue (float value)
	{
		PlayerPrefs.SetFloat (SharedPreference.FULE_VALUE, value);
	}
	
	public static float getFuelValue ()
	{
		// -1 is returned when no fuel value has been saved.
		return PlayerPrefs.GetFloat (SharedPreference.FULE_VALUE, -1f);
	}

	public static void SetIsLevelComplete (int episodeNumber, int levelNumber, bool status)
	{
		// The two numbers are appended as digits with no separator: episode 2, level 5 gives
		// "LVL25".
		PlayerPrefs.SetInt (SharedPreference.LEVEL + episodeNumber + levelNumber, status ? 1 : 0);
	}

	public static bool GetIsLevelComplete (int episodeNumber, int levelNumber)
	{
		// Level 1 of every episode reports complete regardless of what is stored.
		if (levelNumber == 1)
						return true;
		return PlayerPrefs.GetInt (SharedPreference.LEVEL + episodeNumber + levelNumber, 0) == 1;
	}

	public static void setLevelStars (int episodeNumber, int levelNumber, int stars)
	{
		// Same digit-joined key scheme as SetIsLevelComplete under the "LVL_STARS" prefix; unset
		// levels read as 0 stars.
		PlayerPrefs.SetInt (SharedPreference.LEVEL_STARS + episodeNumber + levelNumber, stars);
	}

	public static int getLevelStars (int episodeNumber, int levelNumber)
	{
		return PlayerPrefs.GetInt (SharedPreference.LEVEL_STARS + episodeNumber + levelNumber, 0);
	}

	public static  void SaveIsAdsRemoved ()
	{
		PlayerPrefs.SetInt (SharedPreference.ADS_REMOVED, 1);
	}

	public static  bool getIsAdsRemoved ()
	{
		return PlayerPrefs.GetInt (SharedPreference.ADS_REMOVED, 0) == 1;
	}

	/// <summary>
	/// Key names for PlayerPrefs; COINS and GAME_COINS hold the same string, so both name one
	/// stored value.
	/// </summary>
	public static class SharedPreference
	{
		public static string GUNS = "GUNS";
		public static  string EPISODE_COMPLETED = "EP_COMPLETED";
		public static string EPISODE = "EP";
		public static string LEVEL = "LVL";
		public static string CASH = "CASH";
		public static string COINS = "COINS";
		public static string WEAPON = "W";
		public static string UPGRADE = "U";
		public static string ADS_REMOVED = "ADS_REMOVED";
		public static string LEVEL_STARS = "LVL_STARS";
		public static string HUNTER_WEAPON = "WEAPON_HUNTER";
		public static string HasLikedFB = "HasLikedFB";
		public static string RateUs = "RateUs";
		public static string GAME_COINS = "COINS";
		public static string GAME_GOLD = "GAME_GOLD";
		public static string PURCHASED_COINS = "PURCHASED_COINS";
		public static string GAME_FUEL = "Fuel";
		public static string GAME_GRENADE = "Grenade";
		public static string CURRENT_LEVEL = "Level";
		public static string GAME_CLOSE_TIME = "GAME_CLOSE_TIME";
		public static string FULE_VALUE = "FULE_VALUE";
	}

	public static int GetCash ()
	{
		// -10000 marks a missing key: the start cash is written and the recursive call then reads
		// back INITIAL_CASH, 50.
		int value = PlayerPrefs.GetInt (SharedPreference.CASH, -10000);
		if (value == -10000) {
			setStartCash ();
			return GetCash ();
		} else
			return value;
	}

	private static void setStartCash ()
	{
		PlayerPrefs.SetInt (SharedPreference.CASH, INITIAL_CASH);
	}

	public static void addCash (int cash)
	{
		// Clamps at zero: with 50 stored, adding -80 writes 0 rather than -30. Calling GetCash
		// twice is harmless because it only writes when the key is missing.
		if (GetCash () + cash < 0) {
			PlayerPrefs.SetInt (SharedPreference.CASH, 0);
		} else {
			Debug.Log ("going to ad cash in Pref Manager");
			PlayerPrefs.SetInt (SharedPreference.CASH, GetCash () + cash);
		}
	}

	public static int GetCoins ()
	{
		// GetCoins and GetGameCoins read the same "COINS" key; this one uses -10000 as its missing
		// marker while GetGameCoins uses -1, and both seed 1500.
		int value = PlayerPrefs.GetInt (SharedPreference.COINS, -10000);
		if (value == -10000) {
			setStartCoins ();
			return GetCoins ();
		} else
			return value;
	}
	
	private static void setStartCoins ()
	{
		// Writes under GAME_COINS, which equals COINS, so the recursive reads in both GetCoins and
		// GetGameCoins find 1500.
		PlayerPrefs.SetInt (SharedPreference.GAME_COINS, 1500);
	}
	
	public static void addCoins (int Coins)
	{
		// Same zero clamp as addCash, applied to the shared coin key.
		if (GetCoins () + Coins < 0) {
			PlayerPrefs.SetInt (SharedPreference.COINS, 0);
		} else {
			PlayerPrefs.SetInt (SharedPreference.COINS, GetCoins () + Coins);
		}
	}

	public static void addGameCoins (int coins_gained)
	{
		if (GetGameCoins () + coins_gained < 0) {
			PlayerPrefs.SetInt (SharedPreference.GAME_COINS, 0);
		} else {
			PlayerPrefs.SetInt (SharedPreference.GAME_COINS, GetGameCoins () + coins_gained);
		}
	}

	public static int GetGameCoins ()
	{
		int value = PlayerPrefs.GetInt (SharedPreference.GAME_COINS, -1);
		if (value == -1) {
			setStartCoins ();
			return GetGameCoins ();
		} else
			return value;
	}

	public static void addGameGold (int gold)
	{
		if (GetGameGold () + gold < 0) {
			PlayerPrefs.SetInt (SharedPreference.GAME_GOLD, 0);
		} else {
			PlayerPrefs.SetInt (SharedPreference.GAME_GOLD, GetGameGold () + gold);
		}
	}
	
	public static int GetGameGold ()
	{
		// -1 marks a missing key; 20 gold is seeded and read back.
		int value = PlayerPrefs.GetInt (SharedPreference.GAME_GOLD, -1);
		if (value == -1) {
			setStartGold ();
			return GetGameGold ();
		} else
			return value;
	}
	
	private static void setStartGold ()
	{
		PlayerPrefs.SetInt (SharedPreference.GAME_GOLD, 20);
	}
	
	public static void setPurchasedGunItem (Constant.Guns gun)
	{
		// The value stored is the gun's enum name itself, under the key "GUNS" followed by that
		// name.
		PlayerPrefs.SetString (SharedPreference.GUNS + gun.ToString (), gun.ToString ());
	}

	public static string getPurchasedGunItem (Constant.Guns gun)
	{
		// For a gun never purchased, PlayerPrefs returns its default string for the missing key
		// instead of the gun's name.
		return PlayerPrefs.GetString (SharedPreference.GUNS + gun.ToString ());
	}

	public static void setPurchasedCoins (int coins)
	{
		PlayerPrefs.SetInt (SharedPreference.PURCHASED_COINS, coins);
	}
	
	public static int GetPurchasedCoins ()
	{
		return PlayerPrefs.GetInt (SharedPreference.PURCHASED_COINS, 0);
	}

	public static void initialFuelCount ()
	{
		int value = PlayerPrefs.GetInt (SharedPreference.GAME_FUEL, -1);
		if (value == -1) {
		} else
			return;
	}
	
	public static void addFuelCount (int fuelCount)
	{
		// GetFuelCount returns -1 for a missing key, so adding 3 to an empty store writes 2.
		PlayerPrefs.SetInt (SharedPreference.GAME_FUEL, GetFuelCount () + fuelCount);
	}
	
	public static int GetFuelCount ()
	{
		return PlayerPrefs.GetInt (SharedPreference.GAME_FUEL, -1);
	}

	public static void addGrenadeCount (int GrenadeCount)
	{
		PlayerPrefs.SetInt (SharedPreference.GAME_GRENADE, GetGrenadeCount () + GrenadeCount);
	}
	
	public static int GetGrenadeCount ()
	{
		int value = PlayerPrefs.GetInt (SharedPreference.GAME_GRENADE, -1);
		// A missing grenade count reads as 0, so the first addGrenadeCount stores exactly the
		// amount added.
		if (value == -1) {
			return 0;
		} else
			return value;
	}

	public static void SetHasLikedFB ()
	{
		PlayerPrefs.SetInt (SharedPreference.HasLikedFB, 1);
	}
	
	public static bool GetHasLikedFB ()
	{
		return PlayerPrefs.GetInt (SharedPreference.HasLikedFB, 0) == 1;
	}
	
	public static void hasRatedUs ()
	{
		PlayerPrefs.SetInt (SharedPreference.RateUs, 1);
	}
	
	public static bool getRatedUs ()
	{
		return PlayerPrefs.GetInt (SharedPreference.RateUs, 0) == 1;
	}

	public static void setTutorialPlayed ()
	{
		// This key is separate from the per-level flags, which append the level number: level 2
		// uses "Tutorial2" while this uses "Tutorial".
		PlayerPrefs.SetInt ("Tutorial", 1);
	}
	public static bool getHasTutorialPlayed ()
	{
		return getTutorialPlayedValue () == 1;
	}

	public static int getTutorialPlayedValue ()
	{
		return PlayerPrefs.GetInt ("Tutorial", 0);

	}

	public static void setTutorialPlayed (int level)
	{
		PlayerPrefs.SetInt ("Tutorial" + level, 1);
	}
	public static bool getHasTutorialPlayed (int level)
	{
		return PlayerPrefs.GetInt ("Tutorial" + level, 0) == 1;
	}

	public static int totalKilledEnemies ()
	{
		return PlayerPrefs.GetInt ("TOTAL_KILLED_ENEMIES", TOTAL_KILLED_ENEMIES);
	}

	public static void setToTalKilledEnemies (int killedCount)
	{
		// Overwrites the stored total; callers pass the full new count, not an increment.
		PlayerPrefs.SetInt ("TOTAL_KILLED_ENEMIES", killedCount);
	}

	public static int getPlayedLevels ()
	{
		return PlayerPrefs.GetInt ("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
	}
	
	public static void setPlayedLevel ()
	{
		// Reads the stored count (or the cached field when the key is absent), adds one and keeps
		// the result in the field as well as in PlayerPrefs.
		TOTAL_PLAYED_LEVELS = getPlayedLevels () + 1;
		PlayerPrefs.SetInt ("TOTAL_PLAYED_LEVELS", TOTAL_PLAYED_LEVELS);
	}

	public static int getCurrentLevel()
	{
		// Starts at 1 when nothing is stored; setCurrentLevel advances it by one, so its first
		// call stores 2.
		return PlayerPrefs.GetInt(SharedPreference.CURRENT_LEVEL, 1);
	}

	public static void setCurrentLevel()
	{
		PlayerPrefs.SetInt(SharedPreference.CURRENT_LEVEL, getCurrentLevel() + 1);
	}

	public static void setIsDefaultValuesAdded()
	{
		PlayerPrefs.SetInt("IsDefaultValue", 1);
	}
	
	public static bool getIsDefaultValuesAdded()
	{
		return PlayerPrefs.GetInt("IsDefaultValue", 0) == 1;
	}
}
