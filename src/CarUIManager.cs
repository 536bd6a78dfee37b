/*
 * Holds the race dashboard references behind a static instance. When the scene starts, it hides
 * the on-screen gas, brake, left, right and hand-brake controls, and it closes the race start
 * panel three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarUIManager : MonoBehaviour
{
    public static CarUIManager instance;

    public RCCDashboardInputs rccCanvas;
    public RectTransform kmh_Image;
    public RectTransform rpm_Image;
    public RCCUIController gasPedal_Image;
    public RCCUIController brakePedal_Image;
    public RCCUIController leftPedal_Image;
    public RCCUIController rightPedal_Image;
    public RCCUIController handBrake_Image;

    public GameObject raceStartPanel;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        gasPedal_Image.gameObject.SetActive(false);
        brakePedal_Image.gameObject.SetActive(false);
        leftPedal_Image.gameObject.SetActive(false);
        rightPedal_Image.gameObject.SetActive(false);
        handBrake_Image.gameObject.SetActive(false);

        // Invoke finds the method by its name, so renaming DisableRaceStartPanel means changing
        // this string too.
        Invoke("DisableRaceStartPanel", 3);
    }

    void DisableRaceStartPanel()
    {
        raceStartPanel.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {

    }
}
