using UnityEngine;
using UnityEngine.UI;

//Class For Level Button
public class SubLevelHandler : MonoBehaviour
{
    public int levelId;
    public GameObject lockObj;
    Button button;
    public int rank;
    public GameObject rank_Text;
    public GameObject mainForLock;
    public GameObject bGObject;
    public GameObject cupObject;
    public GameObject buttonAnimation;
    public Sprite noRank;
    public Sprite firstRank;
    public Sprite secandRank;
    public Sprite thirdRank;
    public Sprite firstRankCup;
    public Sprite secandRankCup;
    public Sprite thirdRankCup;
    Color32[] levelColors;
    Sprite[] levelSprites;
    Sprite[] levelCupSprites;

    // Use this for initialization
    void OnEnable()
    {
        // Order matters. SetLock first applies the locked or unlocked defaults, then the rank text
        // is filled in, and LockUnlockFromRanks runs last to override the design for ranks 1 to 6.
        buttonAnimation.SetActive(false);
        button = GetComponent<Button>();
        SetLock();
        // code for display the rank of the player
        DisplayRankDetails();
        LockUnlockFromRanks();
    }

    void Update()
    {
    }

    public void UPClick(Image img)
    {
        img.color = new Color32(255, 255, 255, 255);
    }
    public void DownClick(Image img)
    {
        // Tint shown while pressed; UPClick puts the image back to white.
        img.color = new Color32(199, 151, 6, 255);
    }

    void SetLock()
    {

        rank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, levelId);

        //if the level is unlocked
        if (DataStorage.IsSubLevelUnclocked(EnumData.GetCIty(DataStorage.GetCurrentTrack()), EnumData.GetRoundType(Globals.roundId), levelId))
        {

            lockObj.SetActive(false);
            button.enabled = true;
            bGObject.GetComponent<Image>().enabled = true;
            bGObject.GetComponent<Image>().sprite = noRank;
            rank_Text.GetComponent<Text>().color = new Vector4(255, 255, 255, 255);
            rank_Text.transform.GetChild(0).gameObject.SetActive(false);
            mainForLock.SetActive(true);
            cupObject.SetActive(false);
        }

        //if locked
        else
        {
            rank_Text.transform.GetChild(0).gameObject.SetActive(false);
            lockObj.SetActive(true);
            button.enabled = false;
            bGObject.GetComponent<Image>().enabled = false;
            lockObj.SetActive(true);
            mainForLock.SetActive(false);
        }
    }

    //for set the design of level button according to the player rank
    //rank = 1 --> it is the first Rank (Cup + Gold Design)
    //rank = 2 --> it is the second Rank (Cup + Sliver Design)
    //rank = 3 --> it is the Third Rank (Cup + Bronze Design)
    //rank > 3 --> THere is no Rank (Simple Text + Clean Design)
    void SetLevelUnlockOnLevel(int rank)
    {
        // Ranks start at 1 and the arrays at 0, so valid ranks are 1 to 6. For example, rank 2
        // becomes index 1, which gives the silver design, grey text and silver cup.
        rank--;

        bGObject.GetComponent<Image>().sprite = levelSprites[rank];

        // Only indices 0 to 2 have cup sprites; the other entries in levelCupSprites are null.
        if (rank < 3)
        {
            cupObject.GetComponent<Image>().sprite = levelCupSprites[rank];
            cupObject.SetActive(true);
        }

        else
        {
            cupObject.SetActive(false);
        }

        Text text_child = rank_Text.transform.GetChild(0).GetComponent<Text>();
        Color col = levelColors[rank];
        rank_Text.GetComponent<Text>().color = col;
        text_child.color = col;
        // These two lines show the level as open even if SetLock locked it.
        mainForLock.SetActive(true);
        lockObj.SetActive(false);

    }

    public void LockUnlockFromRanks()
    {

        //all Sprites and color for the ranks
        //here firstRank, secandRank, thirdRank are the background Designs
        //here firstRankCup, secandRankCup, thirdRankCup are the cup Designs
        levelSprites = new Sprite[] { firstRank, secandRank, thirdRank, noRank, noRank, noRank };

        levelCupSprites = new Sprite[] { firstRankCup, secandRankCup, thirdRankCup, null, null, null };

        levelColors = new Color32[] { new Color32(238, 194, 60, 255),
                                         new Color32(138, 138, 138, 255),
                                         new Color32(236, 118, 6, 255),
                                          Color.white,Color.white,Color.white  };

        rank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, levelId);

        //if rank < 7 (there are six ranks, otherwise the level is new)
        if (rank < 7)
        {
            // Rank 7 or above means no result yet, so the defaults set by SetLock stay.
            SetLevelUnlockOnLevel(rank);
        }

    }

    //for Display the player's rank
    void DisplayRankDetails()
    {
        rank = DataStorage.GetUserRank((CITIES)DataStorage.GetCurrentTrack(), (ROUNDS)Globals.roundId, levelId);

        if (rank < 7)
        {
            if (rank < 4)
            {
                // Ranks 1 to 3 shift the text 28.8 units right; ranks 4 to 6 stay centred.
                rank_Text.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(28.8f, 0f);
            }
            else
            {
                rank_Text.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            // For example, rank 2 gives "2" followed by whatever Utility.GetDigitFollow returns
            // for 2.
            rank_Text.GetComponent<Text>().text = rank + Utility.GetDigitFollow(rank);
        }
        else
        {
            rank_Text.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            rank_Text.GetComponent<Text>().text = "New";
            // Clears the child Text so no earlier value remains next to "New".
            rank_Text.transform.GetChild(0).gameObject.GetComponent<Text>().text = null;
        }


    }

}
