/*
 * Counts a minutes:seconds timer down every frame and writes it to timerText, padding seconds to
 * two digits. TimerAudio plays once, when the minute count drops below one.
 */
using UnityEngine;
using UnityEngine.UI;
public class TimeCountDown : MonoBehaviour
{
    public Text timerText;
    public float seconds;
    public AudioSource TimerAudio;
    public float minutes = 20;
    void Update()
    {
        // When seconds run out, a new minute restarts at 59, not 60. Once minutes is already zero,
        // both values are pinned to 0 and the text stays at 0:00 on every later frame.
        if (seconds <= 0)
        {
            seconds = 59f;
            if (minutes > 0)
            {
                minutes--;
                if (minutes < 1)
                {
                    TimerAudio.Play();
                }
            }
            else
            {
                minutes = 0;
                seconds = 0;
                timerText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
            }
        }
        else
        {

            seconds -= Time.deltaTime;
        }
        if (Mathf.Round(seconds) <= 9)
        {
            timerText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
        }
        else
            timerText.text = minutes.ToString("f0") + ":" + seconds.ToString("f0");
    }
}
