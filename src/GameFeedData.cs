/*
 * Sends a first-login or first-win social feed at most once per week key, keeping a flag in
 * PlayerPrefs under that key.
 */
using System;
using GardeVio.Social;
using UnityEngine;

public class GameFeedData
{
    public const string firstLoginKey = "FirstLoginPelteno";
    public const string firstWinKey = "FirstWinPelteno";

    /// <summary>
    /// Keys are per week, using integer DayOfYear / 7. Day 15 gives "FirstLoginPelteno2", and the
    /// same keys recur each year.
    /// </summary>
    public static void sendFirstLoginFeed()
    {
        int iPrefs = PlayerPrefs.GetInt(firstLoginKey + Mathf.Floor(DateTime.Now.DayOfYear / 7), 0);
        if (iPrefs == 0)
        {
            try
            {
                FeedRequest.seedFeed(FeedNO.FEED_FIRST_LOGIN, null, string.Empty);
                // The flag is written only after seedFeed returns. If seedFeed throws, the
                // exception is swallowed, the flag stays 0 and the next call tries again.
                PlayerPrefs.SetInt(firstLoginKey + Mathf.Floor(DateTime.Now.DayOfYear / 7), 1);
                PlayerPrefs.Save();
            }
            catch (Exception)
            {
            }
        }
    }

    public static void sendFirstWinFeed()
    {
        // Works the same way as the login feed, but with its own key prefix.
        int iPrefs = PlayerPrefs.GetInt(firstWinKey + Mathf.Floor(DateTime.Now.DayOfYear / 7), 0);
        if (iPrefs == 0)
        {
            try
            {
                FeedRequest.seedFeed(FeedNO.FEED_WIN_FIRST, null, string.Empty);
                PlayerPrefs.SetInt(firstWinKey + Mathf.Floor(DateTime.Now.DayOfYear / 7), 1);
                PlayerPrefs.Save();
            }
            catch (Exception)
            {
            }
        }
    }
}
