/*
 * Checks, through the log that Player keeps, which calls reach the AdMob, Tapjoy and Upsight
 * plug-ins and in what order. It covers a full start from the splash through a pause and resume,
 * then the interstitial's load-then-show rule and the effect of removed ads.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsTests
{
	private const string Interstitial = "AdMob: interstitial " + AdManager.AdMob_AllInterstitial;

	/// <summary>
	/// Keeps only lines with a plug-in prefix, in log order, so other log lines never break the
	/// exact comparisons below.
	/// </summary>
	private static string[] AdCalls()
	{
		return Player.Log.Where(line => line.StartsWith("AdMob:") || line.StartsWith("Tapjoy:") || line.StartsWith("Upsight:")).ToArray();
	}

	[Fact]
	public void TheStartConnectsTheAdPluginsAndTheMainMenuLoadsAnInterstitialAndSendsItsPlacements()
	{
		Player.Reset();
		AdManager.Islaunched = false;
		Scenes.Add();
		Application.LoadLevel(Scenes.Splash);
		Player.Frame();
		Player.Run(2.1f);
		Player.Frame();
		Player.Pause(true);
		Player.Pause(false);
		AdManager.ShowAdmonInterstitial();

		Assert.Equal(new[]
		{
			"Tapjoy: connect " + AdManager.TAPJOY_APP_ID, "Upsight: init ", "Upsight: app open",
			Interstitial + " loaded", "Upsight: content request game_launch", "Upsight: content request main_menu",
			"Upsight: content request game_resume", "Upsight: app open", Interstitial + " shown",
		}, AdCalls());
	}

	[Fact]
	public void AnInterstitialIsRequestedBeforeItIsShownAndRemovedAdsReachNoAdPlugin()
	{
		Player.Reset();
		// Clearing the private static interstitial makes the first show only load it and the
		// second show it.
		typeof(AdManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		AdManager.ShowAdmonInterstitial();
		AdManager.ShowAdmonInterstitial();
		Assert.Equal(new[] { Interstitial + " loaded", Interstitial + " shown" }, AdCalls());

		Player.Log.Clear();
		// From here the whole log must stay empty, so no ad entry point may log anything, not just
		// skip its plug-in.
		AdManager.AdsRemoved = true;
		AdManager.RequestAdMobInterstitial();
		AdManager.ShowAdmonInterstitial();
		AdManager.LoadMopubInterstitial();
		AdManager.initTapJoy();
		AdManager.ShowPHContent(AdManager.PH_GAMEMAINMENU);
		Assert.Empty(Player.Log);
		Assert.True(PreferenceManager.getIsAdsRemoved());
	}
}
