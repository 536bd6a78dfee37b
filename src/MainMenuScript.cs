/*
 * Plays the main menu intro: the background shrinks its vertical scale from 1.25 toward 1, title
 * letters appear one every 0.2 seconds, and the headlights switch on a second after the last
 * letter. The letter reveal is skipped when the menu is entered from car selection, and that flag
 * is cleared. titleCahrPositions needs at least as many entries as titleCahrs.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public GameObject BG;
    public int speed;

    public SpriteRenderer[] titleCahrs;
    public Transform[] titleCahrPositions;
    public GameObject leftLight, rightLight;

    private float yScale = 1.25f, originalYScale = 1;

    float newScaleY;

    public GameObject titleImage;

    private int titleCharCntr;

    void Awake()
    {
    }

    void OnEnable()
    {
        titleImage.SetActive(true);

        if (DataStorage.IsSceneLoadFromCarSelection())
        {
            DataStorage.SetSceneLoadFromCarSelection(false);
        }
        else
        {
            // The counter starts at -1 because MoveTitle pre-increments it, so the first call
            // shows letter 0.
            titleCharCntr = -1;
            InvokeRepeating("MoveTitle", 0, 0.2f);
        }
    }

    void MoveTitle()
    {
        if (titleCharCntr < titleCahrs.Length - 1)
        {
            titleCahrs[++titleCharCntr].gameObject.SetActive(true);
            titleCahrs[titleCharCntr].GetComponent<TitleChar>().SetPos(titleCahrPositions[titleCharCntr].transform.localPosition);
        }
        else
        {
            CancelInvoke("MoveTitle");
            Invoke("OnHeadLights", 1f);
        }
    }

    public void OnHeadLights()
    {
        leftLight.SetActive(true);
        rightLight.SetActive(true);
    }

    void Update()
    {
        if (yScale > 1)
        {
            // With speed 2, going from 1.25 to 1 takes about half a second, and the last step can
            // land slightly below 1.
            yScale -= (Time.deltaTime) / speed;
        }

        BG.transform.SetScaleY(yScale);
    }

    public void StopTextAnimation()
    {
        CancelInvoke("MoveTitle");
        foreach (SpriteRenderer r in titleCahrs)
        {
            r.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        foreach (SpriteRenderer r in titleCahrs)
        {
            if (r)
                r.gameObject.SetActive(false);
        }
    }
}
