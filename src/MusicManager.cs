/*
 * Keeps one audio source alive across scene loads and each frame starts it when UserPrefs.isMusic
 * is true and stops it when false; the mute methods only silence it without changing that play
 * state.
 */
using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour {

	public MusicManager () {
	}

	public void Start () {
		Debug.Log ("UserPref.isMusic" + UserPrefs.isMusic);
		DontDestroyOnLoad (this);
	}

	//Mutes/Unmutes the music based on user preferences..
	public void Update () {
		if (!this.audio.isPlaying && UserPrefs.isMusic) {
			this.audio.Play ();
		}

		if (this.audio.isPlaying && !UserPrefs.isMusic) {
			this.audio.Stop();
		}
	}

	public void muteMusic () {
		this.audio.mute = true;
	}

	public void UnmuteMusic () {
		this.audio.mute = false;
	}
}
