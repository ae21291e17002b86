/*
 * Shows a count of seconds on this object's Text as minutes:seconds, so 125 becomes "2:05".
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeShower : MonoBehaviour
{
    Text timeText;

    void Start()
    {
        timeText = GetComponent<Text>();
    }

    public void SetTime(int time)
    {
        if (timeText == null)
            timeText = GetComponent<Text>();

        var min = time / 60;
        var sec = time % 60;
        timeText.text = string.Format("{0}:{1:00}",min, sec);
    }
}
