/*
 * Drives the race screen's UI: pausing and resuming from the button or Escape, the quit
 * confirmation, returning to scene 0, and showing time-trial results. PauseGame and PlayGame set
 * Time.timeScale and Globals.isPause, toggle rccCancas and the pause panel, and raise the static
 * onPauseGame or onResumeGame event. In time trials, Awake seeds a default target in PlayerPrefs,
 * and Start copies it into Globals for ShowTimerOnGameOver to format.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUI : MonoBehaviour
{
	public static GamePlayUI instance;
	public delegate void OnPauseGame();
	/// <summary>
	/// Static events are raised through PauseTheGame and ResumeTheGame, which check for null
	/// because there may be no subscribers.
	/// </summary>
	public static event OnPauseGame onPauseGame;
	public delegate void OnResumeGame();
	public static event OnResumeGame onResumeGame;

	public GameObject gameoverPanel;
    public GameObject eleminationPanel;

    public GameObject eleminationText;
    public GameObject eleminationInfoPanel;
    public GameObject pinkSlipGameOverPanel;
    public GameObject winLoseText;
    public Text timerText;
    public GameObject oldtimerTextbox;
    public GameObject newtimerTextbox;
    public Text oldTimerText;
    public Text newTimerText;
    public Text winAndLoseTimerText;
    public GameObject endlineTimeTrial;
    public GameObject pinkSlipLoadingPanel;
    public GameObject rccCancas;
    public GameObject pauseBtn;
    public GameObject playBtn;
    public GameObject pausePanel;
    public Text currentTimer;
    public GameObject levelQuitPopup;

    AsyncOperation fasync;
	void Awake()
	{
		instance = this;
		if (Globals.TimeTrial) 
		{
			// A zero minutes value counts as no stored target, so 3:00.000 is written; this also
			// replaces any saved target under one minute.
			if (PlayerPrefs.GetFloat("minutes") == 0) {
				PlayerPrefs.SetFloat("minutes", 3);
				PlayerPrefs.SetFloat("seconds", 0);
				PlayerPrefs.SetFloat("fraction", 0);
			}
		}
    }

	void PlayButtonClickSound()
    {
        SoundManager.instance.PlayButtonClickSound();
    }
    // Use this for initialization
    void Start ()
    {
        Application.targetFrameRate = 60;
        if (Globals.TimeTrial)
        {
            Globals.minutesTarget = PlayerPrefs.GetFloat("minutes");
            Globals.secondsTarget = PlayerPrefs.GetFloat("seconds");
            Globals.fractionTarget = PlayerPrefs.GetFloat("fraction");
            if (Globals.minutesTarget > 0)
            {
                timerText.gameObject.SetActive(true);
            }
            timerText.text = "Best: " + Statistics.ConvertSecToTime(DataStorage.GetTimetrialSecands());

            // This check settles the label's visibility, overriding the minutesTarget check above:
            // a best time of 615 seconds hides it, while 245 shows it.
            if (DataStorage.GetTimetrialSecands() >= 600)
            {
                timerText.gameObject.SetActive(false);
            }
            else
            {
                timerText.gameObject.SetActive(true);
            }
        }
        
	}
	void Update()
	{
        // Escape first closes an open quit popup and returns to the pause panel, leaving the game
        // paused; otherwise it follows the pause panel's visibility to pause or resume.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (levelQuitPopup.activeSelf)
            {
                levelQuitPopup.SetActive(false);
                pausePanel.SetActive(true);
            }
            else if (!pausePanel.activeSelf)
            {
                pausePanel.SetActive(true);
                PauseGame();
            }
            else if (pausePanel.activeSelf)
            {
                pausePanel.SetActive(false);
                PlayGame();
            }
        }
	}
	public void OnBack()
	{
		// Every round-mode flag is cleared, and timeScale is reset because pausing sets it to 0
		// and it carries into the next scene.
		Globals.cupRound = false;
		Globals.TimeTrial = false;
		Globals.eliminationRound = false;
		Globals.pinkSlipRound = false;
		Globals.trialRound = false;
		Globals.isRaceStart = false;
        Time.timeScale = 1f;
        Application.LoadLevel(0);
        DataStorage.SetSceneLoadFromCarSelection(true);
	}

    public void OnNextCarService(){
        fasync = Application.LoadLevelAsync("CarService");
    }

    public void ShowTimerOnGameOver(){
        // The target and the current time are formatted the same way, e.g. 2 minutes, 5 seconds
        // and fraction 37 give "2:05.037".
        oldTimerText.text = string.Format("{0:0}:{1:00}.{2:000}", Globals.minutesTarget, Globals.secondsTarget, Globals.fractionTarget);
        newTimerText.text = string.Format("{0:0}:{1:00}.{2:000}", Globals.minutesCurrent, Globals.secondsCurrent, Globals.fractionCurrent);
    }

    public void PlayPauseBtn(){
        // Music is resumed before the branch; on the pause path PauseGame pauses it again.
        SoundManager.instance.ResumeAllMusic();
        PlayButtonClickSound();

        // This button treats a timeScale of 0 as paused, whereas Escape goes by the pause panel.
        if(Time.timeScale == 0){
            PlayGame();
        } else {
            PauseGame();
        }
    }

    void PlayGame()
    {
        Time.timeScale = 1;
        Globals.isPause = false;
        rccCancas.SetActive(true);
       
        pausePanel.SetActive(false);
        ResumeTheGame();
    }

    void PauseGame()
    {
        Time.timeScale = 0;
        Globals.isPause = true;
        SoundManager.instance.PauseAllMusic();
        rccCancas.SetActive(false);
       
        pausePanel.SetActive(true);
        PauseTheGame();
    }

    public void SetWinLossText(string winLoss, bool isOld, bool isNew){
        // Concatenating with string.Empty turns a null winLoss into an empty string.
        winAndLoseTimerText.text = string.Empty + winLoss;
        oldtimerTextbox.SetActive(isOld);
        newtimerTextbox.SetActive(isNew);
        ShowTimerOnGameOver();
    }

    void PauseTheGame()
    {
        if (onPauseGame != null)
        {
            onPauseGame();
        }
    }

    void ResumeTheGame()
    {
        if (onResumeGame != null)
        {
            onResumeGame();
        }
    }

    public void OnQuitGame(){
        PlayButtonClickSound();
        // Time.timeScale is left unchanged, so the game stays paused while the popup is open;
        // OnLevelQuitNo brings the panel back.
        pausePanel.SetActive(false);
        levelQuitPopup.SetActive(true);
    }


    public void OnLevelQuitNo()
    {
        pausePanel.SetActive(true);
        levelQuitPopup.SetActive(false);
    }
}
