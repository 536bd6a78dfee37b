/*
 * Registers itself as instance and starts the background music when enabled, and stops the music
 * when disabled. At Start, unless testing, it shows only the track for the stored track number,
 * uses the matching skybox and then asks the race start panel to set its city images.
 */
using UnityEngine;

public class TrackController : MonoBehaviour {
	public static TrackController instance;
	public GameObject[] tracks;
	public GameObject[] waypointsLeft;
	public GameObject[] waypointsRight;

	public Material[] skyboxMatirialsList;

	void OnEnable () { 
		instance = this;
		SoundManager.instance.PlayGameBackground ();
	}
	void OnDisable () {
		SoundManager.instance.StopGameBackground ();
	}
	void Start () {
		if (!Globals.isTesting) {
			SetTracks ();
			Racestart_PanelScript.instance.SetCityImages ();
		}
	}
	private void SetTracks () {
		foreach (GameObject track in tracks) {
			track.SetActive (false);
		}
		// The stored track number starts at 1, so track 1 uses index 0 in both the track array and
		// the skybox array.
		tracks [DataStorage.GetCurrentTrack () - 1].SetActive (true);
		RenderSettings.skybox= skyboxMatirialsList[DataStorage.GetCurrentTrack ()-1];
	}
}
