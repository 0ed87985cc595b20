using System;
using UnityEngine;
using Xunit;

public class LevelCompleteTests
{
	/// <summary>Plays level N to its end with the shots fired, 2 head shots and 1 multi-kill; returns its level-complete panel.</summary>
	static LevelCompleteScript Complete(int level, int shots)
	{
		Level.AddScene(level);
		Constant.CURRENT_LEVEL = level;
		Application.LoadLevel("lvl" + level);
		Player.Frame();
		Player.Frame();
		Constant.totalBullets = shots;
		Constant.totalHeadShotsCount = 2;
		Constant.multiKillsCount = 1;
		Constant.enemyKilledCountInOneBullet = 0;
		Level.Current.hudScript.showLevelCompletePanel();
		Player.Run(4);
		return Level.Current.levelCompletePanel.GetComponent<LevelCompleteScript>();
	}

	static void Start()
	{
		MenuTests.Start();
		Level.Make("UpsightManager", null, "UpsightManager").AddComponent<UpsightAdmanager>();
		Player.Frame();
	}

	/// <summary>Sends a button's message; returns the scene it loaded, or null.</summary>
	static string Press(GameObject target, string message)
	{
		Player.Log.Clear();
		target.SendMessage(message);
		Player.Frame();
		return Player.Log.Contains("Loaded level " + Application.loadedLevelName) ? Application.loadedLevelName : null;
	}

	[Fact]
	public void ACompletedLevelGivesStarsCashGoldAndMedalsAndUnlocksTheNextLevel()
	{
		Start();
		Constant.leveCounter = 0;
		LevelCompleteScript complete = Complete(4, 4);

		Assert.Equal(2, PreferenceManager.getLevelStars(1, 4));
		Assert.Equal(1502, PreferenceManager.GetGameCoins());
		Assert.Equal(23, PreferenceManager.GetGameGold());
		Assert.True(PreferenceManager.GetIsLevelComplete(1, 5));
		Assert.Equal("2", complete.transform.FindChild("headShots").GetComponent<TextMesh>().text);
		Assert.Equal(new[] { 8, 2, 0 }, Array.ConvertAll(complete.Medals, medal => medal.spriteId));
		Assert.Contains("showing PH tag : level_complete", Player.Log);
		Assert.Equal(Constant.SceneNames.Level_Select, Press(complete.gameObject, "onBackPressed"));
	}

	[Fact]
	public void LevelCompleteKeepsTheBestStarsRewardsOnceAndAsksForARatingEveryThirdLevel()
	{
		Start();
		PreferenceManager.SetIsLevelComplete(1, 5, true);
		PreferenceManager.setLevelStars(1, 4, 3);
		Constant.leveCounter = 1;
		Assert.Equal(new[] { 8, 0, 0 }, Array.ConvertAll(Complete(4, 9).Medals, medal => medal.spriteId));
		Assert.Equal(3, PreferenceManager.getLevelStars(1, 4));
		Assert.Equal(1500, PreferenceManager.GetGameCoins());
		Assert.Equal(20, PreferenceManager.GetGameGold());
		Assert.False(Level.Current.rateUsPanel.activeSelf);

		Complete(1, 9);
		Assert.Equal(3, PreferenceManager.getLevelStars(1, 1));
		GameObject rateUs = Level.Current.rateUsPanel;
		Assert.True(rateUs.activeSelf);
		rateUs.SendMessage("onMayBePressed");
		Assert.False(rateUs.activeSelf || PreferenceManager.getRatedUs());
		rateUs.SetActive(true);
		rateUs.SendMessage("onNoPressed");
		Assert.True(!rateUs.activeSelf && PreferenceManager.getRatedUs());
		rateUs.SetActive(true);
		rateUs.SendMessage("onYesPressed");
		Assert.Contains("Application.OpenURL market://details?id=com.example.police.cop.simulator", Player.Log);

		Assert.Equal("lvl1", Press(Level.Current.levelCompletePanel, "onRetryPressed"));
		Assert.Equal("lvl1", Press(Level.Current.root, "onRetryPressed"));
		Constant.CURRENT_LEVEL = 30;
		Assert.Equal("lvl1", Press(Level.Current.levelCompletePanel, "onNextPressed"));
		Assert.Equal(Constant.SceneNames.Level_Select, Press(Level.Current.levelCompletePanel, "onUpgradePressed"));
	}
}
