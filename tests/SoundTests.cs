/*
 * Checks that music and sound effects follow the isMusic and isSound flags, which the tests flip
 * mid-scene and then run a frame so the game can react.
 */
using UnityEngine;
using Xunit;

public class SoundTests {

	[Fact]
	public void MusicPlaysWhileOnStopsWhenOffOutlivesSceneLoadsAndMutes () {
		Game.Load ("MainScene");
		GameObject music = GameObject.Find ("Music");
		Assert.True (music.GetComponent<AudioSource> ().isPlaying);
		UserPrefs.isMusic = false;
		Engine.Frame ();
		Assert.False (music.GetComponent<AudioSource> ().isPlaying);
		UserPrefs.isMusic = true;
		Application.LoadLevel ("MenuScreen");
		Engine.Frame ();
		// The Music object survives the scene load as the same instance and resumes playing once
		// isMusic is on again.
		Assert.Same (music, GameObject.Find ("Music"));
		Assert.True (music.GetComponent<AudioSource> ().isPlaying);
		music.GetComponent<MusicManager> ().muteMusic ();
		Assert.True (music.GetComponent<AudioSource> ().mute);
		music.GetComponent<MusicManager> ().UnmuteMusic ();
		Assert.False (music.GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void ReverseBeeperPlaysWhileReversingWithSoundOnAndIsMutedOtherwise () {
		Game.Load ("bus_parking1");
		AudioSource beeper = GameObject.Find ("ReverseSound").GetComponent<AudioSource> ();
		// Each GearBase click toggles reverse gear, and the beeper plays only in reverse.
		Game.Click ("GearBase");
		Engine.Frame ();
		Assert.True (beeper.isPlaying);
		Assert.False (beeper.mute);
		Game.Click ("GearBase");
		Engine.Frame ();
		Assert.False (beeper.isPlaying);

		// With sound off, reversing leaves the beeper stopped and muted. Turning sound back on
		// resumes it on the next frame, and a pause mutes it again.
		UserPrefs.isSound = false;
		Game.Click ("GearBase");
		Engine.Frame ();
		Assert.False (beeper.isPlaying);
		Assert.True (beeper.mute);

		UserPrefs.isSound = true;
		Engine.Frame ();
		Assert.True (beeper.isPlaying);
		Assert.False (beeper.mute);
		PlayPref.gameState = PlayPref.GameStatus.PAUSE;
		Engine.Frame ();
		Assert.True (beeper.mute);
	}

	[Fact]
	public void CrashWithSoundOffPlaysNothing () {
		Game.Load ("bus_parking1", () => UserPrefs.isSound = false);
		// A collision with a plain object crashes the bus.
		Game.Bus.SendMessage ("OnCollisionEnter", new Collision (new GameObject ("Wall").transform));
		Assert.True (Game.Opened ("Crashed"));
		Assert.False (GameObject.Find ("SoundManager").GetComponent<AudioSource> ().isPlaying);
	}
}
