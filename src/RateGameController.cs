/*
 * Asks the player to rate the game at most once every daysUntilPrompt days. The last prompt date
 * lives in PlayerPrefs as a DateTime.ToBinary number stored as a string. On first run the current
 * date is stored, so the first prompt comes daysUntilPrompt days after first launch. Start
 * compares now with the stored date plus the interval and, when now is later, stores now and shows
 * the dialog.
 */
using UnityEngine;
using System;

public class RateGameController : MonoBehaviour
{
    public RateGameDialog dialog;
    public string androidId;

    [Space(10)]
    public int daysUntilPrompt = 7;
    private string KEY_LAST_DAY_PROMPTED = "RATE_GAME_LAST_DAY_PROMPTED";

    // Use this for initialization
    private void Start()
    {
        // Check if prompt now
        DateTime nextDayToPrompt = GetNextDayToPrompted();
        DateTime currendDate = DateTime.Now;
        Debug.Log("RateGame - now: " + currendDate.ToString() + ", nextDayToPrompted: " + nextDayToPrompt.ToString());
        Debug.Log("RateGame - compare: " + DateTime.Compare(currendDate, nextDayToPrompt));
        // Example with the default of 7: a stored date of the 1st at 10:00 gives a next prompt of
        // the 8th at 10:00. A launch after that moment shows the dialog; one at exactly that
        // moment does not.
        if (DateTime.Compare(currendDate, nextDayToPrompt) > 0)
        {
            // Show dialog
            Debug.Log("RateGame - show dialog");

            // Saved last date promped
            PlayerPrefs.SetString(KEY_LAST_DAY_PROMPTED, DateTime.Now.ToBinary().ToString());

            // Open dialog
            dialog.ShowDialog();
        }
    }

    public void RateApp()
    {
        // Opens the store page for the app whose id is androidId.
        Application.OpenURL("market://details?id=" + androidId);
    }

    private DateTime GetNextDayToPrompted()
    {
        String lastDayPromped = PlayerPrefs.GetString(KEY_LAST_DAY_PROMPTED, "unk");
        Debug.Log("GetNextDayToPrompted - date stored = " + lastDayPromped);
        // "unk" marks that no date has been stored yet.
        if (lastDayPromped.Equals("unk"))
        {
            // Not found, so store first date prompted
            DateTime currendDate = DateTime.Now;
            PlayerPrefs.SetString(KEY_LAST_DAY_PROMPTED, currendDate.ToBinary().ToString());
            
            return currendDate.AddDays(daysUntilPrompt);
        }
        else
        {
            // Compute next day to prompt from last prompted
            return DateTime.FromBinary(Convert.ToInt64(lastDayPromped)).AddDays(daysUntilPrompt);
        }
    }
}
