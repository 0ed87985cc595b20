using UnityEngine;

/// <summary>
/// The first two scenes, built in code with what their scene files would hold.
/// </summary>
public static class Scenes
{
	public const string Splash = "Splash";

	public static void Add()
	{
		Player.AddScene(Splash, BuildSplash);
		Player.AddScene(Constant.SceneNames.MainMenu, BuildMainMenu);
	}

	/// <summary>The splash and the managers that outlive it.</summary>
	public static void BuildSplash()
	{
		new GameObject("Splash").AddComponent<SplashScript>();
		new GameObject("GameState") { tag = "GameState" }.AddComponent<GameState>();
		GameObject fuel = new GameObject("FuelServiceManager") { tag = "FuelServiceManager" };
		fuel.AddComponent<FuelManager>();
		fuel.AddComponent<FuelPushServiceHandler>();
		new GameObject("UpsightManager") { tag = "UpsightManager" }.AddComponent<UpsightAdmanager>();
		new GameObject("InAppHandler").AddComponent<InAppHandler>();
		GameObject music = new GameObject("BGMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<BGAudio>();
		new GameObject("AchievementController").AddComponent<AchievementController>();
	}

	public static void BuildMainMenu()
	{
		new GameObject("MainMenu").AddComponent<MainMenuScript>();
		new GameObject("mainmenubtns");
		new GameObject("Logo");
		new GameObject("Play");
	}
}
