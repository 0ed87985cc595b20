/*
 * Signs the player in and reports achievement progress through Unity's Social API, which Start
 * routes to Google Play Games by activating that platform. Start must run before the static
 * methods, or Social calls go to Unity's default platform instead. UnlockAchievement and
 * UnlockIncrementalAchievement do nothing unless Social.localUser is already authenticated, so
 * SignIn has to have completed first. All results arrive in asynchronous callbacks and are only
 * written to the log.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementController : MonoBehaviour
{
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";



    /// <summary>
    /// Achievement ID strings that callers pass to UnlockAchievement or
    /// UnlockIncrementalAchievement.
    /// </summary>
    public const string A_KILLEDFIRSTENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_FIRST_ENEMY";
    public const string A_KILLED5ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_5_ENEMIES";
    public const string A_KILLED10ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_10_ENEMIES";
    public const string A_KILLED20ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_20_ENEMIES";
    public const string A_KILLED50ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_50_ENEMIES";
    public const string A_KILLED100ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_100_ENEMIES";
    public const string A_KILLED250ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_250_ENEMIES";
    public const string A_KILLED500ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_500_ENEMIES";
    public const string FIRST_GUN_BOUGHT = "YOUR_ACHIEVEMENT_ID_FIRST_GUN_BOUGHT";
    public const string ALL_GUN_BOUGHT = "YOUR_ACHIEVEMENT_ID_ALL_GUNS_BOUGHT";
    private static AchievementController instance;
    private PlayServicesHandler handler;
    void Start()
    {
        // Each Start call overwrites the shared static reference, so it points at the last
        // component started.
        instance = this;
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the active Social implementation, which every later
        // Social call in this class depends on.
        PlayGamesPlatform.Activate();
    }

    public static void SignIn()
    {
        try
        {
            // Authentication completes asynchronously, so SignIn returns before the callback runs
            // and loads the achievement list.
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Authenticated");
                Social.LoadAchievements((IAchievement[] achievements) =>
                {
                    if (achievements.Length > 0)
                    {
                        Debug.Log("Got " + achievements.Length + " achievement instances");
                        var myAchievements = "My achievements:\n";
                        Debug.Log(myAchievements);
                    }
                    else
                        Debug.Log("No achievements returned");
                });
            });

        }
        catch (UnityException)
        {
            Debug.Log("achievements unlock error");
        }

    }

    public static void UnlockAchievement(String id)
    {
        try
        {
            if (Social.localUser.authenticated)
            {
                // Progress is a percentage, so 100 reports the achievement as fully unlocked.
                Social.ReportProgress(id, 100, (bool success) =>
                {
                    if (success)
                        Debug.Log("UnlockAchievement");
                    else
                        Debug.Log("UnlockAchievementfailed");
                });
            }
        }
        catch (UnityException)
        {
            Debug.Log("achievements unlock error");
        }
    }

    public static void UnlockIncrementalAchievement(String id, int count)
    {
        try
        {
            if (Social.localUser.authenticated)
            {
                // count is passed as the same percentage value: a count of 50 reports half of the
                // 100 that UnlockAchievement sends.
                Social.ReportProgress(id, count, (bool success) =>
                {
                    if (success)
                        Debug.Log("UnlockAchievement");
                    else
                        Debug.Log("UnlockAchievementfailed");
                });
            }
        }
        catch (UnityException)
        {
            Debug.Log("achievements unlock error");
        }
    }

    public static void DisplayAchievement()
    {
        // Unlike the reporting methods, this does not check authentication first.
        Social.ShowAchievementsUI();
    }

    public static bool IsLoggedIn()
    {
        if (Social.localUser.authenticated)
        {
            // LoadAchievements is asynchronous, so the result below does not wait for this load to
            // finish.
            Social.LoadAchievements((IAchievement[] achievements) =>
            {
                if (achievements.Length > 0)
                {
                    Debug.Log("Got " + achievements.Length + " achievement instances");
                    var myAchievements = "My achievements:\n";
                    Debug.Log(myAchievements);
                }
                else
                    Debug.Log("No achievements returned");
            });
        }
        // Authentication state is read again here rather than reusing the earlier check.
        return Social.localUser.authenticated;
    }
}
