/*
 * Checks how CarControl turns pedals, the brake button, drags, tilt and turn buttons into
 * rear-wheel torque and front steer angles, and when the bus crashes. Drive sets
 * accelerometerFactor before the scene loads and stores the bus's CarControl in the static car,
 * which each test reads after its own Drive. The tests use factor 0 for the drag wheel, 1 for tilt
 * and 2 for the turn buttons. Crash tests send OnCollisionEnter straight to the bus, or tilt its
 * transform, and read the menu, state and sound that follow.
 */
using UnityEngine;
using Xunit;

public class DrivingTests {

	static CarControl car;

	static void Drive (int accelerometerFactor = 0) {
		Game.Load ("bus_parking1", () => UserPrefs.accelerometerFactor = accelerometerFactor);
		car = Game.Car;
	}

	/// <summary>
	/// Both front colliders and both wheel meshes must show the same angle.
	/// </summary>
	static void AssertSteer (float angle) {
		Assert.Equal (angle, car.frontWheel1.steerAngle, 3);
		Assert.Equal (angle, car.frontWheel2.steerAngle, 3);
		// Mesh yaw is compared in the 0 to 360 range, so -30 is checked as 330.
		Assert.Equal ((angle + 360) % 360, car.wheelFL.localEulerAngles.y, 2);
		Assert.Equal ((angle + 360) % 360, car.wheelFR.localEulerAngles.y, 2);
	}

	[Fact]
	public void PedalsDriveTheRearWheelsAndReverseSwapsThem () {
		Drive ();
		Game.Press ("Accelerator", true);
		Engine.Frame ();
		Assert.Equal (20, car.rearWheel1.motorTorque);
		Assert.Equal (20, car.rearWheel2.motorTorque);
		Assert.Equal (0, car.rearWheel1.brakeTorque);

		Game.Press ("Accelerator", false);
		// After GearBase switches to reverse, the Brake pedal drives with -20 torque and no brake
		// torque. The pedals swap roles.
		Game.Click ("GearBase");
		Game.Press ("Brake", true);
		Engine.Frame ();
		Assert.Equal (-20, car.rearWheel1.motorTorque);
		Assert.Equal (0, car.rearWheel2.brakeTorque);

		Game.Press ("Brake", false);
		// In reverse, the front-view accelerator brakes with 50 and gives no torque.
		Game.Press ("FrontAccelerator", true);
		Engine.Frame ();
		Assert.Equal (0, car.rearWheel1.motorTorque);
		Assert.Equal (50, car.rearWheel2.brakeTorque);
	}

	[Fact]
	public void BrakeButtonOverridesThePedals () {
		Drive ();
		Game.Press ("Accelerator", true);
		// BrakeButton is found by name, not by tag. It wins over the held accelerator.
		GameObject.Find ("BrakeButton").SendMessage ("OnPress", true);
		Engine.Frame ();
		Assert.Equal (50, car.rearWheel1.brakeTorque);
		GameObject.Find ("BrakeButton").SendMessage ("OnPress", false);
		Engine.Frame ();
		Assert.Equal (0, car.rearWheel1.brakeTorque);
		// Releasing the button restores 20 torque without a new press, because the accelerator is
		// still down.
		Assert.Equal (20, car.rearWheel1.motorTorque);
	}

	[Fact]
	public void NothingDrivesWhileTheGameIsNotBeingDriven () {
		Drive ();
		// The state is set after the load, so only the pause explains why the press gives zero
		// torque.
		PlayPref.gameState = PlayPref.GameStatus.PAUSE;
		Game.Press ("Accelerator", true);
		Engine.Frame ();
		Assert.Equal (0, car.rearWheel1.motorTorque);
	}

	[Fact]
	public void WheelSteersAsFarAsItIsTurnedAndCentresWhenLetGo () {
		Drive ();
		// A 75-pixel drag settles at 22 degrees. A -500 drag stops at the -30 limit.
		Game.Tagged ("Steering").SendMessage ("OnDrag", new Vector2 (75, 0));
		Engine.Run (1.5f);
		AssertSteer (22);
		Game.Tagged ("Steering").SendMessage ("OnDrag", new Vector2 (-500, 0));
		Engine.Run (3);
		AssertSteer (-30);
		Game.Press ("Steering", false);
		Engine.Run (0.1f);
		// Centring takes back 3 degrees in 0.1, which is 30 per second, so the remaining 27
		// degrees are gone within the next second.
		AssertSteer (-27);
		Engine.Run (1);
		AssertSteer (0);
	}

