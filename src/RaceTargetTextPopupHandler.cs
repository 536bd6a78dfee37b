/*
 * Puts the goal sentence for the current round in a message text at Start and sets the target
 * scale to 1. PlayScaleDownAnimtion sets the target to scaleDown, which is 0 unless set elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceTargetTextPopupHandler : MonoBehaviour {


    public Text msgText;

    private float scaleDown;
    private float scaleUp = 1f;
    private bool isShowTextTap = true;
    private float targetScale;
    private float dest;
    // Use this for initialization
    void Start() {
        SetGoalText();
        PlayScaleUpAnimtion();
    }

    // Update is called once per frame
    void Update() {

    }

    public void PlayScaleDownAnimtion(bool isTapTextOn) {
        ActivateTapText(false);

        targetScale = scaleDown;

    }


    private void PlayScaleUpAnimtion() {
        targetScale = scaleUp;

    }


    private void ActivateTapText(bool state) {

    }

    private void ShowTapText() {
        ActivateTapText(true);
    }

    /// <summary>
    /// Globals.roundId must be between 0 and 3, the range RaceGoalTextData holds.
    /// </summary>
    public void SetGoalText() {
        msgText.text = RaceGoalTextData.GetRaceGoalText(Globals.roundId);
    }
}
