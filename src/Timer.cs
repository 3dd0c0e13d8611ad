/*
 * Counts down in whole seconds and shows mm:ss each second; for example, 75 shows 01:15.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public float currCountdownValue;
    public Text timerText;

    public IEnumerator StartCountdown(float countdownValue = 5f)
    {
        currCountdownValue = countdownValue;

        // The loop includes 0, so a start of 5 shows 00:05 through 00:00 over about six seconds
        // and leaves the value at -1.
        while (currCountdownValue >= 0)
        {
            string minutes = Mathf.Floor(currCountdownValue / 60).ToString("00");
            string seconds = Mathf.Floor(currCountdownValue % 60).ToString("00");

            timerText.text = string.Format("{0}:{1}", minutes, seconds);

            yield return new WaitForSeconds(1);
            currCountdownValue--;
        }
    }
}