	[Fact]
	public void TiltSteersWithinItsLimitAndIgnoresSensorNoise () {
		Drive (1);
		// Full left tilt reaches only -17, short of the 30 of the buttons. A reading of 0.0005
		// counts as noise and recentres.
		Input.acceleration = new Vector3 (-1, 0, 0);
		Engine.Run (1.5f);
		AssertSteer (-17);
		Input.acceleration = new Vector3 (0.0005f, 0, 0);
		Engine.Run (1.5f);
		AssertSteer (0);
	}

	[Fact]
	public void TurnButtonsSteerToTheFullLimitAndCentreWhenLetGo () {
		Drive (2);
		Game.Press ("RightTurnSteering", true);
		Engine.Run (1.5f);
		AssertSteer (30);
		Game.Press ("RightTurnSteering", false);
		Engine.Run (1.5f);
		AssertSteer (0);
	}

	[Fact]
	public void HittingAnythingButTheFloorCrashesOnce () {
		Drive ();
		// A hit on an object tagged Floor2 is ignored, while an untagged wall crashes.
		Game.Bus.SendMessage ("OnCollisionEnter", new Collision (new GameObject ("Road") { tag = "Floor2" }.transform));
		Assert.False (Game.Opened ("Crashed"));
		Game.Bus.SendMessage ("OnCollisionEnter", new Collision (new GameObject ("Wall").transform));
		Assert.True (Game.Opened ("Crashed"));
		// A crash freezes the bus, sets AllPauseGame and plays busCrashed on the SoundManager
		// source.
		Assert.True (Game.Bus.rigidbody.isKinematic);
		Assert.Equal (PlayPref.GameStatus.AllPauseGame, PlayPref.gameState);
		AudioSource sound = GameObject.Find ("SoundManager").GetComponent<AudioSource> ();
		Assert.True (sound.isPlaying);
		Assert.Equal ("busCrashed", sound.clip.name);

		// With the Crashed menu destroyed, a second hit opens no new one, so a load crashes only
		// once.
		Object.Destroy (GameObject.Find ("Crashed(Clone)"));
		Game.Bus.SendMessage ("OnCollisionEnter", new Collision (new GameObject ("Wall").transform));
		Assert.False (Game.Opened ("Crashed"));
	}

	[Fact]
	public void PitchingNearVerticalCrashes () {
		Drive ();
		Game.Bus.transform.Rotate (75, 0, 0);
		Engine.Frame ();
		Assert.False (Game.Opened ("Crashed"));
		// Pitching 75 is allowed. Turning back by 160 gives -85, which is near vertical and
		// crashes.
		Game.Bus.transform.Rotate (-160, 0, 0);
		Engine.Frame ();
		Assert.True (Game.Opened ("Crashed"));
		Assert.Equal (PlayPref.GameStatus.AllPauseGame, PlayPref.gameState);
	}

	[Fact]
	public void FreeDrivingCrashMakesTheParkedCountTheEpisodeHighScore () {
		// The old high score of 2 is replaced by the parked count of 4. That count is reported
		// once to the musuemLeaderBoard and saved in PlayerPrefs.
		Game.Load ("bus_parking1", () => { UserPrefs.isFreeDrivingMode = true; UserPrefs.noOfParkedCars = 4; UserPrefs.episodeOneHighScore = 2; });
		Game.Bus.SendMessage ("OnCollisionEnter", new Collision (new GameObject ("Wall").transform));
		Assert.Equal (4, UserPrefs.episodeOneHighScore);
		Assert.Equal (new[] { UserPrefs.musuemLeaderBoard + ":4" }, Social.reports);
		Assert.Equal (4, PlayerPrefs.GetInt ("episodeOneHighScore", 0));
	}

	[Fact]
	public void FreeDrivingTipOverAlsoMakesTheParkedCountTheEpisodeHighScore () {
		Game.Load ("bus_parking1", () => { UserPrefs.isFreeDrivingMode = true; UserPrefs.noOfParkedCars = 4; UserPrefs.episodeOneHighScore = 2; });
		// Tipping over 90 degrees takes the same high-score path as a collision.
		Game.Bus.transform.Rotate (90, 0, 0);
		Engine.Frame ();
		Assert.True (Game.Opened ("Crashed"));
		Assert.Equal (4, PlayerPrefs.GetInt ("episodeOneHighScore", 0));
	}
}
