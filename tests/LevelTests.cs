/*
 * Checks how a loaded parking scene builds its level, runs and extends the countdown clock, and
 * answers the HUD buttons, plus the FPS counter. Setups choose episode, level, bus, mode or
 * control scheme before the scene loads. The asserts then read the spawned clones, the bus
 * placement and CarControl limits, MoPubAndroid.calls and the UserPrefs and PlayPref statics. The
 * FPS tests skip loading and build their own object after NewPlayer empties the scene.
 */
using UnityEngine;
using Xunit;

public class LevelTests {

	static string Clock { get { return GameObject.Find ("TimeLabel").GetComponent<UILabel> ().text; } }
	static bool Shown (string tag) { return Game.Tagged (tag).renderer.enabled; }

	[Fact]
	public void LevelSpawnsItsMapAndPlacesTheBusWithItsFiguresAndControls () {
		// currentLevel 1 spawns Level2, and Level1 does not exist. Bus 6 has motor 26, brake 80
		// and steer speed 40. Factor 2 hides the wheel and shows the turn buttons. One
		// interstitial request is sent.
		Game.Load ("bus_parking1", () => { UserPrefs.currentLevel = 1; UserPrefs.currentBus = 6; UserPrefs.accelerometerFactor = 2; });
		Assert.Equal (new[] { "requestInterstitalAd " + UserPrefs._interstitialAdUnitId }, MoPubAndroid.calls);
		Assert.True (GameObject.Find ("Level2(Clone)"));
		Assert.Null (GameObject.Find ("Level1(Clone)"));
		Assert.Equal ("(10.0, 0.5, 1.5)", Game.Bus.transform.position.ToString ());
		Assert.Equal (180, Game.Bus.transform.eulerAngles.y, 3);
		Assert.Equal (26, Game.Car.motor_max);
		Assert.Equal (80, Game.Car.brake_max);
		Assert.Equal (40, Game.Car.steerSpeed);
		Assert.Same (Game.Tagged ("BusBody").transform, Camera.main.GetComponent<SmoothFollow> ().target);
		Assert.False (Shown ("Steering"));
		Assert.True (Shown ("LeftTurnSteering"));
		Assert.True (Shown ("RightTurnSteering"));
	}

	[Fact]
	public void EpisodeTwoLevelReusesItsPrefabRaisedAndAdsOffRequestsNone () {
		// Episode 2, level 30 reuses Level7, raised to a y of 0.01. With unlockAllCheck set, no ad
		// is requested.
		Game.Load ("Bus_Parking2", () => { UserPrefs.currentEpisode = 2; UserPrefs.currentLevel = 30; UserPrefs.unlockAllCheck = true; });
		Assert.Empty (MoPubAndroid.calls);
		Assert.Equal (0.01f, GameObject.Find ("Level7(Clone)").transform.position.y);
		Assert.Equal ("(18.0, 0.5, 5.0)", Game.Bus.transform.position.ToString ());
		Assert.Equal (20, Game.Car.motor_max);
		Assert.True (Shown ("Steering"));
	}

