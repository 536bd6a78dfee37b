/*
 * Drives one city button on the city-select screen. On enable it reads saved progress to show or
 * hide the lock, may unlock the next city, and shows the pulse animation only on the stored
 * current track. Pointer handlers tint the image gold while hovered, but only when the lock
 * overlay is hidden. A click stores cityId as the current track and hands control to UiManager;
 * the OnClick path also shows an interstitial and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CitySelection : MonoBehaviour , IPointerClickHandler , IDragHandler , IPointerEnterHandler , IPointerExitHandler
{

    public int cityId;
    public GameObject lockObj;
    public GameObject lockObjbg;
    public GameObject buttonAnimation;
    AdmobManager admobManager;
    public Image image;

    private void OnEnable()
    {
        // Requires a scene object named exactly AdmobManager with that component; Find returns
        // null otherwise and this line throws.
        admobManager = GameObject.Find("AdmobManager").GetComponent<AdmobManager>();
        SetLock();
        // Runs after SetLock, so a city unlocked here keeps its lock overlay until the button is
        // enabled again.
        CheckCityCompletionRatio();

        int currentTrackId = DataStorage.GetCurrentTrack();
        if (currentTrackId == cityId)
        {
            buttonAnimation.SetActive(true);
        }
        else
        {
            buttonAnimation.SetActive(false);
        }
    }
    void Update()
    {
    }

    public void UPClick(Image img) {


       img.color = new Color32(255, 255, 255, 255);
    }

    public void DownClick(Image img) {

        if (!lockObj.activeSelf) {

            img.color = new Color32(199, 151, 6, 255);
        }
    }

    public void OnClick()
    {
        admobManager.ShowInterstitial();
       

        PlayButtonClickSound();
        DataStorage.SetCurrentTrack(cityId);
        UiManager.instance.OnTireClick();
     }

    private void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClickSound();
    }

    void SetLockStatus(bool status)
    {
        lockObj.SetActive(status);
        lockObjbg.SetActive(status);
        // Locking disables the Button on this same object so OnClick cannot fire, while the
        // pointer handlers below still run.
        transform.GetComponent<Button>().enabled = !status;
    }

    void SetLock()
    {

        if (DataStorage.IsCityUnlock(EnumData.GetCIty(cityId)))
        {
            SetLockStatus(false);
        }
        else
        {
            SetLockStatus(true);
        }
    }

    public void SetUnlock()
    {
        // Only the visuals and the city's cup round are unlocked here; the city's own unlock flag
        // in DataStorage is not written.
        SetLockStatus(false);
        if (!DataStorage.IsRoundUnlocked(EnumData.GetCIty(cityId),ROUNDS.CUP_ROUND))
        {
            DataStorage.UnlockRound(true, EnumData.GetCIty(cityId), ROUNDS.CUP_ROUND);
        }
    }

    /// <summary>
    /// Selects the track like OnClick, but with no interstitial or click sound.
    /// </summary>
    void OnMouseUp()
    {
        DataStorage.SetCurrentTrack(cityId);
        UiManager.instance.OnTireClick();

        print("city" + cityId);
    }

    void CheckCityCompletionRatio()
    {
      

        // Each completed level counts as 5, so 60 means 12 completed Mumbai levels; 11 levels give
        // 55 and LA stays locked. The IsCityUnlock check keeps the popup from showing again once
        // LA is unlocked.
        int Mum = DataStorage.GetLevelsCompletedInCity(CITIES.MUMBAI) * 5;
        if (!DataStorage.IsCityUnlock(CITIES.LA) && Mum >= 60)
        {
            DataStorage.UnlockCity(CITIES.LA);
            UiManager.instance.ActivateItemUnlockPopup(true);
            UiManager.instance.itemUnlockPopup.SetPopupDescription("City Unlock", "New City unlock");
        }

        int LA = DataStorage.GetLevelsCompletedInCity(CITIES.LA) * 5;
        if (!DataStorage.IsCityUnlock(CITIES.DUBAI) && LA >= 60)
        {
            DataStorage.UnlockCity(CITIES.DUBAI);
            UiManager.instance.ActivateItemUnlockPopup(true);
            UiManager.instance.itemUnlockPopup.SetPopupDescription("City Unlock", "New City unlock");
        }
    }

  

    public void OnPointerClick(PointerEventData eventData)
    {
        image.color = new Color32(255, 255, 255, 255);
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!lockObj.activeSelf)
        {
            image.color = new Color32(199, 151, 6, 255);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
   
            image.color = new Color32(255, 255, 255, 255);
    }
}
