/*
 * Checks the main camera's follow, view buttons, eye view and moves after parking in the
 * bus_parking1 scene. Each test loads a new player and scene through Game, then clicks or presses
 * UI objects and advances the Engine by frames or by time. Cam and Target are looked up again on
 * every read, so they always follow the objects of the current load.
 */
using UnityEngine;
using Xunit;

public class CameraTests {

	static Transform Cam { get { return Camera.main.transform; } }
	static Transform Target { get { return Game.Tagged ("BusBody").transform; } }
	static bool On (string tag) { return Game.Tagged (tag).camera.enabled; }

	[Fact]
	public void CameraFollowsBehindTheBusWithDampedHeight () {
		Game.Load ("bus_parking1");
		// Right after loading, the camera sits at a height of 0 to 0.2. This means the later
		// position comes from the follow and not from the start.
		Assert.InRange (Cam.position.y, 0, 0.2f);
		Engine.Run (8);
		// Resting spot is 1.38 up and 3.26 along +z from the bus body. A yaw of 180 faces -z, so
		// the camera looks back at the bus.
		Vector3 behind = Target.position + new Vector3 (0, 1.38f, 3.26f);
		Assert.InRange (Vector3.Distance (behind, Cam.position), 0, 0.02f);
		Assert.Equal (180, Cam.eulerAngles.y, 1);
	}

	[Fact]
	public void ChosenViewTurnsTheTargetAndSetsDistanceAndHeight () {
		Game.Load ("bus_parking1");
		SmoothFollow follow = Camera.main.GetComponent<SmoothFollow> ();
		// A single frame is enough: TopIBtn turns the target's local yaw to 270 and keeps the
		// height at 1.38, and CenterIBtn turns it to 90 with a height of 4 and a distance of 0.5.
		Game.Click ("TopIBtn");
		Engine.Frame ();
		Assert.Equal (270, Target.localEulerAngles.y, 2);
		Assert.Equal (1.38f, follow.height);
		Game.Click ("CenterIBtn");
		Engine.Frame ();
		Assert.Equal (90, Target.localEulerAngles.y, 2);
		Assert.Equal (4, follow.height);
		Assert.Equal (0.5f, follow.distance);
	}

	[Fact]
	public void EyeViewSwitchesToTheFrontCamerasAndPedalsAndBack () {
		Game.Load ("bus_parking1");
		Game.Click ("EyeBtn");
		Engine.Run (0.1f);
		// Eye view enables all three front cameras, disables the main one and swaps in the front
		// accelerator and steering.
		Assert.True (On ("FrontCamera") && On ("FrontCameraBackLeft") && On ("FrontCameraBackRight"));
		Assert.False (Camera.main.enabled);
		Assert.True (Game.Tagged ("FrontAccelerator").renderer.enabled);
		Assert.True (Game.Tagged ("FrontSteering").renderer.enabled);
		Assert.False (Game.Tagged ("Accelerator").renderer.enabled);

		Game.Click ("BottomIBtn");
		Engine.Run (0.1f);
		Assert.True (Camera.main.enabled);
		Assert.False (On ("FrontCamera"));
		Assert.True (Game.Tagged ("Accelerator").renderer.enabled);
		Assert.False (Game.Tagged ("FrontAccelerator").renderer.enabled);
	}

	[Fact]
	public void AfterAParkedLevelTheCameraCirclesTheBus () {
		Game.Load ("bus_parking1");
		Engine.Run (3);
		// The bus settles for 3 before Park sets it square in the stand and sends the trigger
		// twice.
		Game.Park (Game.Tagged ("BusStand").transform);
		Vector3 before = Cam.position;
		Engine.Run (1);
		Assert.InRange (Vector3.Distance (before, Cam.position), 5, 20);
		Vector3 toBus = Target.position - Cam.position;
		// Compares the unit forward vector with the normalised direction to the bus. A difference
		// of at most 0.1 means the camera looks at the bus.
		Assert.InRange (Vector3.Distance (Cam.rotation * Vector3.forward, toBus * (1 / toBus.magnitude)), 0, 0.1f);
	}

	[Fact]
	public void FreeDrivingParkRaisesTheCameraOverTheNewBus () {
		Game.Load ("bus_parking1", () => UserPrefs.isFreeDrivingMode = true);
		Engine.Run (3);
		float height = Cam.position.y;
		Game.Park (LevelSpawing.parkingLot);
		Engine.Run (1);
		// One second after a free-driving park, the camera is 14 to 15.01 above its height before
		// the park.
		Assert.InRange (Cam.position.y, height + 14, height + 15.01f);
		double closest = double.MaxValue;
		// The camera may keep moving, so the loop tracks the nearest pass over 200 frames to a
		// point 10 above the bus body.
		for (int i = 0; i < 200; i++) {
			Engine.Frame ();
			closest = System.Math.Min (closest, Vector3.Distance (Target.position + new Vector3 (0, 10, 0), Cam.position));
		}
		Assert.InRange (closest, 0, 0.01);
	}
}
