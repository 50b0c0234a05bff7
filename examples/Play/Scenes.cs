/*
 * Builds the game's scenes in code for the engine to load. Register maps each scene name to a
 * builder method and pre-builds the sub-menu prefabs under Resources paths, so it must run before
 * the first Application.LoadLevel, which looks the name up in Engine.scenes. Each builder creates
 * its objects through Add, which tags and parents them. Engine.Prefab takes prefab trees out of
 * the scene, so Find and the frame loop skip them until something clones them with Instantiate.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes the scripts load, as plain placeholders: the objects that their Start, Find and
/// GetComponent calls look up, with the scripts on them. The SubMenus are blank objects carrying
/// the tags the scripts find them by. No art, menu or game rule is written here.
/// </summary>
public static class Scenes {

	static readonly string[] menus = { "Crashed", "ParkStatus", "RateUs", "LevelComplete", "Store", "LevelEnd", "Settings", "TimeOver" };
	/// <summary>
	/// Each entry becomes a button named entry + "IBtn" and tagged entry + "CameraBtn", for example
	/// "TopIBtn" tagged "TopCameraBtn".
	/// </summary>
	static readonly string[] cameraButtons = { "Top", "Center", "Bottom", "TopLeft", "TopRight", "CenterLeft", "CenterRight", "BottomLeft", "BottomRight" };

	public static void Register () {
		Engine.scenes["MainScene"] = MainScene;
		Engine.scenes["MenuScreen"] = MenuScreen;
		// Both level names build the same Level. The dictionary lookup is case sensitive, so
		// "bus_parking1" and "Bus_Parking2" must be loaded with exactly this casing.
		Engine.scenes["bus_parking1"] = Level;
		Engine.scenes["Bus_Parking2"] = Level;
		// Each menu becomes a prefab at "SubMenus/" + name, tagged with its own name, except
		// TimeOver, which is tagged "TimeOver(Clone)", the name Instantiate gives its copy.
		foreach (string menu in menus)
			Engine.resources["SubMenus/" + menu] = Engine.Prefab (Add (null, menu, menu == "TimeOver" ? "TimeOver(Clone)" : menu));
	}

	static void MainScene () {
		Add (null, "MainScene", "Untagged", typeof (MainSceneScript));
		Add (null, "Music", "Untagged", typeof (AudioSource), typeof (MusicManager));
	}

	static void MenuScreen () {
		GameObject menu = Add (null, "LevelSelect", "Untagged");
		// The "00" format pads the number to two digits, so i = 3 gives "Level03". The buttons run
		// from Level01 to Level24, and the play looks up "Level01".
		for (int i = 1; i <= 24; i++) {
			GameObject level = Add (menu, "Level" + i.ToString ("00"), "Untagged", typeof (LevelScript));
			Add (level, "Lock", "Untagged", typeof (LockScript));
			Add (level, "Star", "Untagged", typeof (UISprite), typeof (StarScript));
		}
		// Unlike the level buttons these names are not padded: BuyBus1 to BuyBus7.
		for (int i = 1; i <= 7; i++)
			Add (menu, "BuyBus" + i, "Untagged", typeof (BusLockManager));
		Add (menu, "Score", "Score", typeof (UILabel));
		Add (null, "LoadAds", "Untagged", typeof (LoadAds));
		Add (null, "AchievementHandlerManager", "AchievementHandlerManager", typeof (AchievementHandlerManager));
	}

	static void Level () {
		// The MainCamera tag makes this camera the one Camera.main returns.
		GameObject cam = Add (null, "Main Camera", "MainCamera", typeof (Camera), typeof (LevelSpawing), typeof (SmoothFollow), typeof (FrontCameraControlScript));
		LevelSpawing spawing = cam.GetComponent<LevelSpawing> ();
		// Reflection fills the fields levelPrefabs1 to levelPrefabs24 by name. If one is missing,
		// GetField returns null and SetValue throws. Each map is its own prefab with a BusStand.
		for (int i = 1; i <= 24; i++)
			typeof (LevelSpawing).GetField ("levelPrefabs" + i).SetValue (spawing, Map ("Level" + i).transform);
		spawing.episodeOneFreeMode = Map ("EpisodeOneFreeMode").transform;
		spawing.episodeTwoFreeMode = Map ("EpisodeTwoFreeMode").transform;
		// The parking lot prefab also carries the BusStand tag, so a clone of it is found the same
		// way as a map's stand.
		spawing.parkingLotPrefab = Engine.Prefab (Add (null, "ParkingLot", "BusStand", typeof (Collider))).transform;
		cam.GetComponent<SmoothFollow> ().busPrefab = Bus ().transform;
		cam.GetComponent<FrontCameraControlScript> ().cameras = new Camera[] { cam.camera, null, null, null };

		GameObject hud = Add (null, "HUD", "Untagged");
		Add (hud, "TimeLabel", "timeLabel", typeof (UILabel), typeof (HUD));
		foreach (string button in new[] { "HomeIBtn", "CameraIBtn", "SettingIBtn" })
			Add (hud, button, "Untagged", typeof (HUD));
		GameObject panel = Add (hud, "CameraPanel", "CarSpritePanelHud", typeof (UIPanel));
		panel.GetComponent<UIPanel> ().alpha = 0;
		foreach (string side in cameraButtons)
			CameraButton (panel, side + "IBtn", side + "CameraBtn");
		CameraButton (panel, "EyeBtn", "eyeBtn");
		// An empty prefix gives the HUD plain tags such as "Accelerator", while the bus gets
		// "Front"-prefixed copies. Steer and RightLeftControl check both spellings.
		DriveControls (hud, "");
		// BrakeButton stays Untagged; Steer recognises it by its name alone.
		Add (hud, "BrakeButton", "Untagged", typeof (Renderer), typeof (Steer));
		Add (hud, "FPS", "Untagged", typeof (GUIText), typeof (FPS));

		SoundManager sounds = Add (null, "SoundManager", "Untagged", typeof (AudioSource), typeof (SoundManager)).GetComponent<SoundManager> ();
		sounds.busCrashed = new AudioClip { name = "busCrashed" };
		sounds.levelComplete = new AudioClip { name = "levelComplete" };
		sounds.parkingComplete = new AudioClip { name = "parkingComplete" };
		Add (null, "ReverseSound", "Untagged", typeof (AudioSource), typeof (ReverseSoundManager));
		Add (null, "AchievementHandlerManager", "AchievementHandlerManager", typeof (AchievementHandlerManager));
	}

	// The bus prefab: body, wheels, the three eye-view cameras and the eye-view controls.
	static GameObject Bus () {
		GameObject bus = Add (null, "Bus", "Bus", typeof (Rigidbody), typeof (Collider), typeof (CarControl));
		// When the bus prefab is cloned, Instantiate repoints these CarControl fields at the
		// cloned wheels and transforms, not at the prefab's.
		CarControl car = bus.GetComponent<CarControl> ();
		Add (bus, "BusBody", "BusBody");
		car.rearWheel1 = Add (bus, "RearWheel1", "Untagged", typeof (WheelCollider)).GetComponent<WheelCollider> ();
		car.rearWheel2 = Add (bus, "RearWheel2", "Untagged", typeof (WheelCollider)).GetComponent<WheelCollider> ();
		car.frontWheel1 = Add (bus, "FrontWheel1", "Untagged", typeof (WheelCollider)).GetComponent<WheelCollider> ();
		car.frontWheel2 = Add (bus, "FrontWheel2", "Untagged", typeof (WheelCollider)).GetComponent<WheelCollider> ();
		car.wheelFL = Add (bus, "WheelFL", "Untagged").transform;
		car.wheelFR = Add (bus, "WheelFR", "Untagged").transform;
		car.wheelRL = Add (bus, "WheelRL", "Untagged").transform;
		car.wheelRR = Add (bus, "WheelRR", "Untagged").transform;
		foreach (string view in new[] { "FrontCamera", "FrontCameraBackLeft", "FrontCameraBackRight" })
			Add (bus, view, view, typeof (Camera)).camera.enabled = false;
		DriveControls (bus, "Front");
		return Engine.Prefab (bus);
	}

	// A level or free-drive map with the bus stand the bus is parked in.
	static GameObject Map (string name) {
		GameObject map = Add (null, name, "Untagged");
		GameObject stand = Add (map, "BusStand", "BusStand", typeof (Collider));
		// The stand sits 10 units ahead and is turned 90 degrees about y. The play then sets the
		// bus to the stand's y angle plus 90 to line it up.
		stand.transform.position = new Vector3 (0, 0.5f, 10);
		stand.transform.Rotate (0, 90, 0);
		return Engine.Prefab (map);
	}

	/// <summary>
	/// The tag is the prefix plus the role, for example "Front" + "Brake" gives "FrontBrake". The
	/// name and tag are kept equal.
	/// </summary>
	static void DriveControls (GameObject parent, string view) {
		foreach (string role in new[] { "Accelerator", "Brake", "GearBase", "Steering" })
			Add (parent, view + role, view + role, typeof (Renderer), typeof (Steer));
		foreach (string role in new[] { "LeftTurnSteering", "RightTurnSteering" })
			Add (parent, view + role, view + role, typeof (Renderer), typeof (RightLeftControl));
	}

	static void CameraButton (GameObject panel, string name, string tag) {
		GameObject button = Add (panel, name, tag, typeof (UISprite), typeof (UIImageButton), typeof (HUD));
		// Points the button at its own sprite on the same object.
		button.GetComponent<UIImageButton> ().target = button.GetComponent<UISprite> ();
	}

	/// <summary>
	/// The GameObject constructor adds the Transform first and puts the object in the scene. The
	/// parent setter keeps the world position, so a child made at the origin stays at the origin.
	/// </summary>
	static GameObject Add (GameObject parent, string name, string tag, params Type[] components) {
		GameObject go = new GameObject (name, components);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}
}
