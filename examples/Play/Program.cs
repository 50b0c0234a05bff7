using System;
using UnityEngine;

// The start: does the engine's part for one play, from the splash to a parked level, and prints
// what the game itself computed at each step.
Scenes.Register ();
Application.LoadLevel ("MainScene");
Engine.Run (2.5f);
Console.WriteLine ("== Scene loaded: " + Application.loadedLevelName);

GameObject.Find ("Level01").SendMessage ("OnClick");
Engine.Frame ();
Console.WriteLine ("== Scene loaded: " + Application.loadedLevelName + ", level " + (UserPrefs.currentLevel + 1));

GameObject bus = GameObject.FindGameObjectWithTag ("Bus");
CarControl car = bus.GetComponent<CarControl> ();
GameObject accelerator = GameObject.FindGameObjectWithTag ("Accelerator");
accelerator.SendMessage ("OnPress", true);
Engine.Run (1.5f);
Console.WriteLine ("== Accelerator held: rear-wheel torque " + car.rearWheel1.motorTorque + ", clock " + GameObject.Find ("TimeLabel").GetComponent<UILabel> ().text);
accelerator.SendMessage ("OnPress", false);
Engine.Frame ();
Console.WriteLine ("== Accelerator let go: rear-wheel torque " + car.rearWheel1.motorTorque);

// The player drives the bus square into the stand and stops; the physics reports the overlap.
Transform stand = GameObject.FindGameObjectWithTag ("BusStand").transform;
bus.transform.position = stand.position;
bus.transform.rotation = Quaternion.Euler (0, stand.eulerAngles.y + 90, 0);
for (int i = 0; i < 10 && PlayPref.gameState != PlayPref.GameStatus.LevelComplete; i++) {
	bus.SendMessage ("OnTriggerStay", stand.GetComponent<Collider> ());
	Engine.Frame ();
}
Console.WriteLine ("== Parked: clock " + UserPrefs.currentLevelTime + ", stars " + UserPrefs.starsArray[0]
	+ ", coins " + UserPrefs.totalCoins + ", unlocked levels " + UserPrefs.unlockedLevels);
foreach (string menu in new[] { "LevelComplete", "RateUs", "Crashed", "TimeOver" })
	if (GameObject.Find (menu + "(Clone)"))
		Console.WriteLine ("== Menu opened: " + menu);