	[Fact]
	public void FreeDrivingSpawnsTheEpisodeMapAndTheSpotAtTheNextFreePlace () {
		Game.Load ("Bus_Parking2", () => { UserPrefs.isFreeDrivingMode = true; UserPrefs.currentEpisode = 2; UserPrefs.noOfParkedCars = 1; });
		Assert.True (GameObject.Find ("EpisodeTwoFreeMode(Clone)"));
		Assert.Null (GameObject.Find ("Level1(Clone)"));
		// With one car already parked, the spot moves to the second entry of parkinglotArray.
		Assert.Equal (UserPrefs.parkinglotArray[1].ToString (), LevelSpawing.parkingLot.position.ToString ());
		Assert.Equal ("(10.0, 0.5, -15.5)", Game.Bus.transform.position.ToString ());
		Assert.Equal (180, Game.Bus.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void ClockCountsDownWhileDrivenAndTimeOverFreezesTheBus () {
		// Setting the first level time to 3 makes the clock start at 3. After 2.01 it reads 1, and
		// one more step gives GAMEOVER, TimeOver, a frozen bus and no free ride outside free
		// driving.
		Game.Load ("bus_parking1", () => UserPrefs.levelsTimeArray[0] = 3);
		Assert.Equal ("3", Clock);
		Engine.Run (2.01f);
		Assert.Equal ("1", Clock);
		Assert.Equal (1, UserPrefs.currentLevelTime);
		Engine.Run (1);
		Assert.Equal (PlayPref.GameStatus.GAMEOVER, PlayPref.gameState);
		Assert.True (Game.Opened ("TimeOver"));
		Assert.True (Game.Bus.rigidbody.isKinematic);
		Assert.False (UserPrefs.isTimeoverFreeRide);
	}

	[Fact]
	public void ClockStandsStillOutsidePlay () {
		Game.Load ("bus_parking1");
		Game.Click ("SettingIBtn");
		Engine.Run (3.01f);
		// After Settings is opened, the clock stays at the default 120 for 3.01.
		Assert.Equal ("120", Clock);
	}

	[Fact]
	public void TimeAddedAfterTimeOverResumesTheCountdownOncePerSecond () {
		Game.Load ("bus_parking1", () => { UserPrefs.levelsTimeArray[0] = 1; UserPrefs.isFreeDrivingMode = true; });
		Engine.Run (1.51f);
		// In free-driving mode, time over sets isTimeoverFreeRide.
		Assert.True (UserPrefs.isTimeoverFreeRide);
		UserPrefs.timeToAddAfterThisPark = 20;
		UserPrefs.isTimeNeedToAdd = true;
		Engine.Run (1.01f);
		Assert.False (Game.Opened ("TimeOver"));
		Assert.Equal (PlayPref.GameStatus.PLAY, PlayPref.gameState);
		Engine.Run (5);
		// Adding 20 closes TimeOver and resumes PLAY. The countdown then leaves 14 to 16 after 5
		// more, and the range allows for where each one-second tick falls.
		Assert.InRange (UserPrefs.currentLevelTime, 14, 16);
	}

	[Fact]
	public void ParkBonusDuringPlayAddsToTheClock () {
		Game.Load ("bus_parking1");
		UserPrefs.timeToAddAfterThisPark = 25;
		UserPrefs.isTimeNeedToAdd = true;
		Engine.Run (1.01f);
		// 120 plus the bonus of 25 is 145, and one second later the clock shows 144.
		Assert.Equal ("144", Clock);
	}

	[Fact]
	public void HomeWhileDrivingOpensLevelEndAndPausesOnce () {
		Game.Load ("bus_parking1");
		Game.Click ("HomeIBtn");
		Assert.True (Game.Opened ("LevelEnd"));
		Assert.Equal (PlayPref.GameStatus.PAUSE, PlayPref.gameState);
		Assert.True (PlayPref.isMenu);
		Object.Destroy (GameObject.Find ("LevelEnd(Clone)"));
		Game.Click ("HomeIBtn");
		// With the menu destroyed, a second Home click opens nothing.
		Assert.False (Game.Opened ("LevelEnd"));
	}

	[Fact]
	public void SettingsWhileDrivingFreezesTheBusAndOpensSettings () {
		Game.Load ("bus_parking1");
		Game.Click ("SettingIBtn");
		Assert.True (Game.Opened ("Settings"));
		// Settings freezes the bus and sets STAGE with isSettings.
		Assert.True (Game.Bus.rigidbody.isKinematic);
		Assert.Equal (PlayPref.GameStatus.STAGE, PlayPref.gameState);
		Assert.True (PlayPref.isSettings);
	}

	[Fact]
	public void CameraButtonTogglesThePanelAndViewButtonsLightTheChoice () {
		Game.Load ("bus_parking1");
		UIPanel panel = Game.Tagged ("CarSpritePanelHud").GetComponent<UIPanel> ();
		Game.Click ("CameraIBtn");
		// Each CameraIBtn click flips the panel alpha between 1 and 0.
		Assert.Equal (1, panel.alpha);
		Game.Click ("CameraIBtn");
		Assert.Equal (0, panel.alpha);

		Game.Click ("TopLeftIBtn");
		// The chosen view button is lit, the others return to up, and TOP_LEFT is recorded as
		// selected.
		Assert.Equal ("Camera_Point_Press", Game.Tagged ("TopLeftCameraBtn").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("Camera_Point_Up", Game.Tagged ("BottomCameraBtn").GetComponent<UISprite> ().spriteName);
		Assert.Equal (HUD.TOP_LEFT, UserPrefs.currentCameraControl);
		Assert.True (UserPrefs.isCameraControlSelected);

		Game.Click ("EyeBtn");
		Assert.Equal ("Eye_Level_P", Game.Tagged ("eyeBtn").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("Camera_Point_Up", Game.Tagged ("TopLeftCameraBtn").GetComponent<UISprite> ().spriteName);

		Game.Click ("CameraIBtn");
		// Closing the panel again keeps the eye lit and the bottom button up.
		Assert.Equal ("Eye_Level_P", Game.Tagged ("eyeBtn").GetComponent<UISprite> ().spriteName);
		Assert.Equal ("Camera_Point_Up", Game.Tagged ("BottomCameraBtn").GetComponent<UISprite> ().spriteName);
	}

	[Fact]
	public void FpsLabelShowsTheMeanRateEachInterval () {
		Game.NewPlayer ();
		GameObject label = new GameObject ("FPS", typeof (GUIText), typeof (FPS));
		Time.deltaTime = 0.01f;
		Engine.Frame ();
		Time.deltaTime = 0.5f;
		Engine.Frame ();
		// Frames of 0.01 and 0.5 give rates of 100 and 2, and their mean is 51.
		Assert.Equal ("FPS = 51.00", label.GetComponent<GUIText> ().text);
	}

	[Fact]
	public void FpsWithoutALabelTurnsItselfOff () {
		Game.NewPlayer ();
		FPS fps = new GameObject ("FPS", typeof (FPS)).GetComponent<FPS> ();
		Engine.Frame ();
		// Without a GUIText, one frame is enough for FPS to disable itself.
		Assert.False (fps.enabled);
	}
}
