/*
 * Checks the splash flow: the splash stays loaded through 1.9 s and the main menu follows by 2.1
 * s, with fuel at 1 and the main_menu tag shown. The assembly runs its tests one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSecondsAndAFirstLaunchFillsTheFuel()
	{
		Player.Reset();
		Scenes.Add();
		Application.LoadLevel(Scenes.Splash);
		Player.Frame();
		Player.Run(1.9f);
		Assert.Equal(Scenes.Splash, Application.loadedLevelName);

		Player.Run(0.2f);
		Player.Frame();

		Assert.Equal(Constant.SceneNames.MainMenu, Application.loadedLevelName);
		Assert.Equal(1f, PreferenceManager.getFuelValue());
		Assert.Contains("showing PH tag : main_menu", Player.Log);
	}
}
