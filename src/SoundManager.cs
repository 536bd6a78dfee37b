/*
 * Keeps one set of audio sources alive across scenes, and a second copy that awakens while one
 * already exists destroys itself. The click and popup sounds check the SFX setting, while the
 * countdown, elimination and background sounds check the music setting. Pausing and resuming act
 * on the background track only.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource buttonClickSound;
	public AudioSource eliminationSound;
	public AudioSource popupSound;
	public AudioSource countDownSound;
	public AudioSource gameBackground;

	public static SoundManager instance;
	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
		// Keeps the object alive through scene loads, so instance stays usable in later scenes.
		DontDestroyOnLoad(gameObject);
	}
	public void PlayButtonClickSound () {
		if (DataStorage.IsSFXOn ()) {
			buttonClickSound.Play ();
		}
	}
	public void PlayPopupSound () {
		if (DataStorage.IsSFXOn ()) {
			popupSound.Play ();
		}
	}
	public void PlayCountDownSound () {
		if (DataStorage.IsMusicOn ()) {
			countDownSound.Play ();
		}
	}
	public void PlayEliminationMusic () {
		// The isPlaying check stops repeated calls from restarting the track.
		if (DataStorage.IsMusicOn () && !eliminationSound.isPlaying) {
			eliminationSound.Play ();
		}
	}
	public void StopEliminationMusic () {
		eliminationSound.Stop ();
	}

	public void PlayGameBackground () {
		if (DataStorage.IsMusicOn ()) {
			gameBackground.Play ();
		}
	}
	public void StopGameBackground () {
		// Stopping is gated by the music setting in the same way that starting is.
		if (DataStorage.IsMusicOn ()) {
			gameBackground.Stop ();
		}
	}	
	public void PauseAllMusic () {
		if (gameBackground.isPlaying) {
			gameBackground.Pause ();
		}
	}	
	public void ResumeAllMusic () {
		gameBackground.UnPause ();
	}	
	void StopAllMusic () {
		if (gameBackground.isPlaying) {
			gameBackground.Stop ();
		}
	}
}
