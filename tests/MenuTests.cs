/*
 * Drives the menu scene through the Game test helpers, asserting on UserPrefs, PlayerPrefs, the
 * loaded scene and the call logs of the ad, analytics and billing doubles. Each test loads
 * MenuScreen with a setup callback that seeds UserPrefs before the scene starts, then clicks
 * buttons or raises SDK events. Level buttons are found by name and inspected through their child
 * UISprite and LockScript. The last two tests build the Moboqo and GooglePlay screens directly on
 * a fresh player.
 */
using UnityEngine;
using Xunit;

public class MenuTests {

	/// <summary>
	/// Returns the spriteName of the first UISprite under the named button; the star tests expect
	/// names such as "star_2".
	/// </summary>
	static string Sprite (string level) { return GameObject.Find (level).GetComponentInChildren<UISprite> ().spriteName; }
	/// <summary>
	/// A button counts as locked when it has a LockScript child; UnityEngine.Object's implicit bool
	/// conversion turns a missing component into false.
	/// </summary>
	static bool Locked (string level) { return GameObject.Find (level).GetComponentInChildren<LockScript> (); }

	[Fact]
	public void LevelButtonsShowLocksAndStarsAndAnUnlockedOneStartsItsLevel () {
		// Two unlocked levels open buttons 1 and 2 and lock button 3; starsArray[0] holds the
		// stars of the first level.
		Game.Load ("MenuScreen", () => { UserPrefs.unlockedLevels = 2; UserPrefs.starsArray[0] = 2; });
		Assert.False (Locked ("Level01"));
		Assert.False (Locked ("Level02"));
		Assert.True (Locked ("Level03"));
		Assert.Equal ("star_2", Sprite ("Level01"));
		Assert.Equal ("star_0", Sprite ("Level02"));

		// Clicking a locked button must leave the menu loaded.
		Game.Click ("Level03");
		Assert.Equal ("MenuScreen", Application.loadedLevelName);

		Game.Click ("Level02");
		// The second button maps to zero-based level index 1 with 120 seconds. It loads
		// bus_parking1 and sends a design event naming episode 1, level 2.
		Assert.Equal (1, UserPrefs.currentLevel);
		Assert.Equal (120, UserPrefs.currentLevelTime);
		Assert.Equal ("bus_parking1", Application.loadedLevelName);
		Assert.Contains ("Levels:EP1:2", GA.API.Design.events);
	}

	[Fact]
	public void EpisodeTwoButtonsCountFromLevel24AndLoadItsScene () {
		// Episode two offsets buttons by 24, so Level01 shows starsArray[24] and Level02 starts
		// index 25. With 26 unlocked levels, only buttons up to Level02 (24 + 2) are open.
		Game.Load ("MenuScreen", () => { UserPrefs.currentEpisode = 2; UserPrefs.unlockedLevels = 26; UserPrefs.starsArray[24] = 3; });
		Assert.Equal ("star_3", Sprite ("Level01"));
		Assert.False (Locked ("Level02"));
		Assert.True (Locked ("Level03"));
		Game.Click ("Level02");
		Assert.Equal (25, UserPrefs.currentLevel);
		Assert.Equal ("Bus_Parking2", Application.loadedLevelName);
	}

	[Fact]
	public void BuyingABusPaysUnlocksHidesTheButtonShowsCoinsAndSaves () {
		// BuyBus1 has no button from the start. Buying bus 3 with 350 coins leaves 50, which makes
		// its price 300.
		Game.Load ("MenuScreen", () => UserPrefs.totalCoins = 350);
		Assert.Null (GameObject.Find ("BuyBus1"));
		Game.Click ("BuyBus3");
		Assert.Equal (50, UserPrefs.totalCoins);
		// busUnlockArray is zero-based, so BuyBus3 sets index 2.
		Assert.True (UserPrefs.busUnlockArray[2]);
		Assert.Null (GameObject.Find ("BuyBus3"));
		Assert.Equal ("50", Game.Tagged ("Score").GetComponent<UILabel> ().text);
		Assert.Equal (50, PlayerPrefs.GetInt ("totalCoins", 0));
		Assert.True (UserPrefs.isunlock1Bus);
		// Achievement reports are recorded as "id:progress".
		Assert.Contains (UserPrefs.unlock1Bus + ":100", Social.reports);
	}

	[Fact]
	public void ShortOfCoinsOpensTheStoreOnceAndUnlocksNothing () {
		Game.Load ("MenuScreen", () => UserPrefs.totalCoins = 99);
		// 99 coins are short of the bus 2 price, so the store opens. After its clone is destroyed,
		// a second click must not reopen it.
		Game.Click ("BuyBus2");
		Assert.True (Game.Opened ("Store"));
		Object.Destroy (GameObject.Find ("Store(Clone)"));
		Game.Click ("BuyBus2");
		Assert.False (Game.Opened ("Store"));
		Assert.Equal (99, UserPrefs.totalCoins);
		Assert.False (UserPrefs.busUnlockArray[1]);
	}

