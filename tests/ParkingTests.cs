/*
 * Plays bus_parking1 and feeds the bus its trigger messages by hand to check parking outcomes.
 * Level loads the scene with an optional UserPrefs setup and caches the BusStand transform in the
 * shared static stand, which Turn and the Park calls use. Tests that reload the scene must refresh
 * that cache. Assertions cover the ParkStatus meter, level completion, stars, coins, unlocking,
 * the rating and interstitial prompts, achievements, and free driving, where the lot moves after
 * each park.
 */
using UnityEngine;
using Xunit;

public class ParkingTests {

	static Transform stand;

	static void Level (System.Action setup = null) {
		Game.Load ("bus_parking1", setup);
		stand = Game.Tagged ("BusStand").transform;
	}

	/// <summary>
	/// Sets the bus heading to the given yaw around Y, then delivers one OnTriggerStay with the
	/// stand's collider.
	/// </summary>
	static void Turn (float yaw) {
		Game.Bus.transform.rotation = Quaternion.Euler (0, yaw, 0);
		Game.Bus.SendMessage ("OnTriggerStay", stand.GetComponent<Collider> ());
	}

	[Fact]
	public void ParkingSquareAndStillCompletesTheLevelOnce () {
		Level ();
		// After Park with 1, the meter is full but the level is still running. With 3, the level
		// completes, the meter resets to 0 and the popup closes.
		Game.Park (stand, 1);
		Assert.True (Game.Opened ("ParkStatus"));
		Assert.Equal (1, UserPrefs.parkingLotLoadingValue);
		Assert.Equal (PlayPref.GameStatus.GameStarted, PlayPref.gameState);

		Game.Park (stand, 3);
		Assert.Equal (PlayPref.GameStatus.LevelComplete, PlayPref.gameState);
		Assert.False (Game.Opened ("ParkStatus"));
		Assert.Equal (0, UserPrefs.parkingLotLoadingValue);
		// Default time earns 3 stars and 20 coins and unlocks level 2; the stars are saved under
		// the key "stars0".
		Assert.Equal (3, UserPrefs.starsArray[0]);
		Assert.Equal (20, UserPrefs.totalCoins);
		Assert.Equal (2, UserPrefs.unlockedLevels);
		Assert.Equal (3, PlayerPrefs.GetInt ("stars0", 0));
		Assert.Equal ("levelComplete", GameObject.Find ("SoundManager").GetComponent<AudioSource> ().clip.name);
		Assert.True (Game.Opened ("LevelComplete"));
		Assert.True (Game.Bus.rigidbody.isKinematic);
	}

	/// <summary>
	/// More than 60 seconds left earns 3 stars and 20 coins, exactly 60 drops to 2 and 10, and 30
	/// gives 1 and 5.
	/// </summary>
	[Theory]
	[InlineData (61, 3, 20)]
	[InlineData (60, 2, 10)]
	[InlineData (30, 1, 5)]
	public void StarsAndCoinsComeFromTheTimeLeft (int timeLeft, int stars, int coins) {
		Level ();
		UserPrefs.currentLevelTime = timeLeft;
		Game.Park (stand);
		Assert.Equal (stars, UserPrefs.starsArray[0]);
		Assert.Equal (coins, UserPrefs.totalCoins);
	}

	[Fact]
	public void ReplayingAnOlderLevelUnlocksNothingAndKeepsTheBestStars () {
		// Level 1 with five levels unlocked is a replay. Ten seconds left earns 1 star this run,
		// but the saved best of 3 stays.
		Level (() => { UserPrefs.unlockedLevels = 5; UserPrefs.starsArray[0] = 3; });
		UserPrefs.currentLevelTime = 10;
		Game.Park (stand);
		Assert.Equal (1, UserPrefs.currentLevelStars);
		Assert.Equal (3, UserPrefs.starsArray[0]);
		Assert.Equal (5, UserPrefs.unlockedLevels);
	}

	[Fact]
	public void EveryFourthPlayAsksForARatingOnceInsteadOfTheMenu () {
		// A playCounter of 3 makes this the fourth play. The rating popup replaces LevelComplete,
		// sets isRated, resets the counter and stores LevelComplete as preGameState.
		Level (() => UserPrefs.playCounter = 3);
		Game.Park (stand);
		Assert.True (Game.Opened ("RateUs"));
		Assert.False (Game.Opened ("LevelComplete"));
		Assert.True (UserPrefs.isRated);
		Assert.Equal (0, UserPrefs.playCounter);
		Assert.Equal (PlayPref.GameStatus.LevelComplete, PlayPref.preGameState);
	}

	[Fact]
	public void EveryThirdAdTurnShowsAnInterstitialBeforeTheMenuUnlessAdsAreOff () {
		// isRated skips the rating prompt. An interstitialAdCount of 2 makes this the third turn,
		// so an interstitial shows and the count returns to 0.
		Level (() => { UserPrefs.playCounter = 3; UserPrefs.isRated = true; UserPrefs.interstitialAdCount = 2; });
		Game.Park (stand);
		Assert.Contains ("showInterstitalAd", MoPubAndroid.calls);
		Assert.Equal (0, UserPrefs.interstitialAdCount);
		Assert.True (Game.Opened ("LevelComplete"));

		// Same count with ads off: no interstitial, but the menu still opens.
		Level (() => { UserPrefs.interstitialAdCount = 2; UserPrefs.isIgnoreAds = true; });
		Game.Park (stand);
		Assert.DoesNotContain ("showInterstitalAd", MoPubAndroid.calls);
		Assert.True (Game.Opened ("LevelComplete"));
	}

