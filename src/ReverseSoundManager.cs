/*
 * Plays the attached clip while Steer.reverse is set in drive or free mode and mutes it in every
 * other state. In those modes each frame first unmutes, then mutes again if sound is off or the
 * mission or game is complete; isSoundMute records that so a later frame can clear it once sound
 * is on.
 */
using UnityEngine;

[System.Serializable]
public class ReverseSoundManager : MonoBehaviour {
		[System.NonSerialized]
		public static bool isSoundPaused =false;
		public bool isSoundMute = false;

		public ReverseSoundManager () {}

		public void Start () {
			isSoundPaused = false;
			isSoundMute = false;
		}

		public void Update () {
				if (PlayPref.gameState == PlayPref.GameStatus.DRIVEMODE || PlayPref.gameState == PlayPref.GameStatus.FREEMODE) {
				this.audio.mute = false;
				if (Steer.reverse && !this.audio.isPlaying && UserPrefs.isSound) {
					this.audio.Play ();
				} else if (!Steer.reverse && this.audio.isPlaying) {
					this.audio.Stop ();
				}

				// The play call above runs first, so while this static flag stays set the clip is
				// started and stopped in the same frame.
				if(isSoundPaused) {
                    this.audio.Stop();
                }

                if(UserPrefs.isSound == false){
                    this.audio.mute = true;
                    isSoundMute = true;
                }

                if(PlayPref.gameState == PlayPref.GameStatus.MISSIONCOMPLETE || PlayPref.gameState == PlayPref.GameStatus.GAMECOMPLETE){
                	if(!isSoundMute){
						this.audio.mute = true;
						isSoundMute = true;
                }
            }

            if(isSoundMute 
            	&& UserPrefs.isSound == true
            	 && PlayPref.gameState != PlayPref.GameStatus.MISSIONCOMPLETE)
                {
                    this.audio.mute = false;
                    isSoundMute = false;
                }

			} else {
                this.audio.mute = true;
             }
		}

		public void muteSound () {
		this.audio.mute = true;
	    }

		public void UnmuteSound () {
			this.audio.mute = false;
		}
		
	}
