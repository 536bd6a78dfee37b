/*
 * Counts the time since Start and writes it every frame to the TextMesh on timerLabel as minutes,
 * seconds and hundredths.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour
{
    public GameObject timerLabel;
    private float time;
    private bool isTimerOn;

    // Use this for initialization
    private void Start()
    {
        isTimerOn = true;
    }

    // Update is called once per frame
    private void Update()
    {
        if (isTimerOn == true)
        {
            time += Time.deltaTime;

            float minutes = Mathf.Floor(time / 60);
            float seconds = Mathf.Floor(time % 60);
            // Example: at 75.456 s this gives 1 minute, 15 seconds and 45 hundredths, shown as
            // "1.15.45".
            float fraction = Mathf.Floor((time * 100) % 100);

            timerLabel.GetComponent<TextMesh>().text = string.Format("{0:0}.{1:00}.{2:00}", minutes, seconds, fraction);
        }
    }
}
