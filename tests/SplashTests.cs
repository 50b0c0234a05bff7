/*
 * Checks the MainScene splash: it loads saved coins, starts billing, switches to MenuScreen after
 * two seconds, and quits without switching if Escape comes first.
 */
using UnityEngine;
using Xunit;

public class SplashTests {

	[Fact]
	public void LoadsProgressStartsBillingAndOpensTheMenuAfterTwoSeconds () {
		Game.NewPlayer ();
		PlayerPrefs.SetInt ("totalCoins", 75);
		Application.LoadLevel ("MainScene");
		// 1.9 seconds stays on the splash, and 0.2 more crosses the two-second mark.
		Engine.Run (1.9f);
		Assert.Equal (75, UserPrefs.totalCoins);
		Assert.Contains ("init", GoogleIAB.calls);
		Assert.Equal ("MainScene", Application.loadedLevelName);
		Engine.Run (0.2f);
		Assert.Equal ("MenuScreen", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeQuitsAndSkipsThePendingMenu () {
		Game.Load ("MainScene");
		Engine.keysDown.Add (KeyCode.Escape);
		Engine.Run (3);
		Assert.True (Engine.quitCalled);
		Assert.Equal ("MainScene", Application.loadedLevelName);
	}
}