	[Fact]
	public void ParkStatusShowsWhileAlignedInTheStandAndOnlyTheCentreCompletes () {
		Level ();
		// A 1-unit x offset keeps the bus inside the stand but off centre.
		Game.Bus.transform.position = stand.position + new Vector3 (1, 0, 0);
		// Yaws of 355 and 181, near 0 and 180, count as aligned; 135 and 200 do not.
		Turn (135);
		Assert.False (Game.Opened ("ParkStatus"));
		Turn (355);
		Assert.True (Game.Opened ("ParkStatus"));
		Turn (200);
		Assert.False (Game.Opened ("ParkStatus"));
		Turn (181);
		Turn (181);
		Assert.True (Game.Opened ("ParkStatus"));
		// The meter is 1 minus distance over 3.8, so a 1-unit offset gives about 0.7368, and the
		// level does not complete away from the centre.
		Assert.Equal (1 - 1 / 3.8f, UserPrefs.parkingLotLoadingValue, 4);
		Assert.Equal (PlayPref.GameStatus.GameStarted, PlayPref.gameState);
		Game.Bus.SendMessage ("OnTriggerExit", stand.GetComponent<Collider> ());
		Assert.False (Game.Opened ("ParkStatus"));
	}

	[Fact]
	public void ThreeStarredLevelsReportTheHonkerAchievementOnce () {
		// Levels 2 and 3 are starred already, so finishing level 1 makes three starred levels. The
		// honker report is sent once and saved as isHonker = 1.
		Level (() => { UserPrefs.starsArray[1] = 1; UserPrefs.starsArray[2] = 2; });
		Game.Park (stand);
		Assert.Equal (new[] { UserPrefs.honker + ":100" }, Social.reports);
		Assert.True (UserPrefs.isHonker);
		Assert.Equal (1, PlayerPrefs.GetInt ("isHonker", 0));

		Application.LoadLevel ("bus_parking1");
		Engine.Frame ();
		// The reload creates a new stand, so the cached transform is refreshed.
		stand = Game.Tagged ("BusStand").transform;
		Game.Park (stand);
		Assert.Single (Social.reports);
	}

	[Fact]
	public void FreeDrivingParkCountsTheBusOnceAndBringsTheNextOne () {
		Level (() => UserPrefs.isFreeDrivingMode = true);
		// In free driving, the lot comes from LevelSpawing and starts at parkinglotArray[0];
		// positions are compared as strings.
		stand = LevelSpawing.parkingLot;
		Assert.Equal (UserPrefs.parkinglotArray[0].ToString (), stand.position.ToString ());
		GameObject parked = Game.Bus;
		// Each free-driving park counts one car and pays 2 coins. It raises the bonus time to 25,
		// retags and freezes the parked bus, removes its CarControl, spawns a new bus and moves
		// the lot to the next array entry.
		Game.Park (stand);
		Assert.Equal (1, UserPrefs.noOfParkedCars);
		Assert.Equal (2, UserPrefs.totalCoins);
		Assert.Equal (2, PlayerPrefs.GetInt ("totalCoins", 0));
		Assert.Equal (25, UserPrefs.timeToAddAfterThisPark);
		Assert.Equal ("parkingComplete", GameObject.Find ("SoundManager").GetComponent<AudioSource> ().clip.name);
		Assert.Equal ("ParkingCompleted", parked.tag);
		Assert.True (parked.rigidbody.isKinematic);
		Assert.Null (parked.GetComponent<CarControl> ());
		Assert.NotSame (parked, Game.Bus);
		Assert.True (Game.Car);
		Assert.Equal (UserPrefs.parkinglotArray[1].ToString (), stand.position.ToString ());

		// The retagged bus must not be counted again.
		parked.SendMessage ("OnTriggerStay", stand.GetComponent<Collider> ());
		Assert.Equal (1, UserPrefs.noOfParkedCars);
	}

	[Fact]
	public void FifthParkInAnEpisodeReportsItsAchievementAndTheBonusStopsAtTen () {
		// Four earlier parks make this the fifth in episode 2, which reports park5BusesinSchool; a
		// bonus time of 10 stays at 10.
		Level (() => { UserPrefs.isFreeDrivingMode = true; UserPrefs.currentEpisode = 2; UserPrefs.noOfParkedCars = 4; UserPrefs.timeToAddAfterThisPark = 10; });
		Game.Park (LevelSpawing.parkingLot);
		Assert.Equal (new[] { UserPrefs.park5BusesinSchool + ":100" }, Social.reports);
		Assert.True (UserPrefs.ispark5BusesinSchool);
		Assert.Equal (10, UserPrefs.timeToAddAfterThisPark);
	}
}
