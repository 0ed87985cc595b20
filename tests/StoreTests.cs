/*
 * Opens the store over the splash managers and drives its panels with SendMessage, asserting on
 * scene state, prices, the log, saved currency and the top bar. Unpaid purchases fail and credit
 * nothing. Raise simulates paid results by invoking a GoogleIABManager static event's private
 * backing field through reflection. BuildStore wires the scene objects into the handlers by field
 * name with Level.Set.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// These fields are filled when the store scene builds, so they are valid only after OpenStore.
	/// </summary>
	private GameObject topBar, mainContainer, cashPanel, goldPanel, inAppPanel;

	/// <summary>The store scene as its scene file would hold it: the top bar, and the InAppPanel with the main container and the cash and gold panels.</summary>
	private void BuildStore()
	{
		topBar = Level.Make("TopBar");
		var bar = topBar.AddComponent<TopBarScript>();
		bar.fuelBar = Level.Make("fuelBar", topBar);
		bar.fuelInnerBar = Level.Make("fuelInnerBar", bar.fuelBar);
		bar.cashValue = Level.Text("cashValue", topBar);
		bar.goldValue = Level.Text("goldValue", topBar);
		bar.energrTimer = Level.Text("energyTimer", topBar);
		inAppPanel = Level.Make("InAppPanel");
		var screen = inAppPanel.AddComponent<InAppScreenHandler>();
		mainContainer = Level.Make("MainContainer", inAppPanel);
		mainContainer.transform.position = new Vector3(850, 0, 0);
		cashPanel = Level.Make("CashPanel", inAppPanel);
		goldPanel = Level.Make("GoldPanel", inAppPanel);
		AddPacks(cashPanel.AddComponent<InAppCashHandler>(), cashPanel);
		AddPacks(goldPanel.AddComponent<InAppGoldHandler>(), goldPanel);
		Level.Set(screen, "TopBar", topBar);
		Level.Set(screen, "MainContainer", mainContainer);
		Level.Set(screen, "CashPanel", cashPanel);
		Level.Set(screen, "GoldPanel", goldPanel);
	}

	private static void AddPacks(MonoBehaviour handler, GameObject panel)
	{
		// Six packs per panel, fields item1Price through item6Price plus descriptions, each a
		// TextMesh child that Text later reads by name.
		for (int i = 1; i <= 6; i++)
		{
			Level.Set(handler, "item" + i + "Price", Level.Text("price" + i, panel));
			Level.Set(handler, "item" + i + "Description", Level.Text("description" + i, panel));
		}
	}

	/// <summary>Starts the game at the splash (the managers that outlive it, InAppHandler among them), then opens the store.</summary>
	private void OpenStore()
	{
		Player.Reset();
		Scenes.Add();
		Player.AddScene(Constant.SceneNames.Store, BuildStore);
		Player.AddScene(Constant.SceneNames.Level_Select, () => { });
		// Ads start enabled so the remove-ads test can see them turned off.
		InAppHandler.areAdsDisabled = false;
		Application.LoadLevel(Scenes.Splash);
		Player.Frame();
		Application.LoadLevel(Constant.SceneNames.Store);
		Player.Frame();
		// By 2.1 s the main container is expected to have slid from x 850 to 0.
		Player.Run(2.1f);
	}

	/// <summary>What a paid Google Play store would do: raises a GoogleIABManager event through its backing field.</summary>
	private static void Raise(string billingEvent, params object[] args)
	{
		// The static field holds the event's subscribers; if nothing has subscribed it is null and
		// DynamicInvoke cannot be called.
		var handlers = (Delegate)typeof(GoogleIABManager).GetField(billingEvent, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		handlers.DynamicInvoke(args);
	}

	private static string Text(GameObject parent, string name) { return parent.transform.FindChild(name).GetComponent<TextMesh>().text; }

	[Fact]
	public void StoreOpensShowsThePacksAndAnUnpaidPackCreditsNothing()
	{
		OpenStore();
		Assert.Equal(Vector3.zero, topBar.transform.position);
		Assert.Equal(0f, mainContainer.transform.position.x, 3);
		Assert.Equal(Constant.Scenes.Store, Constant.Current_Scene);

		inAppPanel.SendMessage("showCashPanel");
		Player.Frame();
		Assert.Equal(Constant.Scenes.BuyCash, Constant.Current_Scene);
		Assert.False(mainContainer.activeSelf);
		Assert.Equal("$ 0.99", Text(cashPanel, "price1"));
		Assert.Equal("6000 CASH", Text(cashPanel, "description6"));
		cashPanel.SendMessage("offerCash1Selected");
		Assert.Contains("purchaseFailedEvent: Purchase of pcs.250cash failed: no payment was made", Player.Log);
		// The starting cash of 1500 is unchanged, since nothing was paid.
		Assert.Equal(1500, PreferenceManager.GetGameCoins());

		inAppPanel.SendMessage("hideCashPanel");
		inAppPanel.SendMessage("showGoldPanel");
		Player.Frame();
		Assert.Equal(Constant.Scenes.BuyGold, Constant.Current_Scene);
		Assert.False(cashPanel.activeSelf);
		Assert.Equal("$ 39.99", Text(goldPanel, "price6"));
		Assert.Equal("10 GOLD", Text(goldPanel, "description1"));
		goldPanel.SendMessage("offerGold6Selected");
		inAppPanel.SendMessage("removeADs");
		// Gold stays at its starting 20 and ads stay on, with the top bar showing 20.
		Assert.Equal(20, PreferenceManager.GetGameGold());
		Assert.False(AdManager.AdsRemoved);
		Assert.Equal("20", topBar.GetComponent<TopBarScript>().goldValue.text);

		inAppPanel.SendMessage("hideGoldPanel");
		Assert.Equal(Constant.Scenes.Store, Constant.Current_Scene);
		Assert.True(mainContainer.activeSelf);
		Player.Log.Clear();
		inAppPanel.SendMessage("restorePurchase");
		Assert.Contains("GoogleIAB.queryInventory: pcs.noads", Player.Log);
		inAppPanel.SendMessage("BackButtonPressed");
		Player.Frame();
		Assert.Equal(Constant.SceneNames.Level_Select, Application.loadedLevelName);
	}

	[Fact]
	public void PaidCashAndGoldPacksAreCreditedConsumedAndShownOnTheTopBar()
	{
		OpenStore();
		var bar = topBar.GetComponent<TopBarScript>();

		Raise("purchaseSucceededEvent", new GooglePurchase { productId = "pcs.1000cash" });
		Raise("purchaseSucceededEvent", new GooglePurchase { productId = "pcs.200bars" });

		// 1500 + 1000 = 2500 cash and 20 + 200 = 220 gold; both products are consumed.
		Assert.Equal(2500, PlayerPrefs.GetInt(PreferenceManager.SharedPreference.COINS));
		Assert.Equal(220, PlayerPrefs.GetInt(PreferenceManager.SharedPreference.GAME_GOLD));
		Assert.Equal("2500", bar.cashValue.text);
		Assert.Equal("220", bar.goldValue.text);
		Assert.Contains("GoogleIAB.consumeProduct: pcs.1000cash", Player.Log);
		Assert.Contains("GoogleIAB.consumeProduct: pcs.200bars", Player.Log);
	}

	[Fact]
	public void RemoveAdsOwnedQueriesTheInventoryAndPaidRemovesTheAds()
	{
		OpenStore();
		// "Item Already Owned" with code 7 makes the handler query the inventory for pcs.noads
		// next.
		Raise("purchaseFailedEvent", "Item Already Owned", 7);
		Assert.Equal("GoogleIAB.queryInventory: pcs.noads", Player.Log[Player.Log.IndexOf("Item Already Owned, now querying") + 1]);
		Assert.False(AdManager.AdsRemoved);

		Raise("purchaseSucceededEvent", new GooglePurchase { productId = "pcs.noads" });
		Assert.True(AdManager.AdsRemoved);
		Assert.True(InAppHandler.areAdsDisabled);
		Player.Log.Clear();
		// With ads removed, showing the store-open placement logs nothing.
		AdManager.ShowPHContent(AdManager.PH_STOREOPEN);
		Assert.Empty(Player.Log);
	}

	[Fact]
	public void PaidBulletRefillRefillsTheGunsOfTheHud()
	{
		Player.Reset();
		Scenes.Add();
		Level.AddScene(1);
		Application.LoadLevel(Scenes.Splash);
		Player.Frame();
		Application.LoadLevel("lvl1");
		Player.Frame();
		Player.Frame();
		var pistol = Level.Current.topCenter.GetComponent<Pistol>();
		pistol.counterBullet = 3;
		Level.Current.hud.SendMessage("DialogPanelYesButtonAction");
		Assert.Contains("purchaseFailedEvent: Purchase of pcs.brefill failed: no payment was made", Player.Log);
		Assert.Equal(3, pistol.counterBullet);

		Raise("purchaseSucceededEvent", new GooglePurchase { productId = "pcs.brefill" });
		// The paid refill sets counterBullet to 0 and the HUD shows 3.
		Assert.Equal(0, pistol.counterBullet);
		Assert.Equal("3", Level.Current.txtBullets.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ReceiptAwaitingVerificationIsPostedToTheReceiptServerAndNotVerified()
	{
		OpenStore();
		inAppPanel.SendMessage("showCashPanel");
		Player.Frame();
		cashPanel.SendMessage("offerCash2Selected");
		string proxy = Environment.GetEnvironmentVariable(WWW.ProxySetting);
		// The WWW proxy points at a local ReceiptServer and is restored in finally, even if Raise
		// throws.
		using (var server = new ReceiptServer())
		{
			Environment.SetEnvironmentVariable(WWW.ProxySetting, server.Address);
			try
			{
				Raise("purchaseCompleteAwaitingVerificationEvent", "{\"productId\":\"pcs.500cash\",\"purchaseToken\":\"a b+c\"}", "c2lnbmVk+/=");
				// Polls up to 500 times at 10 ms, about 5 s, stepping frames until the reply line
				// is logged.
				for (int i = 0; i < 500 && !Player.Log.Any(line => line.StartsWith("++++++++***********++")); i++)
				{
					Thread.Sleep(10);
					Player.Frame();
				}
			}
			finally { Environment.SetEnvironmentVariable(WWW.ProxySetting, proxy); }
		}

		Assert.Contains("++++++++***********++    ", Player.Log);
		Assert.Contains("Debugging for dictionary    002", Player.Log);
		Assert.Contains("Fake Purchase", Player.Log);
		// The receipt is not verified: "Fake Purchase" is logged and cash stays at 1500.
		Assert.Equal(1500, PreferenceManager.GetGameCoins());
	}
}
