/*
 * Runs the car customization screen. Awake shows the user's chosen car and binds its renderer.
 * Buttons then move between a main panel and the colour or rim panels, and each of those offers a
 * pattern choice that leads to an official grid or a "more" grid. Picking a grid item previews it
 * on the car at once and keeps the last owned choice in prevColorId or prevRimId, so
 * ResetValueOnBack can restore it when the user backs out of an unbought preview. Price buttons
 * spend gold and record purchases through CustomizationData. Update eases the paint toward
 * newColor and treats Escape as back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarCustomization : MonoBehaviour
{

    //img 
    public GameObject officeialRimtexture;

    //Main Panel 
    public GameObject mainPanel;

    //panels
    public GameObject colorPanel;
    public GameObject rimPanel;


    //rim Panel
    public RimHandler[] rimHandlers;
    public GameObject rimPriceButton;
    public Text rimPriceText;

    //color Panel
    public RimHandler[] colorHandlers;
    public GameObject colorPriceButton;
    public Text colorPriceText;

    public GameObject colorPatternSelection;
    public GameObject officialColorSlectionPanel;
    public GameObject moreColorSelectionPanel;

    public GameObject rimPatternSelection;
    public GameObject officialRimSlectionPanel;
    public GameObject moreRimSelectionPanel;

    public Image officialColorButton;
    private int carId;
    /// <summary>
    /// Holds the id highlighted in whichever grid is open, colour or rim. It is -1 until a panel
    /// opens.
    /// </summary>
    private int selectedRimId;
    /// <summary>
    /// prevColorId and prevRimId hold the last owned choice that backing out of an unbought preview
    /// restores.
    /// </summary>
    private int prevColorId;
    private int prevRimId;
    /// <summary>
    /// Both lists are indexed by car id, so allCarList[i] and allCarRenderers[i] must refer to the
    /// same car.
    /// </summary>
    public List<GameObject> allCarList = new List<GameObject>();
    public List<Renderer> allCarRenderers = new List<Renderer>();

    /// <summary>
    /// Each per-car list supplies the five rim grid sprites. rimTexturesOfficial instead holds one
    /// sprite per car id.
    /// </summary>
    public List<Sprite> rimTexturesAudi = new List<Sprite>();
    public List<Sprite> rimTexturesCamero = new List<Sprite>();
    public List<Sprite> rimTexturesDodge = new List<Sprite>();
    public List<Sprite> rimTexturesJaguar = new List<Sprite>();
    public List<Sprite> rimTexturesMastang = new List<Sprite>();
    public List<Sprite> rimTexturesOfficial = new List<Sprite>();

    private Color newColor;
    private Renderer rend;

    /// <summary>
    /// Multiplies Time.deltaTime in the paint fade. A larger value fades faster; it is not a time
    /// in seconds.
    /// </summary>
    float duration = 2f;


    //Fade Loader

    public GameObject fadePanel;
    public Image filledProcess;
    /// <summary>
    /// Scene load started by LoadCarSelection and polled by ShowProcess.
    /// </summary>
    AsyncOperation fasync;


    public static CarCustomization instance;

    bool isRimChanged;

    float alphaMin = 0.2f;
    float alphaMax = 1f;


    public GameObject storePanel;

    public GameObject notEnoughPopup;
    public Text titleText, descriptionText;

    AdmobManager admobManager;

    public void OnStoreClicked()
    {
        storePanel.SetActive(true);
    }
    public void OnStoreBack()
    {
        storePanel.SetActive(false);
    }
    /// <summary>
    /// Must run before the first Update, because Update reads rend. Only the selected car in
    /// allCarList is activated here.
    /// </summary>
    void Awake()
    {
        selectedRimId = -1;
        carId = DataStorage.GetUserSelectedCar();
        rend = allCarRenderers[carId];
        allCarList[carId].SetActive(true);
        // Starts the fade target at the stored paint, so the car does not fade away from its saved
        // colour on entry.
        newColor = CarData.GetCarButtonColour(CarData.GetCarPaintId(carId), carId);
        SetOfficialColorOfCarInButton();
    }

    void Start()
    {
        instance = this;
        LoadRimUIButtonsImage();
        // Needs an object named "AdmobManager" in the scene. GameObject.Find returns null
        // otherwise, and the GetComponent call then throws.
        admobManager = GameObject.Find("AdmobManager").GetComponent<AdmobManager>();
        admobManager.ShowInterstitial();
    }

    void Update()
    {

        // Lerp by Time.deltaTime * 2: at 60 fps each frame closes about 3.3% of the remaining gap,
        // so a colour change eases in rather than snapping.
        rend.material.color = Color.Lerp(rend.material.color, newColor, Time.deltaTime * duration);


        // Escape follows the same layered back-out as the on-screen back button.
        if (Input.GetKeyDown(KeyCode.Escape))
            LoadCarSelection();
    }

    void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClickSound();
    }

    /// <summary>
    /// Only car ids 0 to 4 get sprites; any other id leaves the grid images unchanged. Each branch
    /// needs five rim handlers and five sprites in that car's list.
    /// </summary>
    void LoadRimUIButtonsImage()
    {
        if (DataStorage.GetUserSelectedCar() == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                rimHandlers[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesAudi[i];
            }
            // The official sprite is indexed by car id, so car 2 shows rimTexturesOfficial[2].
            officeialRimtexture.gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesOfficial[DataStorage.GetUserSelectedCar()];
        }
        if (DataStorage.GetUserSelectedCar() == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                rimHandlers[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesCamero[i];
            }
            officeialRimtexture.gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesOfficial[DataStorage.GetUserSelectedCar()];
        }
        if (DataStorage.GetUserSelectedCar() == 2)
        {
            for (int i = 0; i < 5; i++)
            {
                rimHandlers[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesDodge[i];
            }
            officeialRimtexture.gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesOfficial[DataStorage.GetUserSelectedCar()];
        }
        if (DataStorage.GetUserSelectedCar() == 3)
        {
            for (int i = 0; i < 5; i++)
            {
                rimHandlers[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesJaguar[i];
            }
            officeialRimtexture.gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesOfficial[DataStorage.GetUserSelectedCar()];
        }
        if (DataStorage.GetUserSelectedCar() == 4)
        {
            for (int i = 0; i < 5; i++)
            {
                rimHandlers[i].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesMastang[i];
            }
            officeialRimtexture.gameObject.transform.GetChild(0).GetComponent<Image>().sprite = rimTexturesOfficial[DataStorage.GetUserSelectedCar()];
        }
    }


    /// <summary>
    /// Backs out one level per call. It closes the store first, then the open sub-panel (same steps
    /// as OnSubBack), and leaves the scene only when the main panel is showing.
    /// </summary>
    public void LoadCarSelection()
    {
        if (storePanel.activeSelf)
        {
            storePanel.SetActive(false);
        }
        else if (!mainPanel.activeSelf)
        {
            if (colorPanel.activeSelf)
            {
                if (colorPatternSelection.activeSelf)
                {
                    ActivateColorPattern(false);
                    ActivateMainPanel(true);
                    ActivateColorPanel(false);
                }
                else if (moreColorSelectionPanel.activeSelf)
                {
                    ActivateColorPattern(true);
                    ActivateMoreColor(false);
                    HideColorGlow();
                    ResetValueOnBack(true);
                }
                else if (officialColorSlectionPanel.activeSelf)
                {
                    ActivateColorPattern(true);
                    ActivateOfficialColor(false);
                }
            }
            else if (rimPanel.activeSelf)
            {
                if (rimPatternSelection.activeSelf)
                {
                    ActivateRimPattern(false);
                    ActivateMainPanel(true);
                    ActivateRimPanel(false);
                }
                else if (moreRimSelectionPanel.activeSelf)
                {
                    ActivateRimPattern(true);
                    ActivateMoreRim(false);
                    HideRimGlow();
                    ResetValueOnBack(false);
                }
                else if (officialRimSlectionPanel.activeSelf)
                {
                    ActivateRimPattern(true);
                    ActivateOfficialRim(false);
                }
            }
        }
        else
        {
            showFadePanel();

            fasync = Application.LoadLevelAsync("CarSelectionMain");
            // The bar is reset to empty before ShowProcess starts copying the load progress into
            // it.
            filledProcess.fillAmount = 0;
            StartCoroutine("ShowProcess");
        }
    }

    public void showFadePanel()
    {
        fadePanel.ActivateGameObject(true);
    }
    /// <summary>
    /// Copies the load progress to the bar once a frame (yield return 0 waits one frame) until the
    /// operation reports done.
    /// </summary>
    IEnumerator ShowProcess()
    {
        while (!fasync.isDone)
        {
            filledProcess.fillAmount = fasync.progress;
            yield return 0;
        }
    }




    private void ActivateMainPanel(bool state)
    {
        mainPanel.SetActive(state);
    }
    private void ActivateColorPanel(bool state)
    {
        colorPanel.SetActive(state);
    }
    private void ActivateRimPanel(bool state)
    {
        rimPanel.SetActive(state);
    }

    /// <summary>
    /// Saves the current paint and rim so backing out of an unbought preview can restore them.
    /// selectedRimId, shared by both grids, starts from the car's own choice, so backing out
    /// without picking keeps it.
    /// </summary>
    public void OnCLickPaint()
    {
        PlayButtonClickSound();
        ActivateMainPanel(false);
        ActivateColorPanel(true);
        ActivateColorPattern(true);
        // Both ids are saved because OnSelectColor and ResetValueOnBack fall back on prevColorId.
        prevColorId = CarData.GetCarPaintId(carId);
        prevRimId = CarData.GetCarRimId(carId);
        selectedRimId = prevColorId;
    }
    public void OnCLickRim()
    {
        PlayButtonClickSound();
        ActivateMainPanel(false);
        ActivateRimPanel(true);
        ActivateRimPattern(true);
        prevRimId = CarData.GetCarRimId(carId);
        selectedRimId = prevRimId;
    }

    /// <summary>
    /// Each state goes back one step. The pattern view returns to the main panel. A "more" grid
    /// returns to the pattern view, clearing glows and the price and undoing any unbought preview.
    /// An official grid returns to the pattern view.
    /// </summary>
    public void OnSubBack()
    {
        if (colorPanel.activeSelf)
        {
            if (colorPatternSelection.activeSelf)
            {
                ActivateColorPattern(false);
                ActivateMainPanel(true);
                ActivateColorPanel(false);
            }
            else if (moreColorSelectionPanel.activeSelf)
            {
                ActivateColorPattern(true);
                ActivateMoreColor(false);
                HideColorGlow();
                ResetValueOnBack(true);
            }
            else if (officialColorSlectionPanel.activeSelf)
            {
                ActivateColorPattern(true);
                ActivateOfficialColor(false);
            }
        }
        else if (rimPanel.activeSelf)
        {
            if (rimPatternSelection.activeSelf)
            {
                ActivateRimPattern(false);
                ActivateMainPanel(true);
                ActivateRimPanel(false);
            }
            else if (moreRimSelectionPanel.activeSelf)
            {
                ActivateRimPattern(true);
                ActivateMoreRim(false);
                HideRimGlow();
                ResetValueOnBack(false);
            }
            else if (officialRimSlectionPanel.activeSelf)
            {
                ActivateRimPattern(true);
                ActivateOfficialRim(false);
            }
        }
    }



    /// <summary>
    /// Tints the official colour button with CarData's official colour; Awake calls it once.
    /// </summary>
    private void SetOfficialColorOfCarInButton()
    {
        officialColorButton.color = CarData.GetOfficialColor();
    }


    /// <summary>
    /// Rim Section
    /// </summary>
    public void OnSelectRim(int id)
    {
        // The highlight being replaced becomes the restore point only if it is owned. For example,
        // the car has owned rim 1 and the user taps unowned rim 3, so prevRimId stays 1; backing
        // out then puts rim 1 back.
        if (CustomizationData.IsRimPurchased(carId, selectedRimId))
        {
            prevRimId = selectedRimId;
        }
        selectedRimId = id;
        HideRimGlow();

        if (!CustomizationData.IsRimPurchased(carId, id))
        {
            // The price button appears only for an unowned rim.
            SetRimPrice();
        }

        // ShowGLow shows green when the item is owned, blue otherwise, and disables that button.
        rimHandlers[id].ShowGLow();
        rimHandlers[id].GetComponent<RimHandler>().purchasedSymbol.GetComponent<Image>().color = new Color32(0, 255, 0, 255);

        // The rim is applied to the car and stored at once, even when unowned, as a preview.
        // ResetValueOnBack reverts it if the user backs out unbought.
        if (CarData.GetCarRimId(carId) != id)
        {
            CarData.SetCarRimId(carId, id);
            allCarList[carId].GetComponent<CarHandler>().ChangeRim(id);
        }

        // Whitens every purchased symbol, then marks only the selected one green.
        for (int i = 0; i < rimHandlers.Length; i++)
        {
            rimHandlers[i].GetComponent<RimHandler>().purchasedSymbol.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        rimHandlers[id].GetComponent<RimHandler>().purchasedSymbol.GetComponent<Image>().color = new Color32(0, 255, 0, 255);
    }



    /// <summary>
    /// Also hides the shared price button, which is attached to whichever handler was last priced.
    /// </summary>
    void HideRimGlow()
    {
        foreach (RimHandler handler in rimHandlers)
        {
            handler.HideGlow();
        }
        rimPriceButton.SetActive(false);
    }

    void SetRimPrice()
    {
        rimPriceButton.SetActive(true);
        // The single price button is re-parented under the selected item and placed 50 units above
        // its anchor, so it follows the highlight.
        rimPriceButton.transform.SetParent(rimHandlers[selectedRimId].transform);
        rimPriceButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 50);
        rimPriceText.text = string.Empty + CustomizationData.GetGoldForRimPrice(carId, selectedRimId);

    }


    public void OnClickRimPriceButton()
    {
        PlayButtonClickSound();
        // Reads the price for the selected car and rim; car 4, rim 2 costs 3.
        int goldToDeduct = CustomizationData.GetGoldForRimPrice(carId, selectedRimId);

        int currGold = DataStorage.GetGold();



        // Equal gold is enough: a price of 2 with 2 gold leaves 0.
        if (goldToDeduct <= currGold)
        {
            /// If gold is more than 
            ///     deduct the asked gold from current gold
            ///     update the data storsge
            ///     mark the rim as purchased
            ///     show the rim glow and hide rim button
            DataStorage.SetGold(currGold - goldToDeduct);
            HeaderController.instance.UpdateGolds();
            // The purchased flag is set before ShowGLow below, so the glow turns green instead of
            // blue.
            CustomizationData.SetRimAsPurchased(true, carId, selectedRimId);
            Statistics.UpdateGameGoldSpend(goldToDeduct);

            rimHandlers[selectedRimId].ShowGLow();
            rimPriceButton.SetActive(false);
            DataStorage.SetTotalRimPurchased();
        }
        else
        {
            OpenNotEnoughGoldPopup();
            /// If less show pop up to go to store
        }
    }

    /// <summary>
    /// Replaces the not-enough-gold popup with the store panel.
    /// </summary>
    public void OnPurchaseClicked()
    {
        notEnoughPopup.SetActive(false);
        storePanel.SetActive(true);
    }

    public void OnCloseClicked()
    {
        notEnoughPopup.SetActive(false);
    }


    public void OnClickOfficialRim()
    {
        PlayButtonClickSound();
        ActivateRimPattern(false);
        ActivateOfficialRim(true);
    }

    public void OnClickMoreRim()
    {
        PlayButtonClickSound();
        ActivateRimPattern(false);
        ActivateMoreRim(true);
    }

    void ActivateOfficialRim(bool state)
    {
        officialRimSlectionPanel.SetActive(state);
    }
    void ActivateMoreRim(bool state)
    {
        moreRimSelectionPanel.SetActive(state);
    }
    void ActivateRimPattern(bool state)
    {
        rimPatternSelection.SetActive(state);
    }


    /// <summary>
    /// Switches to the official rim, stored as -1, only when another rim is in use. prevRimId also
    /// becomes -1, so that is what backing out of a later unbought pick restores.
    /// </summary>
    public void OnClickOfficialRimButton()
    {
        PlayButtonClickSound();
        Debug.Log(" " + CarData.GetCarPaintId(carId));
        if (CarData.GetCarRimId(carId) != -1)
        {
            prevRimId = -1;
            Debug.Log("sel  " + selectedRimId);
            allCarList[carId].GetComponent<CarHandler>().ChangeRim(prevRimId);
            CarData.SetCarRimId(carId, prevRimId);
        }
    }



    /////Color Section

    public void OnSelectColor(int id)
    {
        // Colour ids share selectedRimId with the rim grid; only one grid is open at a time.
        if (CustomizationData.IsColorPurchased(carId, selectedRimId))
        {
            prevColorId = selectedRimId;
        }
        selectedRimId = id;
        // newColor is set for every pick, owned or not, so Update fades the car to the preview.
        newColor = CarData.GetCarButtonColour(id, carId);
        HideColorGlow();

        if (!CustomizationData.IsColorPurchased(carId, id))
        {
            SetColorPrice();
        }
        else
        {
            // Only an owned colour is stored. An unowned one stays a preview until it is bought or
            // undone on back.
            CarData.SetCarPaintId(carId, selectedRimId);
        }
        colorHandlers[id].ShowGLow();

        for (int i = 0; i < colorHandlers.Length; i++)
        {
            colorHandlers[i].GetComponent<RimHandler>().purchasedSymbol.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        colorHandlers[id].GetComponent<RimHandler>().purchasedSymbol.GetComponent<Image>().color = new Color32(0, 255, 0, 255);
    }

    void HideColorGlow()
    {
        foreach (RimHandler handler in colorHandlers)
        {
            handler.HideGlow();
        }
        colorPriceButton.SetActive(false);
    }

    void SetColorPrice()
    {
        colorPriceButton.SetActive(true);
        colorPriceButton.transform.SetParent(colorHandlers[selectedRimId].transform);
        colorPriceButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 50);
        colorPriceText.text = string.Empty + CustomizationData.GetGoldForColorPrice(carId, selectedRimId);

    }


    public void OnClickColorPriceButton()
    {
        PlayButtonClickSound();
        int goldToDeduct = CustomizationData.GetGoldForColorPrice(carId, selectedRimId);

        int currGold = DataStorage.GetGold();

        if (goldToDeduct <= currGold)
        {
            /// If gold is more than 
            ///     deduct the asked gold from current gold
            ///     update the data storsge
            ///     mark the color as purchased
            ///     show the color glow and hide color button
            DataStorage.SetGold(currGold - goldToDeduct);
            HeaderController.instance.UpdateGolds();
            CustomizationData.SetColorAsPurchased(true, carId, selectedRimId);
            // Stores the paint here because OnSelectColor did not store an unowned colour.
            CarData.SetCarPaintId(carId, selectedRimId);
            Statistics.UpdateGameGoldSpend(goldToDeduct);

            colorHandlers[selectedRimId].ShowGLow();
            colorPriceButton.SetActive(false);
            DataStorage.SetTotalCarsPainted();
        }
        else
        {
            OpenNotEnoughGoldPopup();
            ///Open popup to purchase gold
        }
    }

    void OpenNotEnoughGoldPopup()
    {
        notEnoughPopup.SetActive(true);
        titleText.text = "Not Enough Gold!";
        descriptionText.text = "Would You Like to Purchase Gold?";
    }


    public void OnClickOfficialColor()
    {
        PlayButtonClickSound();
        ActivateColorPattern(false);
        ActivateOfficialColor(true);
    }

    public void OnClickMoreColor()
    {
        PlayButtonClickSound();
        ActivateColorPattern(false);
        ActivateMoreColor(true);
    }

    void ActivateOfficialColor(bool state)
    {
        officialColorSlectionPanel.SetActive(state);
    }
    void ActivateMoreColor(bool state)
    {
        moreColorSelectionPanel.SetActive(state);
    }
    void ActivateColorPattern(bool state)
    {
        colorPatternSelection.SetActive(state);
    }

    /// <summary>
    /// Official paint is stored as -1, and the car fades to CarData's official colour. prevColorId
    /// becomes -1, making it the restore target.
    /// </summary>
    public void OnClickOfficialColorButton()
    {
        PlayButtonClickSound();
        newColor = CarData.GetOfficialColor();
        CarData.SetCarPaintId(carId, -1);
        prevColorId = -1;
    }


    /// <summary>
    /// Keeps the highlighted item if it is owned; otherwise restores the saved previous paint or
    /// rim. isColor picks the grid.
    /// </summary>
    void ResetValueOnBack(bool isColor)
    {
        if (isColor)
        {
            if (CustomizationData.IsColorPurchased(carId, selectedRimId))
            {
                CarData.SetCarPaintId(carId, selectedRimId);
            }
            else
            {
                Debug.Log(selectedRimId + "  prev " + prevColorId);
                // Resetting newColor makes Update fade the car back to the restored paint.
                newColor = CarData.GetCarButtonColour(prevColorId, carId);
                CarData.SetCarPaintId(carId, prevColorId);
            }
        }
        else
        {
            if (CustomizationData.IsRimPurchased(carId, selectedRimId))
            {
                Debug.Log("set P rim " + selectedRimId);
                CarData.SetCarRimId(carId, selectedRimId);
            }
            else
            {
                Debug.Log(prevRimId + "   " + selectedRimId);
                // The car's rim is changed only when it differs from the preview, matching the
                // check in OnSelectRim.
                if (prevRimId != selectedRimId)
                {
                    allCarList[carId].GetComponent<CarHandler>().ChangeRim(prevRimId);
                    Debug.Log("set P rim in else  " + selectedRimId);
                    CarData.SetCarRimId(carId, prevRimId);
                }
            }
        }
    }



}



/// <summary>
/// Holds gold prices and PlayerPrefs purchase flags per car and item. Price tables are indexed
/// [carId][itemId], so any id outside 0 to 4 throws IndexOutOfRangeException.
/// </summary>
public static class CustomizationData
{
    /// <summary>
    /// 0-->Audi,1-->Camero,2-->Dodge,3-->Jaguar,4-->Mustang;
    /// </summary>
    static int[][] rimPriceInGold = new int[][] { new int[] { 1, 2, 2, 2, 2 }, new int[] { 1, 2, 2, 2, 3 }, new int[] { 2, 2, 2, 2, 3 }, new int[] { 2, 2, 2, 3, 3 }, new int[] { 2, 2, 3, 3, 3 } };
    /// <summary>
    /// Uses the same car-by-item layout as the rim table.
    /// </summary>
    static int[][] colorPriceInGold = new int[][] { new int[] { 1, 2, 2, 2, 2 }, new int[] { 1, 2, 2, 2, 3 }, new int[] { 2, 2, 2, 2, 3 }, new int[] { 2, 2, 2, 3, 3 }, new int[] { 2, 2, 3, 3, 3 } };

    /// <summary>
    /// Each key is the prefix followed by the car id and item id as text, so car 1, rim 2 gives
    /// "kRimPurchased12".
    /// </summary>
    static string kRimPurchased = "kRimPurchased";
    static string kColorPurchased = "kColorPurchased";
    public static void SetRimAsPurchased(bool state, int carId, int rimId)
    {
        PlayerPrefs.SetInt(kRimPurchased + carId + rimId, state ? 1 : 0);
    }
    public static bool IsRimPurchased(int carId, int rimId)
    {
        // A missing key reads as 0, so nothing counts as bought until it is marked with true.
        return PlayerPrefs.GetInt(kRimPurchased + carId + rimId, 0) == 1 ? true : false;
    }

    public static void SetColorAsPurchased(bool state, int carId, int colorId)
    {
        PlayerPrefs.SetInt(kColorPurchased + carId + colorId, state ? 1 : 0);
    }
    public static bool IsColorPurchased(int carId, int colorId)
    {
        return PlayerPrefs.GetInt(kColorPurchased + carId + colorId, 0) == 1 ? true : false;
    }

    public static int GetGoldForRimPrice(int carId, int rimId)
    {
        return rimPriceInGold[carId][rimId];
    }
    public static int GetGoldForColorPrice(int carId, int colorId)
    {
        return colorPriceInGold[carId][colorId];
    }

}
