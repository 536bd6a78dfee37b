using UnityEngine;

/// <summary>
/// Scales the popup down to 0 and back up to 1 to mark a message change. Update eases the x and y
/// scale toward targetScale.
/// </summary>
public class InstrutionPopupHandler : MonoBehaviour
{
    public GameObject tapText;
    float scaleDown;
    float scaleUp = 1;

    float targetScale, dest;

    bool isShowTextTap = true;
    // Use this for initialization
    void Start()
    {
        PlayScaleUpAnimtion();
    }

    // Update is called once per frame
    void Update()
    {
        dest = Mathf.Lerp(this.transform.localScale.x, targetScale, Time.deltaTime * 10);
        this.transform.localScale = new Vector3(dest, dest, this.transform.localScale.z);
    }

    public void PlayScaleDownAnimtion(bool isTapTextOn)
    {
        // The tap text of the message going away is not shown any more.
        CancelInvoke("ShowTapText");
        ActivateTapText(false);
        targetScale = scaleDown;
        isShowTextTap = isTapTextOn;
        // Scales back up after 0.5 s, in step with the 0.5 s delay InstructionManager waits before
        // changing the text.
        Invoke("PlayScaleUpAnimtion", 0.5f);
    }
    void PlayScaleUpAnimtion()
    {
        targetScale = scaleUp;
        if (isShowTextTap)
            Invoke("ShowTapText", 1.5f);
    }



    void ActivateTapText(bool state)
    {
        tapText.SetActive(state);
    }
    void ShowTapText()
    {
        ActivateTapText(true);
    }
}
