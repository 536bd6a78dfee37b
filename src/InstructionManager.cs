/*
 * Runs a tap-and-tilt driving tutorial. Start shows the car, flags the race as started, and after
 * 4.76 s shows the first message and stops the follow camera. popupCounter indexes messages: taps
 * advance from messages 0 and 3, and tilts advance from 1 and 2. Each advance waits
 * popupChangeDelay, then an Invoke'd handler raises the counter and shows the next text. A tap on
 * the last message hides the popup, calls OnInstruction on the car controller and restores the
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionManager : MonoBehaviour
{
    public GameObject car;
    public GameObject popup;
    public Text desc;

    public Text tapPopup;

    public RCCCarCamera rccCarCamera;
    public GameObject titlIcon;

    public InstrutionPopupHandler instrutionPopupHandler;

    private string[] messages = { "Welcome To City Car Racing 3D Game!",
        "Tilt your device left to turn left.",
        "OK, Appreciable! Now tilt to the right.",
        "Good Job. Just Concentrate on Drive for now - automatic acceleration & assisted braking will manage the rest",
        "OK, looks like it's time for the race!"
    };

    int popupCounter;
    bool canMove;
    float timer;
    /// <summary>
    /// isLeft and isRight arm the tilt check; the Complete flags report that the threshold was
    /// reached.
    /// </summary>
    internal bool isLeft;
    internal bool isRight;
    internal bool isLeftTiltComplete;
    internal bool isRightTiltComplete;

    float popupChangeDelay = 0.5f;

    void Start()
    {
        car.SetActive(true);
        Globals.isRaceStart = true;
        Invoke("StartInstruct", 4.76f);
    }
    void StartInstruct()
    {
        ActivateIntructionPopup(true, messages[0]);
        rccCarCamera.enabled = false;
    }

    void ActivateIntructionPopup(bool state, string msg)
    {
        popup.SetActive(state);
        desc.text = string.Empty + msg;
    }

    void Update()
    {
        // A tap counts only once the message it answers is up: none while the intro or a message
        // change is still pending.
        if (Input.GetMouseButtonDown(0) && !IsInvoking())
        {
            if (popupCounter == 0)
            {
                instrutionPopupHandler.PlayScaleDownAnimtion(false);
                tapPopup.gameObject.SetActive(false);
                Invoke("ActivatePopupOnLeft", popupChangeDelay);
            }
            else if (popupCounter < messages.Length - 1)
            {
                // Taps on messages 1 and 2 are ignored, because those steps advance by tilting.
                if (popupCounter <= 2)
                    return;
                instrutionPopupHandler.PlayScaleDownAnimtion(true);
                Invoke("ActivateOnOther", popupChangeDelay);
            }
            else
            {
                // Reached at counter 4, the last message, where the tutorial hands control to the
                // car.
                ActivateIntructionPopup(false, messages[0]);
                car.GetComponent<RCCCarControllerV2>().OnInstruction();

                rccCarCamera.enabled = true;
            }


        }

        // Tilt is checked every frame while message 1 or 2 is up. The flags are cleared so each
        // step fires only once.
        if (popupCounter == 1)
        {
            TiltDevice();
            if (isLeftTiltComplete)
            {
                isLeft = false;
                isLeftTiltComplete = false;
                instrutionPopupHandler.PlayScaleDownAnimtion(false);
                tapPopup.gameObject.SetActive(false);
                Invoke("ActivatePopupOnRight", popupChangeDelay);
            }
        }
        else if (popupCounter == 2)
        {
            TiltDevice();
            if (isRightTiltComplete)
            {
                isRight = false;
                isRightTiltComplete = false;
                instrutionPopupHandler.PlayScaleDownAnimtion(true);
                Invoke("ActivateOnOther", popupChangeDelay);
            }
        }
      

    }

    void ActivatePopupOnLeft()
    {
        popupCounter++;
        ActivateIntructionPopup(true, messages[popupCounter]);
        ActiveLeftIndication();
        titlIcon.SetActive(true);
    }

    void ActivatePopupOnRight()
    {
        popupCounter++;
        ActivateIntructionPopup(true, messages[popupCounter]);
        titlIcon.SetActive(true);
        ActiveRightIndication();
    }
    void ActivateOnOther()
    {
        popupCounter++;
        ActivateIntructionPopup(true, messages[popupCounter]);
        titlIcon.SetActive(false);
    }


    void TiltDevice()
    {
        // Scales acceleration.x by 10 to get the roll in degrees, mirrored on the icon. A reading
        // of -0.35 gives -3.5, past the -3 left threshold. Arrow keys stand in for tilting.
        float tilt = Input.acceleration.x * 10;

        Vector3 dir = rccCarCamera.transform.eulerAngles;
        dir.z = tilt;
        rccCarCamera.transform.eulerAngles = dir;

        Vector3 iconDir = titlIcon.transform.eulerAngles;
        iconDir.z = -tilt;
        titlIcon.transform.eulerAngles = iconDir;


        if (isLeft)
        {
            if (tilt <= -3 || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                isLeftTiltComplete = true;
            }
        }
        else if (isRight)
        {
            if (tilt >= 3 || Input.GetKeyDown(KeyCode.RightArrow))
            {
                isRightTiltComplete = true;
            }
        }
    }
    /// <summary>
    /// The left check is armed 1.5 s after the message appears, so a tilt already under way does
    /// not complete it at once.
    /// </summary>
    void ActiveLeftIndication()
    {
        Invoke("ActivateLeft", 1.5f);
    }
    void ActivateLeft()
    {
        isLeft = true;

    }

    void ActiveRightIndication()
    {
        Invoke("ActivateRight", 1.5f);
    }
    void ActivateRight()
    {
        isRight = true;
    }
}
