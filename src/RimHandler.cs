/*
 * Drives one button in the rim or colour grid. IsRim chooses which purchase record rimId is
 * checked against, for the user's selected car, and Start shows the purchased mark for owned
 * items.
 */
using UnityEngine;

public class RimHandler : MonoBehaviour
{

    public GameObject blueGlow;
    public GameObject greenGlow;
    public GameObject purchasedSymbol;

    public int rimId;
    public bool IsRim;
    // Use this for initialization
    void Start()
    {
        if (IsRim)
        {
            if (CustomizationData.IsRimPurchased(DataStorage.GetUserSelectedCar(), rimId))
                purchasedSymbol.SetActive(true);
        }
        else
        {
            if (CustomizationData.IsColorPurchased(DataStorage.GetUserSelectedCar(), rimId))
                purchasedSymbol.SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowGLow()
    {
        HideGlow();

        if (IsRim && CustomizationData.IsRimPurchased(DataStorage.GetUserSelectedCar(), rimId))
        {
            greenGlow.SetActive(true);
            purchasedSymbol.SetActive(true);
        }
        else if (!IsRim && CustomizationData.IsColorPurchased(DataStorage.GetUserSelectedCar(), rimId))
        {
            greenGlow.SetActive(true);
            purchasedSymbol.SetActive(true);
        }
        else
        {
            blueGlow.SetActive(true);
        }

        // Disabling the Button keeps the highlighted item from being picked again until HideGlow
        // re-enables it. CarCustomization clears all glows before calling ShowGLow.
        gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
    }
    public void HideGlow()
    {
        blueGlow.SetActive(false);
        greenGlow.SetActive(false);
        gameObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
    }
}
