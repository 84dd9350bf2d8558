/*
 * Counts elapsed time in three Text fields. Seconds rise by one each second, and Update rolls 60
 * seconds into a minute and 60 minutes into an hour. Each field must hold an integer for
 * int.Parse.
 */
using UnityEngine;
using UnityEngine.UI;

public class digitalClockScript : MonoBehaviour
{
    System.DateTime dateFetcher;
    public Text hoursText;
    public Text minutesText;
    public Text secondsText;
    int min;
    int hours;
    bool flag;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("seconds", 0.0f, 1f);

    }

    void seconds()
    {
        int i = int.Parse(secondsText.text);
        i += 1;
        secondsText.text = i.ToString();
    }
    // Update is called once per frame
    void Update()
    {
        // Example: at 60 s and 59 min, seconds reset to 0, minutes wrap to 0 and hours gain one.
        if(int.Parse(secondsText.text) >= 60)
        {
            secondsText.text = (0).ToString();
            min = int.Parse(minutesText.text);
            min = min + 1;
            if(min >= 60)
            {
                min = 0;
                hours = int.Parse(hoursText.text);
                hours = hours + 1;
                hoursText.text = hours.ToString();
            }
            minutesText.text = min.ToString();
        }
    }
}
