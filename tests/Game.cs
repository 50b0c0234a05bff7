using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene and the game's state are static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts each test from a new player and a freshly loaded scene, and plays the player's part.</summary>
static class Game {

	static readonly Type[] statics = {
		typeof (UserPrefs), typeof (PlayPref), typeof (Steer), typeof (RightLeftControl), typeof (ReverseSoundManager),
		typeof (Social), typeof (GA.API.Design), typeof (MoPubAndroid), typeof (Upsight), typeof (UpsightManager),
		typeof (Tapstream), typeof (GoogleIAB), typeof (MoboqoPlugin)
	};

	/// <summary>A new player; the setup runs before the scene is loaded and its first frame played.</summary>
	public static void Load (string scene, Action setup = null) {
		NewPlayer ();
		if (setup != null)
			setup ();
		Application.LoadLevel (scene);
		Engine.Frame ();
	}

	static Dictionary<FieldInfo, object> firstValues;

	/// <summary>A new player: empty scene and saved prefs, every static back to its first value.</summary>
	public static void NewPlayer () {
		Engine.Reset ();
		NewSession ();
	}

	/// <summary>Every static of the game and the stand-ins back to its first value; saved prefs stay.</summary>
	public static void NewSession () {
		if (firstValues == null) {
			firstValues = new Dictionary<FieldInfo, object> ();
			foreach (Type t in statics)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						firstValues[f] = f.GetValue (null) is Array a ? a.Clone () : f.GetValue (null);
		}
		foreach (var first in firstValues) {
			object value = first.Value;
			if (value is Array a)
				value = a.Clone ();
			else if (value is IList list)
				value = Activator.CreateInstance (list.GetType ());
			first.Key.SetValue (null, value);
		}
		Scenes.Register ();
	}

	public static GameObject Tagged (string tag) { return GameObject.FindGameObjectWithTag (tag); }
	public static GameObject Bus { get { return Tagged ("Bus"); } }
	public static CarControl Car { get { return Bus.GetComponent<CarControl> (); } }
	public static void Click (string name) { GameObject.Find (name).SendMessage ("OnClick"); }
	public static void Press (string tag, bool down) { Tagged (tag).SendMessage ("OnPress", down); }
	public static bool Opened (string menu) { return GameObject.Find (menu + "(Clone)"); }

	/// <summary>Sets the bus square and still in the stand and lets the trigger run.</summary>
	public static void Park (Transform stand, int steps = 2) {
		Bus.transform.position = stand.position;
		Bus.transform.rotation = Quaternion.Euler (0, stand.eulerAngles.y + 90, 0);
		for (int i = 0; i < steps; i++) {
			Bus.SendMessage ("OnTriggerStay", stand.GetComponent<Collider> ());
			Engine.Frame ();
		}
	}
}
