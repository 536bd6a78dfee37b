/*
 * Drives one round button (cup, knockout, time trial or pink slip) in a row of sibling buttons for
 * the current city. On enable it maps roundID to a round, shows the lock or enables the button,
 * grants the round's first levels the first time it is found unlocked, and writes the completion
 * percentage. The button matching the stored round selection then selects itself, which tells
 * UiManager which round to load and asks LevelHandler to animate a level slot. Selection is
 * exclusive: selecting one clears the marker on every sibling.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundScript : MonoBehaviour {

    public int roundID;
    public GameObject lockObj;
    public GameObject selectedObj;
    public Text textPer;
    Button button;
    public GameObject buttonAnimation;
    ROUNDS round;

    void OnEnable()
    {
        // roundID follows GetRoundType: 0 cup, 1 knockout, 2 time trial, 3 pink slip.
        round = EnumData.GetRoundType(roundID);
        button = GetComponent<Button>();
        SetLock();
        CalculateRoundPercentage();
        // Read after SetLock because UnlockLevels may have just stored this round as the
        // selection, which makes a newly unlocked round the selected one.
        if(roundID==DataStorage.GetCurrentRoundSelection())
        {
            SetLatestUnlock();
        }
        else
        { 
        // Buttons that are not selected lose the animation even if SetLock just turned it on.
        buttonAnimation.SetActive(false);
        }
    }

    void SetLock()
    {

        if (DataStorage.IsRoundUnlocked(EnumData.GetCIty(DataStorage.GetCurrentTrack()), round))
        {
            lockObj.SetActive(false);
            buttonAnimation.SetActive(true);
            button.enabled =true;
            // Only reached for unlocked rounds, and it only acts while level 0 is still locked.
            UnlockLevels();
        }
        else
        {
            lockObj.SetActive(true);
            buttonAnimation.SetActive(false);
            button.enabled = false;
        }
    }
    void SetLatestUnlock()
    {
        // SelectRoundBtn returns early when this button is already marked selected, so the load
        // and animation calls below still run in that case.
        SelectRoundBtn();
        if (roundID==(int)ROUNDS.CUP_ROUND)
        {
            UiManager.instance.LoadCupRound();
        }
        else if (roundID==(int)ROUNDS.KNOCK_OUT)
        {
            UiManager.instance.LoadEleminationRound();
        }
        else if (roundID==(int)ROUNDS.PINK_SLIP)
        {
            UiManager.instance.LoadPinkSlipRound();
        }
        else if(roundID==(int)ROUNDS.TIME_TRIAL)
        {
            UiManager.instance.LoadTimeTravelRound();
        }
        SetButtonAnimation();


    }

    private void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClickSound();
    }
    public void SelectRoundBtn()
    {
        PlayButtonClickSound();
        // A second click on the already selected button does nothing beyond the sound.
        if (selectedObj.activeSelf)
        {
            return;
        }
        DeSelectRoundBtn();
        selectedObj.SetActive(true);
        if (roundID == (int)ROUNDS.CUP_ROUND)
        {
            UiManager.instance.LoadCupRound();
        }
        else if (roundID == (int)ROUNDS.KNOCK_OUT)
        {
            UiManager.instance.LoadEleminationRound();
        }
        else if (roundID == (int)ROUNDS.PINK_SLIP)
        {
            UiManager.instance.LoadPinkSlipRound();
        }
        else if(roundID==(int)ROUNDS.TIME_TRIAL)
        {
            UiManager.instance.LoadTimeTravelRound();
        }
        SetButtonAnimation();
    }

    void SetButtonAnimation()
    {
        if (roundID == (int)ROUNDS.CUP_ROUND || roundID == (int)ROUNDS.TIME_TRIAL)
        {
            LevelHandler.instance.SetLevelAnim(5);
        }
        else if(roundID==(int)ROUNDS.KNOCK_OUT)
        {
            LevelHandler.instance.SetLevelAnim(7);
        }
        else
        {
            LevelHandler.instance.SetLevelAnim(3);
        }
    }

    public void DeSelectRoundBtn()
    {
        // Assumes the parent has at least four children, each with a RoundScript; it clears every
        // one of them, this one included.
        for (int i = 0; i <4; i++)
        {
            transform.parent.gameObject.transform.GetChild(i).gameObject.GetComponent<RoundScript>().selectedObj.SetActive(false);
        }
    }

    public void CalculateRoundPercentage()
    {
        // Multiplies before the integer division so the result is not truncated to 0: 2 of 5
        // levels gives 200/5 = 40%, and 1 of 7 gives 100/7 = 14%.
        textPer.GetComponent<Text>().text = (100 * DataStorage.GetLevelsCompletedInRounds((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)roundID) / DataStorage.defaultRoundLevels[roundID]).ToString() +"%";
    }

    void UnlockLevels()
    {
        int cityID = DataStorage.GetCurrentTrack();
        CITIES city = EnumData.GetCIty(cityID);

        // A locked level 0 marks the first time this unlocked round is seen, so the grant,
        // selection change and popup happen once per city and round. Cup and time trial open
        // levels 0-1, knockout opens 0-2, and pink slip opens only 0.
        if (!DataStorage.IsSubLevelUnclocked(city, round, 0))
        {
            switch (round)
            {
                case ROUNDS.CUP_ROUND:
                    DataStorage.UnlockSubLevel(true, city, round, 0);
                    DataStorage.UnlockSubLevel(true, city, round, 1);
                    UiManager.instance.ActivateItemUnlockPopup(true);
                    DataStorage.SetCurrentRoundSelection((int)ROUNDS.CUP_ROUND);
                    UiManager.instance.itemUnlockPopup.SetPopupDescription("Level Unlock", "New Levels of CUP round unlock. Level-1 & Level-2.");
                    break;
                case ROUNDS.TIME_TRIAL:
                    DataStorage.UnlockSubLevel(true, city, round, 0);
                    DataStorage.UnlockSubLevel(true, city, round, 1);
                    UiManager.instance.ActivateItemUnlockPopup(true);
                    DataStorage.SetCurrentRoundSelection((int)ROUNDS.TIME_TRIAL);
                    UiManager.instance.itemUnlockPopup.SetPopupDescription("Level Unlock" , "New Levels of TIME TRIAL round unlock. Level-1 & Level-2.");
                    break;
                case ROUNDS.KNOCK_OUT:
                    DataStorage.UnlockSubLevel(true, city, round, 0);
                    DataStorage.UnlockSubLevel(true, city, round, 1);
                    DataStorage.UnlockSubLevel(true, city, round, 2);
                    UiManager.instance.ActivateItemUnlockPopup(true);
                    DataStorage.SetCurrentRoundSelection((int)ROUNDS.KNOCK_OUT);
                    UiManager.instance.itemUnlockPopup.SetPopupDescription("Level Unlock", "New Levels of KNOCK OUT round unlock. Level-1, Level-2 & Level-3.");
                    break;
                case ROUNDS.PINK_SLIP:
                    DataStorage.UnlockSubLevel(true, city, round, 0);
                    UiManager.instance.ActivateItemUnlockPopup(true);
                    DataStorage.SetCurrentRoundSelection((int)ROUNDS.PINK_SLIP);
                    UiManager.instance.itemUnlockPopup.SetPopupDescription("Level Unlock", "New Level of PINK SLIP round unlock. Level-1.");
                    break;


                default:
                    break;
            }

        }
    }


}