	[Fact]
	public void BusAchievementsAtTwoFourAndSixUnlockedBuses () {
		// Indexes 1 and 2 are preset. Buying bus 4 adds only the unlock3Bus report, buying bus 5
		// adds nothing, and buying bus 6 adds unlock5Bus.
		Game.Load ("MenuScreen", () => { UserPrefs.totalCoins = 5000; UserPrefs.busUnlockArray[1] = true; UserPrefs.busUnlockArray[2] = true; });
		Game.Click ("BuyBus4");
		Assert.Equal (new[] { UserPrefs.unlock3Bus + ":100" }, Social.reports);
		Game.Click ("BuyBus5");
		Game.Click ("BuyBus6");
		Assert.Equal (new[] { UserPrefs.unlock3Bus + ":100", UserPrefs.unlock5Bus + ":100" }, Social.reports);
	}

	[Fact]
	public void FirstMenuWithAdsOnOpensTheSdksAndListensForRewardsAndPurchases () {
		Game.Load ("MenuScreen", () => UserPrefs.totalCoins = 10);
		Assert.Contains ("reportApplicationOpen", MoPubAndroid.calls);
		// The Upsight double must see init, the app-open request and the game_launch content
		// request in exactly this order.
		Assert.Equal (new[] { "init YOUR_UPSIGHT_APP_TOKEN", "requestAppOpen", "sendContentRequest game_launch" }, Upsight.calls);
		Assert.Single (Tapstream.calls);

		// A 40-coin reward on top of 10 gives 50, and the new total is written to PlayerPrefs at
		// once.
		UpsightManager.unlockedRewardEvent (new UpsightReward { quantity = 40 });
		Assert.Equal (50, UserPrefs.totalCoins);
		Assert.Equal (50, PlayerPrefs.GetInt ("totalCoins", 0));
		// A purchase event only forwards the product to billing; coins stay unchanged.
		UpsightManager.makePurchaseEvent (new UpsightPurchase { productIdentifier = "coins_pack" });
		Assert.Equal ("purchaseProduct coins_pack unpaid", GoogleIAB.calls[0]);
		Assert.Equal (50, UserPrefs.totalCoins);

		// Reloading the menu must not start Tapstream a second time.
		Application.LoadLevel ("MenuScreen");
		Engine.Frame ();
		Assert.Single (Tapstream.calls);
	}

	[Fact]
	public void WithAdsOffTheMenuOpensNoSdkButStillCountsAPlay () {
		// With ads off, no SDK is called, but playCounter still rises to 1.
		Game.Load ("MenuScreen", () => UserPrefs.isIgnoreAds = true);
		Assert.Empty (MoPubAndroid.calls);
		Assert.Empty (Upsight.calls);
		Assert.Equal (1, UserPrefs.playCounter);
	}

	[Fact]
	public void LoadAdsRequestsOneAdAndCountsOnePlay () {
		// With this flag set, the only MoPub call is one interstitial request for the configured
		// ad unit.
		Game.Load ("MenuScreen", () => UserPrefs.isPlayHavenAdsShowFirstTime = true);
		Assert.Equal (new[] { "requestInterstitalAd " + UserPrefs._interstitialAdUnitId }, MoPubAndroid.calls);
		Assert.Equal (1, UserPrefs.playCounter);
	}

	[Fact]
	public void MoboqoButtonsCallThePluginAndEscapeQuits () {
		Game.NewPlayer ();
		// Each frame simulates one press of the next GUI button, in order.
		new GameObject ("Moboqo", typeof (MoboqoGUIManager));
		foreach (string button in new[] { "Initialize", "Load", "Show" }) {
			Engine.clickedButton = button;
			Engine.Frame ();
		}
		Assert.Equal (new[] { "initAd 0", "loadAd", "showAd" }, MoboqoPlugin.calls);
		Assert.False (Engine.quitCalled);
		// Escape is read on the next frame and ends in a quit.
		Engine.keysDown.Add (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (Engine.quitCalled);
	}

	[Fact]
	public void GooglePlayScreenQuitsOnEscape () {
		Game.NewPlayer ();
		new GameObject ("GooglePlay", typeof (GooglePlayCenterScript));
		Engine.Frame ();
		Assert.False (Engine.quitCalled);
		Engine.keysDown.Add (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (Engine.quitCalled);
	}
}
