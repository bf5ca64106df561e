/*
 * Gathers the current player's achievements from a Playtomic listing into two static maps,
 * unlocked and locked, and logs both to the console. Each map is keyed by achievement name and
 * holds the description as its value. CustomAchievements clears both maps and the user's
 * achievement list before the request, so the callback rebuilds them from scratch. The two public
 * example methods hand work to Idnet.I: one lists achievements when a user is logged in and
 * toggles the inform object, and the other unlocks one achievement and logs the outcome.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Shown only when ListAchievementsExampleCode finds no logged-in user, and hidden otherwise.
    /// </summary>
    public GameObject inform;
    /// <summary>
    /// Static, so every instance shares these maps and they outlive scene loads. After a listing, a
    /// given name sits in at most one of the two maps.
    /// </summary>
    public static Dictionary<string, string> UnLockedAchievements = new Dictionary<string , string>();
    public static Dictionary<string, string> LockedAchievements = new Dictionary<string, string>();
    // Use this for initialization
    void Start()
    {

    }

    public void CustomAchievements()
    {
        try
        {
            // Runs before any state is cleared, so if it throws, the catch below logs the
            // exception and the previous map contents stay as they were.
            Idnet.I.RequireAppId();
            
            UnLockedAchievements.Clear();
            LockedAchievements.Clear();

            Idnet.User.Current.Achievements.Clear();

            var options = new PAchievementOptions() { playerid = Idnet.User.Current.Pid };
            Playtomic.Achievements.List(

                 options, delegate (List<PlayerAchievement> achievements, PResponse response)
                {
                    Idnet.User.Current.Achievements = achievements;
                    if (achievements.Count > 0)
                    {
                        
                        foreach (PlayerAchievement achievement in achievements)
                        {
                            //Achievement unlocked
                            if (achievement.HasUserUnlocked)
                            {
                                // Indexer assignment rather than Add, so a duplicate name
                                // overwrites the earlier description instead of throwing.
                                UnLockedAchievements[achievement.achievement] = achievement.description;
                            }
                            else
                            {
                                LockedAchievements[achievement.achievement] = achievement.description;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Developer has not setup any achievements.");
                    }

                    // Both prints run even when the listing is empty; in that case they log
                    // nothing.
                    PrintLockedAchievements();
                    PrintUnLockedAchievements();

                }
            );
        }
        catch (Exception exc)
        {
            Debug.Log(exc);
        }
    }

    static void PrintLockedAchievements()
    {
        foreach (KeyValuePair<string, string> kvp in LockedAchievements)
        {
            // The header is logged once per entry, not once per list, so three locked achievements
            // produce three headers.
            Debug.Log("<color=cyan>Locked Achievements...</color> ");
            Debug.Log("Locked: Achievement Name <color=red> " + kvp.Key + "</color>, " +
                "Achievement Desc. <color=green>" + kvp.Value + "</color>");
        }
    }

    static void PrintUnLockedAchievements()
    {
        foreach (KeyValuePair<string, string> kvp in UnLockedAchievements)
        {
            Debug.Log("<color=cyan>Un-Locked Achievements...</color>  ");
            Debug.Log("UnLocked: Achievement Name <color=red> " + kvp.Key + "</color>, " +
                "Achievement Desc. <color=green>" + kvp.Value + "</color>");
        }
    }
    public void ListAchievementsExampleCode()
    {
        if (Idnet.User.LoggedIn())
        {
            Idnet.I.ListAchievements();
            inform.SetActive(false);
        }
        else
        {
            inform.SetActive(true);
        }
    }
    public static void UnlockAchievementCallbackExampleCode(string name,string idUnlock)
    {
        Idnet.AchievementUnlocker au = new Idnet.AchievementUnlocker(name, idUnlock);
        // The callback gets null on success; au is captured so its Name and Key can be logged
        // afterwards.
        Idnet.I.UnlockAchievement(au, delegate (System.Exception unlockAchievementsException)
        {
            if (unlockAchievementsException == null)
            {
                Debug.Log("Achievement unlocked sucessfully: \n" + au.Name + "\n" + au.Key);
            }
            else
            {
                Debug.Log(unlockAchievementsException);
            }
        });
    }
}
