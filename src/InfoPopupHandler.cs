/*
 * Keeps a static reference to itself from Start, fills a popup's title and text, and hides the
 * panel passed to ContinueBtn with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopupHandler : MonoBehaviour {

    public Text title, info;
    public static InfoPopupHandler infoPopupHandler;

    private void Start()
    {
        infoPopupHandler = this;
    }

    public void SetPopupDescription(string _title ,string _info)
    {
        title.text = _title;
        info.text = _info;
    }

    public void ContinueBtn(GameObject Panel)
    {
        SoundManager.instance.PlayButtonClickSound();
        Panel.SetActive(false);
    }

}
