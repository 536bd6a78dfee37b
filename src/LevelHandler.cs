/*
 * Shows the level grid for the selected round and the player's trophy counts. On enable it
 * switches off every level animator and panel, activates the 3-, 5- or 7-slot panel for
 * Globals.roundId, and fills the trophy labels. RoundScript later calls SetLevelAnim through the
 * static instance to animate one slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour {

    public GameObject level_3_panel;
    public GameObject level_5_panel;
    public GameObject level_7_panel;
    public GameObject cup_Panle;

    public Animator[] level_3_panel_animations;
    public Animator[] level_5_panel_animations;
    public Animator[] level_7_panel_animations;

    public static LevelHandler instance;

    void Awake()
    {
        // RoundScript reaches this through SetButtonAnimation, which fails on a null instance if
        // it runs before this Awake.
        instance = this;
    }

    void OnEnable()
    {
        // Animators are cleared first so a slot highlighted for a previously shown round does not
        // stay animated.
        DisableAllLevelAnimations();
        DisablePanels();
        SetLevelPanel();
    }

    void DisablePanels()
    {
        level_3_panel.SetActive(false);
        level_5_panel.SetActive(false);
        level_7_panel.SetActive(false);
    }

    void SetLevelPanel()
    {
        int levels;
        // CUP_ROUND and TIME_TRIAL use the 5-slot panel, KNOCK_OUT uses the 7-slot one, and every
        // other round id uses the 3-slot one; SetLevelAnim repeats this mapping to pick its
        // animator array.
        if (Globals.roundId==(int)ROUNDS.CUP_ROUND || Globals.roundId==(int)ROUNDS.TIME_TRIAL)
        {
            levels = 5;
            level_5_panel.SetActive(true);
        } 
        else if (Globals.roundId==(int)ROUNDS.KNOCK_OUT)
        {
            levels = 7;
            level_7_panel.SetActive(true);
        }
        else
        {
            levels = 3;
            level_3_panel.SetActive(true);
        }
        TrophyCalculations();
    }

    public void SetLevelAnim(int levels)
    {
        for (int i = 0; i < levels; i++)
        {
            // Walks slots from 0 and enables the animator of the first unlocked slot whose stored
            // rank is 7, then stops; if none match, no slot animates. The chosen array must hold
            // at least levels entries.
            if (DataStorage.IsSubLevelUnclocked((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, i))
            {
                int rank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, i);
                if (rank == 7)
                {
                    if(Globals.roundId==(int)ROUNDS.CUP_ROUND || Globals.roundId == (int)ROUNDS.TIME_TRIAL )
                    {
                        level_5_panel_animations[i].enabled = true;
                    }
                    else if(Globals.roundId==(int)ROUNDS.KNOCK_OUT)
                    {
                        level_7_panel_animations[i].enabled = true;
                    }
                    else
                    {
                        level_3_panel_animations[i].enabled = true;
                    }
                    break;
                   
                }
            }
        }
    }

    void TrophyCalculations()
    {
        // Expects cup_Panle children 0, 1 and 2 each to hold a Text on their first child, in gold,
        // silver, bronze order.
        cup_Panle.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text =  DataStorage.GetUserTrophy(TROPHY.GOLD).ToString();

         cup_Panle.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = DataStorage.GetUserTrophy(TROPHY.SILVER).ToString();

        cup_Panle.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = DataStorage.GetUserTrophy(TROPHY.BRONZE).ToString();
    }

    void DisableAllLevelAnimations()
    {
        foreach (Animator anim in level_3_panel_animations)
        {
            anim.enabled = false;
        }
        foreach (Animator anim in level_5_panel_animations)
        {
            anim.enabled = false;
        }
        foreach (Animator anim in level_7_panel_animations)
        {
            anim.enabled = false;
        }
    }
}
