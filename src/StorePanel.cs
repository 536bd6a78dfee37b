/*
 * Switches a store between a cash tab and a gold tab by showing the chosen tab's panel and bottom
 * image and hiding the other tab's. The store opens on the cash tab.
 */
using UnityEngine;

public class StorePanel : MonoBehaviour
{
	public GameObject cashPanel;
	public GameObject goldPanel;
	public GameObject cashBottomImage;
	public GameObject goldBottomImage;

	void Start () {
		// Opening on cash also plays the click sound, so SoundManager.instance must exist when the
		// store starts.
		OnCashClicked ();
	}
	void Update () {
		
	}
	void PlayButtonClickSound () {
		SoundManager.instance.PlayButtonClickSound ();
	}
	public void OnCashClicked () {
		PlayButtonClickSound ();
		cashPanel.SetActive (true);
		cashBottomImage.SetActive (true);
		goldPanel.SetActive (false);
		goldBottomImage.SetActive (false);
	}
	public void OnGoldClicked () {
		PlayButtonClickSound ();
		cashPanel.SetActive (false);
		cashBottomImage.SetActive (false);
		goldPanel.SetActive (true);
		goldBottomImage.SetActive (true);
	}
}
