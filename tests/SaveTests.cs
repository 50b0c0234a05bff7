/*
 * Checks that UserPrefs.Save and a later start of MainScene round-trip progress, achievements and
 * settings. NewSession clears the in-memory state, so coins read 0 until MainScene loads and one
 * frame runs. The restored state also has the first bus unlocked by default and leaves isHonker
 * false, since it was never set.
 */
using UnityEngine;
using Xunit;

public class SaveTests {

	[Fact]
	public void SavedProgressAndSettingsComeBackWhenTheGameStarts () {
		Game.NewPlayer ();
		UserPrefs.totalCoins = 345;
		UserPrefs.unlockedLevels = 7;
		UserPrefs.starsArray[5] = 2;
		UserPrefs.busUnlockArray[3] = true;
		UserPrefs.episodeOneHighScore = 4;
		UserPrefs.episodeTwoHighScore = 6;
		UserPrefs.islasher = true;
		UserPrefs.ispark40BusesinSchool = true;
		UserPrefs.isunlock5Bus = true;
		UserPrefs.isRated = true;
		UserPrefs.isMusic = false;
		UserPrefs.isSound = false;
		UserPrefs.accelerometerFactor = 2;
		UserPrefs.currentBus = 3;
		UserPrefs.unlockAllCheck = true;
		UserPrefs.isIgnoreAds = true;
		UserPrefs.playCounter = 9;
		UserPrefs.interstitialAdCount = 2;
		UserPrefs.Save ();

		Game.NewSession ();
		Assert.Equal (0, UserPrefs.totalCoins);
		Application.LoadLevel ("MainScene");
		Engine.Frame ();

		Assert.Equal (345, UserPrefs.totalCoins);
		Assert.Equal (7, UserPrefs.unlockedLevels);
		Assert.Equal (2, UserPrefs.starsArray[5]);
		Assert.True (UserPrefs.busUnlockArray[0] && UserPrefs.busUnlockArray[3] && !UserPrefs.busUnlockArray[2]);
		Assert.Equal (4, UserPrefs.episodeOneHighScore);
		Assert.Equal (6, UserPrefs.episodeTwoHighScore);
		Assert.True (UserPrefs.islasher && UserPrefs.ispark40BusesinSchool && UserPrefs.isunlock5Bus && !UserPrefs.isHonker);
		Assert.True (UserPrefs.isRated);
		Assert.False (UserPrefs.isMusic || UserPrefs.isSound);
		Assert.Equal (2, UserPrefs.accelerometerFactor);
		Assert.Equal (3, UserPrefs.currentBus);
		Assert.True (UserPrefs.unlockAllCheck && UserPrefs.isIgnoreAds);
		Assert.Equal (9, UserPrefs.playCounter);
		Assert.Equal (2, UserPrefs.interstitialAdCount);
	}
}
