/*
 * Shows the time left until the leaderboards reset as a localized prefix followed by days and
 * hours. At start it uses the value from startup info, and LeaderboardGUI later updates it with
 * the backend's value. TimeSpan.MinValue means the time is unknown and leaves the text empty.
 */
using System;
using UnityEngine;

public class LeaderboardResetText : MonoBehaviour
{
    private void Start()
    {
        GUI3DText text = GetComponent<GUI3DText>();

        if (text != null && StartupInfoManager.StartupInfo != null)
        {
            if (StartupInfoManager.StartupInfo.timeLeftToResetLeaderboards != TimeSpan.MinValue)
            {
                setTimeLeftText(text, StartupInfoManager.StartupInfo.timeLeftToResetLeaderboards.Days, StartupInfoManager.StartupInfo.timeLeftToResetLeaderboards.Hours);
            }
            else
            {
                text.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// The text is cleared first, so an unknown time removes any old countdown.
    /// </summary>
    public void UpdateText(TimeSpan timespan)
    {
        GUI3DText text = GetComponent<GUI3DText>();
        if(text)
            text.Text = string.Empty;

        if (text != null && timespan != TimeSpan.MinValue)
        {
            setTimeLeftText(text, timespan.Days, timespan.Hours);
        }
    }

    /// <summary>
    /// Uses only the Days and Hours parts, so minutes are dropped. For example, 1 day 23 hours 59
    /// minutes shows "1 day 23 hours". Days 2 with hours 1 gives "2 days 1 hour", and 0 with 0
    /// gives "0 hours".
    /// </summary>
    private void setTimeLeftText(GUI3DText text, int days, int hours)
    {
        if (days == 0)
        {
            if(hours == 1)
                text.Text = String.Format("{0} 1 hour", GUI3DLocalization.Instance.GetText("Leaderboard", 0, "Bad Text"));
            else 
                text.Text = String.Format("{0} {1} hours", GUI3DLocalization.Instance.GetText("Leaderboard", 0, "Bad Text"), hours);
        }
        else if (days == 1)
        {
            if(hours == 1)
                text.Text = String.Format("{0} 1 day 1 hour", GUI3DLocalization.Instance.GetText("Leaderboard", 0, "Bad Text"), hours);
            else
                text.Text = String.Format("{0} 1 day {1} hours", GUI3DLocalization.Instance.GetText("Leaderboard", 0, "Bad Text"), hours);
        }
        else
        {
            if (hours == 1)
                text.Text = String.Format("{0} {1} days {2} hour", GUI3DLocalization.Instance.GetText("Leaderboard", 0, "Bad Text"), days, hours);
            else
                text.Text = String.Format("{0} {1} days {2} hours", GUI3DLocalization.Instance.GetText("Leaderboard", 0, "Bad Text"), days, hours);
        }
    }
}
