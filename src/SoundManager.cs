using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the object named "SoundManager" and plays the game's effects through its AudioSource,
/// only while sound is on.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip busCrashed;
	public AudioClip levelComplete;
	public AudioClip parkingComplete;

	public IEnumerator busCrashedSound () {
		playSound (busCrashed);
		yield break;
	}

	public IEnumerator levelCompleteSound () {
		playSound (levelComplete);
		yield break;
	}

	public void parkingCompleteSound () {
		playSound (parkingComplete);
	}

	void playSound (AudioClip clip) {
		if (UserPrefs.isSound) {
			audio.clip = clip;
			audio.Play ();
		}
	}
}
