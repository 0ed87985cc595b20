/*
 * End-to-end tests of the main menu, level menu, upgrade screen, fuel refill and top bar. Start
 * registers the menu scenes and resets the statics they read. The scene builders fill the static
 * fields levelMenu, pages, upgrade and topBar when a scene loads, so tests may read them only
 * after that load. Input is driven through Input.mousePosition and SendMessage, and time passes
 * through Player.Frame and Player.Run.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Main menu, level menu, upgrade screen, fuel and top bar, built as their scenes would hold them.</summary>
public class MenuTests
{
	/// <summary>
	/// Each of these is set by a scene builder or by BuildTopBar and replaced on every load of its
	/// scene.
	/// </summary>
	static LevelLoad levelMenu;
	static GameObject[] pages;
	static StorePurchaseGunScript upgrade;
	static TopBarScript topBar;

	/// <summary>An empty world with the menus' scenes; the statics they read as a new run has them.</summary>
	internal static void Start()
	{
		Player.Reset();
		Scenes.Add();
		Player.AddScene(Constant.SceneNames.Level_Select, BuildLevelMenu);
		Player.AddScene(Constant.SceneNames.UpgradeScene, BuildUpgradeScene);
		Player.AddScene(Constant.SceneNames.Store, () => { });
		// The private static count on BGAudio is set back to zero through reflection, together
		// with the other statics, so each test starts as a fresh run would.
		typeof(BGAudio).GetField("objectCounts", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		AdManager.Islaunched = false;
		Constant.isMusicEnabled = true;
		Constant.isLevelSelected = Constant.fromStoreToGamePlay = false;
		Constant.CURRENT_EPISODE = 1;
	}

	static void BuildLevelMenu()
	{
		GameObject camera = Level.Make("Main Camera", null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		// Half the screen height as orthographic size makes one world unit one pixel, with the
		// world origin at the screen centre. TapLevel depends on this.
		camera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		levelMenu = Level.Make("LevelMenu").AddComponent<LevelLoad>();
		levelMenu.nextButton = Level.Button("next", levelMenu.gameObject);
		levelMenu.backButton = Level.Button("back", levelMenu.gameObject);
		// Levels 1-10, 11-20 and 21-30 go on pages 0, 1 and 2 through i / 10.
		pages = new[] { levelMenu.LevelUpTo10 = Level.Make("LevelUpTo10"), levelMenu.LevelUpTo20 = Level.Make("LevelUpTo20"), levelMenu.LevelUpTo30 = Level.Make("LevelUpTo30") };
		levelMenu.Levels = new GameObject[30];
		for (int i = 0; i < 30; i++)
		{
			GameObject button = levelMenu.Levels[i] = Level.Button((i + 1).ToString(), pages[i / 10]);
			button.transform.position = LevelPosition(i + 1);
			// Child 0 of each button is the completion mark, and children 1 to 3 are the star
			// sprites, which the first test reads by index.
			Level.Make("mark", button, active: false);
			for (int star = 1; star <= 3; star++) Level.Make("star" + star, button, active: false).AddComponent<tk2dSprite>();
		}
	}

	/// <summary>The level menu's pages shown, as "100" for the first page alone.</summary>
	static string Pages() { return string.Concat(pages.Select(page => page.activeSelf ? 1 : 0)); }

	/// <summary>
	/// Ten buttons per row, 60 apart, centred on zero: level 1 sits at x -270, level 10 at 270, and
	/// level 22 again at -210.
	/// </summary>
	static Vector3 LevelPosition(int level) { return new Vector3(-270 + 60 * ((level - 1) % 10), 0, 0); }

	/// <summary>A tap on a level button: the button sends LevelButtonPress to the menu with the pointer on it.</summary>
	static void TapLevel(int level)
	{
		// The world position is moved by half the screen into screen pixels, which matches the
		// camera built in BuildLevelMenu.
		Input.mousePosition = LevelPosition(level) + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		levelMenu.SendMessage("LevelButtonPress");
		Player.Frame();
	}

	/// <summary>
	/// Presses at fromX, releases at toX on the next frame, then allows 0.2 s for the page to
	/// settle. The tests turn a page with a 150-pixel drag but not with a 50-pixel one.
	/// </summary>
	static void Swipe(float fromX, float toX)
	{
		Input.mousePosition = new Vector3(fromX, 200, 0);
		Input.SetMouseButton(0, true);
		Player.Frame();
		Input.mousePosition = new Vector3(toX, 200, 0);
		Input.SetMouseButton(0, false);
		Player.Frame();
		Player.Run(0.2f);
	}

	static void BuildTopBar()
	{
		GameObject bar = Level.Make("TopBar");
		topBar = bar.AddComponent<TopBarScript>();
		topBar.fuelBar = Level.Make("fuelBar", bar);
		topBar.fuelInnerBar = Level.Make("fuelInnerBar", topBar.fuelBar);
		topBar.cashValue = Level.Text("cash", bar);
		topBar.goldValue = Level.Text("gold", bar);
		topBar.energrTimer = Level.Text("timer", bar);
	}

	static void BuildUpgradeScene()
	{
		BuildTopBar();
		GameObject panel = Level.Make("UpgradePanel");
		upgrade = panel.AddComponent<StorePurchaseGunScript>();
		upgrade.Panel = panel;
		upgrade.PurchaseEnergyDialog = Level.Make("PurchaseEnergyDialog", panel, active: false);
		upgrade.DialogPanel = Level.Make("DialogPanel", panel, active: false);
		upgrade.NextButton = Level.Button("Next", panel);
		upgrade.NextButton.SetActive(false);
		upgrade.pistolGunPrice = Level.Text("pistolPrice", panel);
		upgrade.shotGunPrice = Level.Text("shotGunPrice", panel);
		upgrade.pistolGunCount = Level.Text("pistolCount", panel);
		upgrade.pistolGunButton = Level.Button("pistolGun", panel);
		upgrade.shotGunButton = Level.Button("shotGun", panel);
	}

	static void AddFuelManager() { Level.Make("FuelServiceManager", null, "FuelServiceManager").AddComponent<FuelManager>(); }

	/// <summary>
	/// Two frames are given after the load so the scene's start-up code has run before the test
	/// reads anything.
	/// </summary>
	static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Player.Frame();
		Player.Frame();
	}

	[Fact]
	public void ALevelPickedInTheLevelMenuReachesItsSceneThroughTheUpgradeScreen()
	{
		Start();
		Level.AddScene(3);
		PreferenceManager.SetIsLevelComplete(1, 2, true);
		PreferenceManager.SetIsLevelComplete(1, 3, true);
		PreferenceManager.setLevelStars(1, 2, 2);
		// The splash moves on by itself after about two seconds. Play then resets the episode from
		// 2 to 1 before opening the level menu.
		Application.LoadLevel(Scenes.Splash);
		Player.Frame();
		Player.Run(2.1f);
		Constant.CURRENT_EPISODE = 2;
		GameObject.Find("MainMenu").SendMessage("ButtonPlayPresssed");
		Player.Frame();
		Assert.Equal(Constant.SceneNames.Level_Select, Application.loadedLevelName);
		Assert.Equal(1, Constant.CURRENT_EPISODE);
		Player.Run(2.1f);

		Transform two = levelMenu.Levels[1].transform, four = levelMenu.Levels[3].transform;
		// Level 2, marked complete with two stars, shows its mark and third star child. Level 4
		// was never completed, so its mark stays hidden.
		Assert.Equal(1, two.GetComponent<tk2dSprite>().spriteId);
		Assert.True(two.GetChild(0).gameObject.activeSelf && two.GetChild(3).gameObject.activeSelf);
		Assert.Equal(new[] { 6, 7, 0 }, new[] { 1, 2, 3 }.Select(j => two.GetChild(j).GetComponent<tk2dSprite>().spriteId));
		Assert.False(four.GetChild(0).gameObject.activeSelf);

		// Level 3 leads to the upgrade screen, where Next appears a frame later. After Next is
		// pressed, the level scene loads between 0.4 s and 0.6 s, leaving fuel at 0.9.
		TapLevel(3);
		Assert.Equal(Constant.SceneNames.UpgradeScene, Application.loadedLevelName);
		Player.Frame();
		Assert.True(upgrade.NextButton.activeSelf);
		upgrade.SendMessage("nextbuttonPressed");
		Player.Run(0.4f);
		Assert.Equal(Constant.SceneNames.UpgradeScene, Application.loadedLevelName);
		Player.Run(0.2f);
		Assert.Equal("lvl3", Application.loadedLevelName);
		Assert.Equal(0.9f, PreferenceManager.getFuelValue(), 2);
	}

	[Fact]
	public void MainMenuMovesItsButtonsInShowsItsPlacementsAndSwitchesTheMusic()
	{
		Start();
		Application.LoadLevel(Scenes.Splash);
		Player.Frame();
		Player.Run(2.1f);
		// At one second into the main menu, Play still sits off-screen at x -600, and after five
		// more seconds all three are in place.
		Player.Run(1);
		Assert.Equal(new Vector3(-600, 0, -2), GameObject.Find("Play").transform.position);
		Player.Run(5.1f);
		foreach (string name in new[] { "mainmenubtns", "Logo", "Play" })
			Assert.Equal(new Vector3(0, 0, -2), GameObject.Find(name).transform.position);
		// Reloading the main menu logs the launch tag once and the main menu tag a second time.
		Load(Constant.SceneNames.MainMenu);
		Assert.Single(Player.Log, "showing PH tag : game_launch");
		Assert.Equal(2, Player.Log.Count(line => line == "showing PH tag : main_menu"));

		AudioSource music = GameObject.Find("BGMusic").audio;
		Assert.True(music.isPlaying);
		GameObject.Find("MainMenu").SendMessage("ButtonSoundPresssed");
		Assert.False(Constant.isMusicEnabled || music.isPlaying);
		GameObject.Find("MainMenu").SendMessage("ButtonSoundPresssed");
		Assert.True(Constant.isMusicEnabled && music.isPlaying);
	}

	[Fact]
	public void TheLevelMenuPageFollowsProgressTurnsOnASwipeAndIgnoresLockedLevels()
	{
		Start();
		// With levels 2 to 21 complete, level 22 is the next open level and sits on the last page,
		// so the menu opens there and a forward swipe does nothing.
		for (int level = 2; level <= 21; level++) PreferenceManager.SetIsLevelComplete(1, level, true);
		Load(Constant.SceneNames.Level_Select);
		Player.Run(2.1f);
		Assert.Equal("001", Pages());
		Swipe(450, 300);
		Assert.Equal("001", Pages());
		// Level 22 was never completed. Tapping it logs its number and keeps the level menu
		// loaded.
		TapLevel(22);
		Assert.Contains("22", Player.Log);
		Assert.Equal(Constant.SceneNames.Level_Select, Application.loadedLevelName);

		// With level 21 cleared again, the menu opens on the middle page. Swiping back re-enables
		// both arrow colliders, including the one disabled here.
		PreferenceManager.SetIsLevelComplete(1, 21, false);
		Load(Constant.SceneNames.Level_Select);
		Player.Run(2.1f);
		Assert.Equal("010", Pages());
		Swipe(450, 400);
		Assert.Equal("010", Pages());
		Swipe(450, 300);
		Assert.Equal("001", Pages());
		levelMenu.backButton.collider.enabled = false;
		Swipe(300, 450);
		Assert.Equal("010", Pages());
		Assert.True(levelMenu.backButton.collider.enabled && levelMenu.nextButton.collider.enabled);
		Swipe(300, 450);
		Assert.Equal("100", Pages());

		levelMenu.SendMessage("BackButtonPressed");
		Player.Frame();
		Assert.Equal(Constant.SceneNames.MainMenu, Application.loadedLevelName);
	}

	[Fact]
	public void TheUpgradeScreenSellsGunsAndEnergyForGoldAndOpensTheStoreWhenGoldIsShort()
	{
		Start();
		AddFuelManager();
		PreferenceManager.setFuelValue(0.05f);
		// Gold starts at 20 + 15 = 35. Fuel at 0.05 leaves Next hidden, and pressing it asks to
		// buy energy.
		PreferenceManager.addGameGold(15);
		Load(Constant.SceneNames.UpgradeScene);
		Assert.Equal("30", upgrade.shotGunPrice.text);
		Assert.False(upgrade.pistolGunButton.activeSelf || upgrade.NextButton.activeSelf);
		upgrade.nextbuttonPressed();
		Assert.True(upgrade.PurchaseEnergyDialog.activeSelf);
		// Buying energy refills fuel to 1 for 10 gold, leaving 25, which the top bar shows.
		upgrade.PurchaseEnergyDialogYesBtnAction();
		Assert.Equal(1f, PreferenceManager.getFuelValue());
		Assert.Equal("25", topBar.goldValue.text);
		Assert.False(upgrade.PurchaseEnergyDialog.activeSelf || upgrade.DialogPanel.activeSelf);
		// At 25 gold the shotgun priced 30 cannot be bought: gold is unchanged and the dialog
		// offers the store.
		upgrade.SendMessage("shotGun");
		Assert.Equal(25, PreferenceManager.GetGameGold());
		Assert.True(upgrade.DialogPanel.activeSelf);
		upgrade.DialogYesBtnAction();
		Player.Frame();
		Assert.Equal(Constant.SceneNames.Store, Application.loadedLevelName);

		// 25 + 5 = 30 buys the shotgun exactly and hides its button. Energy then cannot be paid
		// for with 0 gold, so the dialog opens.
		PreferenceManager.addGameGold(5);
		Load(Constant.SceneNames.UpgradeScene);
		upgrade.SendMessage("shotGun");
		Assert.Equal(0, PreferenceManager.GetGameGold());
		Assert.False(upgrade.shotGunButton.activeSelf || upgrade.DialogPanel.activeSelf);
		upgrade.PurchaseEnergyDialogYesBtnAction();
		Assert.True(upgrade.DialogPanel.activeSelf);
		upgrade.SendMessage("BackButtonPressed");
		Player.Frame();
		Assert.Equal(Constant.SceneNames.Level_Select, Application.loadedLevelName);
	}

	[Fact]
	public void FuelRefillsOverTenMinutesAlsoWhileTheGameIsClosedAndTheTopBarCountsDown()
	{
		Start();
		PreferenceManager.setFuelValue(0.25f);
		PreferenceManager.addGameCoins(100);
		AddFuelManager();
		BuildTopBar();
		// Fuel refills at 0.1 a minute. After 2.1 s it is 0.25 + 2.1 / 600 ≈ 0.2535, and the
		// remaining 0.7465 × 600 ≈ 448 s shows as 07:27.
		Player.Run(2.1f);
		// The bar's cash text shows coins: 1500 + 100.
		Assert.Equal("1600", topBar.cashValue.text);
		float fuel = PreferenceManager.getFuelValue();
		Assert.InRange(fuel, 0.253f, 0.254f);
		Assert.Equal(fuel, topBar.fuelInnerBar.transform.localScale.x);
		Assert.Equal("07:27", topBar.energrTimer.text);

		string closeTime = PreferenceManager.SharedPreference.GAME_CLOSE_TIME;
		// Resuming after a stored close time two minutes back adds 0.2 fuel. Ten minutes back
		// fills the tank and hides the timer.
		PlayerPrefs.SetString(closeTime, DateTime.Now.AddMinutes(-2).ToString());
		Player.Pause(false);
		Player.Frame();
		Assert.InRange(PreferenceManager.getFuelValue(), fuel + 0.2f, fuel + 0.203f);
		PlayerPrefs.SetString(closeTime, DateTime.Now.AddMinutes(-10).ToString());
		Player.Pause(false);
		Player.Frame();
		Assert.Equal(1f, PreferenceManager.getFuelValue());
		Assert.False(topBar.energrTimer.gameObject.activeSelf);

		topBar.OnAddCashORGoldPressed();
		Player.Frame();
		Assert.Equal(Constant.SceneNames.Store, Application.loadedLevelName);
	}
}
