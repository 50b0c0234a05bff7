/*
 * Holds progress and settings in static fields that every script reads and writes. Save writes a
 * chosen set of them to PlayerPrefs, storing booleans as 0 or 1 through setBool and arrays as one
 * key per index. Load reads the same keys back, each falling back to the field's current value.
 * Fields not written by Save, such as currentLevel, currentEpisode or noOfParkedCars, start from
 * their initial values each session.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's progress and settings, shared by the game's scripts. Save and Load keep the
/// lasting part in PlayerPrefs; the rest lives for the session.
/// </summary>
public class UserPrefs {

	//Levels: episode 1 is levels 0-23, episode 2 is levels 24-47.
	public static int levelsPerEpisode = 24;
	/// <summary>
	/// Has 48 entries, two episodes of 24, and each starts at 120.
	/// </summary>
	public static int[] levelsTimeArray = Enumerable.Repeat (120, 48).ToArray ();
	/// <summary>
	/// Indexed like levelsTimeArray; each entry is 0 until stars are earned. The play prints entry
	/// 0 after the first level.
	/// </summary>
	public static int[] starsArray = new int[48];
	/// <summary>
	/// Starts at 1.
	/// </summary>
	public static int unlockedLevels = 1;
	public static int currentEpisode = 1;
	/// <summary>
	/// Zero-based; the play shows currentLevel + 1 as the level number.
	/// </summary>
	public static int currentLevel;
	public static int currentLevelTime;
	public static int currentLevelStars;
	public static int totalCoins;

	//Buses: bus 0 is free, the others are bought with the BuyBus2..7 buttons.
	public static bool[] busUnlockArray = { true, false, false, false, false, false, false };
	public static int currentBus;

	//Free driving
	public static bool isFreeDrivingMode;
	public static int noOfParkedCars;
	public static int episodeOneHighScore;
	public static int episodeTwoHighScore;
	/// <summary>
	/// Holds five fixed positions.
	/// </summary>
	public static Vector3[] parkinglotArray = {
		new Vector3 (6, 0, 10), new Vector3 (-6, 0, 10), new Vector3 (6, 0, -10), new Vector3 (-6, 0, -10), new Vector3 (12, 0, 0)
	};
	public static float parkingLotLoadingValue;
	// Seconds added to the clock for each parked bus; each park takes timeToRemove off it, down to 10.
	public static float timeToAddAfterThisPark = 30;
	public static float timeToRemove = 5;
	public static bool isTimeNeedToAdd;
	public static bool isTimeoverFreeRide;
	public static bool isParkingIndicator;
	public static bool isCarPhysicsNeedToRemoved;

	//Controls and camera: accelerometerFactor 0 is the wheel, 1 tilt, 2 the left/right buttons.
	public static int accelerometerFactor;
	/// <summary>
	/// The camera control starts at HUD.BOTTOM, and Save does not keep this field.
	/// </summary>
	public static int currentCameraControl = HUD.BOTTOM;
	public static bool isCameraControlSelected;
	public static bool isCameraControlChanged;
	public static bool mainCamera;

	//Settings
	public static bool isMusic = true;
	public static bool isSound = true;
	public static bool isRated;

	//Ads
	public static bool unlockAllCheck;
	public static bool isIgnoreAds;
	public static bool isPlayHavenAdsShowFirstTime;
	public static int playCounter;
	public static int interstitialAdCount;
	public static string _interstitialAdUnitId = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";

	//Achievements: each id with the flag set once it is reported.
	public static string honker = "YOUR_HONKER_ACHIEVEMENT_ID";
	public static string lasher = "YOUR_LASHER_ACHIEVEMENT_ID";
	public static string chauffeur = "YOUR_CHAUFFEUR_ACHIEVEMENT_ID";
	public static string motorist = "YOUR_MOTORIST_ACHIEVEMENT_ID";
	public static string park5BusesinMuseum = "YOUR_PARK_5_BUSES_IN_MUSEUM_ACHIEVEMENT_ID";
	public static string park10BusesinMuseum = "YOUR_PARK_10_BUSES_IN_MUSEUM_ACHIEVEMENT_ID";
	public static string park20BusesinMuseum = "YOUR_PARK_20_BUSES_IN_MUSEUM_ACHIEVEMENT_ID";
	public static string park40BusesinMuseum = "YOUR_PARK_40_BUSES_IN_MUSEUM_ACHIEVEMENT_ID";
	public static string park5BusesinSchool = "YOUR_PARK_5_BUSES_IN_SCHOOL_ACHIEVEMENT_ID";
	public static string park10BusesinSchool = "YOUR_PARK_10_BUSES_IN_SCHOOL_ACHIEVEMENT_ID";
	public static string park20BusesinSchool = "YOUR_PARK_20_BUSES_IN_SCHOOL_ACHIEVEMENT_ID";
	public static string park40BusesinSchool = "YOUR_PARK_40_BUSES_IN_SCHOOL_ACHIEVEMENT_ID";
	public static string unlock1Bus = "YOUR_UNLOCK_1_BUS_ACHIEVEMENT_ID";
	public static string unlock3Bus = "YOUR_UNLOCK_3_BUS_ACHIEVEMENT_ID";
	public static string unlock5Bus = "YOUR_UNLOCK_5_BUS_ACHIEVEMENT_ID";
	/// <summary>
	/// Each flag pairs with the id string of the same name; setAchievementFlag sets it after a
	/// successful report.
	/// </summary>
	public static bool isHonker, islasher, ischauffeur, ismotorist;
	public static bool ispark5BusesinMuseum, ispark10BusesinMuseum, ispark20BusesinMuseum, ispark40BusesinMuseum;
	public static bool ispark5BusesinSchool, ispark10BusesinSchool, ispark20BusesinSchool, ispark40BusesinSchool;
	public static bool isunlock1Bus, isunlock3Bus, isunlock5Bus;

	//Leaderboards
	public static string musuemLeaderBoard = "YOUR_MUSEUM_LEADERBOARD_ID";
	public static string schoolLeaderBoard = "YOUR_SCHOOL_LEADERBOARD_ID";

	public static void Save () {
		PlayerPrefs.SetInt ("totalCoins", totalCoins);
		PlayerPrefs.SetInt ("unlockedLevels", unlockedLevels);
		// Writes one key per level, from "stars0" to "stars47".
		for (int i = 0; i < starsArray.Length; i++)
			PlayerPrefs.SetInt ("stars" + i, starsArray[i]);
		// Writes "busUnlock0" to "busUnlock6" as 0 or 1.
		for (int i = 0; i < busUnlockArray.Length; i++)
			setBool ("busUnlock" + i, busUnlockArray[i]);
		PlayerPrefs.SetInt ("episodeOneHighScore", episodeOneHighScore);
		PlayerPrefs.SetInt ("episodeTwoHighScore", episodeTwoHighScore);
		setBool ("isHonker", isHonker);
		setBool ("islasher", islasher);
		setBool ("ischauffeur", ischauffeur);
		setBool ("ismotorist", ismotorist);
		setBool ("ispark5BusesinMuseum", ispark5BusesinMuseum);
		setBool ("ispark10BusesinMuseum", ispark10BusesinMuseum);
		setBool ("ispark20BusesinMuseum", ispark20BusesinMuseum);
		setBool ("ispark40BusesinMuseum", ispark40BusesinMuseum);
		setBool ("ispark5BusesinSchool", ispark5BusesinSchool);
		setBool ("ispark10BusesinSchool", ispark10BusesinSchool);
		setBool ("ispark20BusesinSchool", ispark20BusesinSchool);
		setBool ("ispark40BusesinSchool", ispark40BusesinSchool);
		setBool ("isunlock1Bus", isunlock1Bus);
		setBool ("isunlock3Bus", isunlock3Bus);
		setBool ("isunlock5Bus", isunlock5Bus);
		setBool ("isRated", isRated);
		setBool ("isMusic", isMusic);
		setBool ("isSound", isSound);
		PlayerPrefs.SetInt ("accelerometerFactor", accelerometerFactor);
		PlayerPrefs.SetInt ("currentBus", currentBus);
		setBool ("unlockAllCheck", unlockAllCheck);
		setBool ("isIgnoreAds", isIgnoreAds);
		PlayerPrefs.SetInt ("playCounter", playCounter);
		PlayerPrefs.SetInt ("interstitialAdCount", interstitialAdCount);
		// Only this call persists the values set above.
		PlayerPrefs.Save ();
	}

	// A value never saved keeps its default.
	public static void Load () {
		// Each current value is passed as the default, so a key never saved keeps the field as it
		// is. On empty prefs, unlockedLevels stays 1 and busUnlockArray stays with only bus 0
		// open.
		totalCoins = PlayerPrefs.GetInt ("totalCoins", totalCoins);
		unlockedLevels = PlayerPrefs.GetInt ("unlockedLevels", unlockedLevels);
		// Reads by the array's length; the arrays are not resized, so a key beyond 47 or 6 is
		// never read.
		for (int i = 0; i < starsArray.Length; i++)
			starsArray[i] = PlayerPrefs.GetInt ("stars" + i, starsArray[i]);
		for (int i = 0; i < busUnlockArray.Length; i++)
			busUnlockArray[i] = getBool ("busUnlock" + i, busUnlockArray[i]);
		episodeOneHighScore = PlayerPrefs.GetInt ("episodeOneHighScore", episodeOneHighScore);
		episodeTwoHighScore = PlayerPrefs.GetInt ("episodeTwoHighScore", episodeTwoHighScore);
		isHonker = getBool ("isHonker", isHonker);
		islasher = getBool ("islasher", islasher);
		ischauffeur = getBool ("ischauffeur", ischauffeur);
		ismotorist = getBool ("ismotorist", ismotorist);
		ispark5BusesinMuseum = getBool ("ispark5BusesinMuseum", ispark5BusesinMuseum);
		ispark10BusesinMuseum = getBool ("ispark10BusesinMuseum", ispark10BusesinMuseum);
		ispark20BusesinMuseum = getBool ("ispark20BusesinMuseum", ispark20BusesinMuseum);
		ispark40BusesinMuseum = getBool ("ispark40BusesinMuseum", ispark40BusesinMuseum);
		ispark5BusesinSchool = getBool ("ispark5BusesinSchool", ispark5BusesinSchool);
		ispark10BusesinSchool = getBool ("ispark10BusesinSchool", ispark10BusesinSchool);
		ispark20BusesinSchool = getBool ("ispark20BusesinSchool", ispark20BusesinSchool);
		ispark40BusesinSchool = getBool ("ispark40BusesinSchool", ispark40BusesinSchool);
		isunlock1Bus = getBool ("isunlock1Bus", isunlock1Bus);
		isunlock3Bus = getBool ("isunlock3Bus", isunlock3Bus);
		isunlock5Bus = getBool ("isunlock5Bus", isunlock5Bus);
		isRated = getBool ("isRated", isRated);
		// Both default to true, so a player with nothing saved starts with music and sound on.
		isMusic = getBool ("isMusic", isMusic);
		isSound = getBool ("isSound", isSound);
		accelerometerFactor = PlayerPrefs.GetInt ("accelerometerFactor", accelerometerFactor);
		currentBus = PlayerPrefs.GetInt ("currentBus", currentBus);
		unlockAllCheck = getBool ("unlockAllCheck", unlockAllCheck);
		isIgnoreAds = getBool ("isIgnoreAds", isIgnoreAds);
		playCounter = PlayerPrefs.GetInt ("playCounter", playCounter);
		interstitialAdCount = PlayerPrefs.GetInt ("interstitialAdCount", interstitialAdCount);
	}

	static void setBool (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}

	/// <summary>
	/// A missing key yields 1 for a default of true. A stored 1 reads as true, and any other stored
	/// number reads as false; for example, 2 gives false.
	/// </summary>
	static bool getBool (string key, bool defaultValue) {
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}
}
