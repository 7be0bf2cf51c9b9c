/*
 * Turns game progress into Google Play Games achievement unlocks. Each public check reads counts
 * from GameManager.Instance.Storage or GameDatabase, picks an achievement id and passes it to
 * Unlock. Unlock reports only while the local user is signed in and queues nothing, so an unlock
 * tried while signed out is dropped. SetOpener wires a button to open the platform's achievement
 * screen under the same sign-in condition.
 */
using System;
using System.Linq;
using Limb;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;


public class AchievementManager
{
    /// <summary>
    /// Unlocks the achievement for reaching a tempation, then the cave achievement for a cave that
    /// opens on that tempation; ids 2 to 9 each have their own tempation achievement.
    /// </summary>
    public static void UnlockTempation(int tempationId)
    {
        var achievementId = string.Empty;
        switch (tempationId)
        {
            case 2:
                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_2";
                break;
            case 3:

                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_3";

                break;
            case 4:

                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_4";

                break;
            case 5:
                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_5";
                break;
            case 6:
                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_6";
                break;
            case 7:
                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_7";
                break;
            case 8:
                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_8";
                break;
            case 9:
                achievementId = "YOUR_ACHIEVEMENT_ID_TEMPATION_9";
                break;
        }
        
        Unlock(achievementId);
        
        
        // Looks for the cave whose OpenedOnTempation matches this tempation. The break stops at
        // the first match, so only one cave is handled per call, and only STEPPE and SUNNY_ROAD
        // change achievementId.
        foreach (var cave in GameDatabase.GetCaves())
        {
            if (cave.Value.OpenedOnTempation == tempationId)
            {
                if( cave.Key == (int) GameEngine.ECaves.STEPPE) achievementId = "YOUR_ACHIEVEMENT_ID_CAVE_2";
                if( cave.Key == (int) GameEngine.ECaves.SUNNY_ROAD) achievementId = "YOUR_ACHIEVEMENT_ID_CAVE_3";
                
                Unlock(achievementId);
                
                break;
            }
        }
    }
    
    /// <summary>
    /// Storage.ThrowedSinners is indexed from zero, so tempation 1 reads element 0 and tempation 9
    /// reads element 8; that count must reach 100 before anything unlocks.
    /// </summary>
    public static void TryUnlockThrowed(int tempationId)
    {
        var unlock = false;
        var throwedSinners = GameManager.Instance.Storage.ThrowedSinners;
        if (throwedSinners[tempationId - 1] >= 100)
        {
            unlock = true;
        }

        if (!unlock) return;
        var achievementId = string.Empty;
        switch (tempationId)
        {
            case 1:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_1";
                break;
            case 2:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_2";
                break;
            case 3:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_3";
                break;
            case 4:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_4";
                break;
            case 5:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_5";
                break;
            case 6:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_6";
                break;
            case 7:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_7";
                break;
            case 8:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_8";
                break;
            case 9:
                achievementId = "YOUR_ACHIEVEMENT_ID_THROWED_9";
                break;
        }
        
        Unlock(achievementId);

        // The 1000 total is checked only after this tempation's own count reached 100: counts of
        // 100 and 950 sum to 1050, so both achievements unlock.
        if (throwedSinners.Sum() >= 1000)
        {
            Unlock("YOUR_ACHIEVEMENT_ID_THROWED_TOTAL");
        }

    }

    /// <summary>
    /// Compares counts, not contents: unlocks once the number of opened sinners equals the number
    /// of sinners in the database.
    /// </summary>
    public static void TryUnlockBuyAllSinners()
    {
        if (GameManager.Instance.Storage.OpenedSinners.Count ==
            GameDatabase.GetSinnersData().Count)
        {
            Unlock("YOUR_ACHIEVEMENT_ID_ALL_SINNERS");
        }
    }
    public static void TryUnlockBuyAllTools()
    {
        if (GameManager.Instance.Storage.OpenedTools.Count ==
            GameDatabase.GetTools().Count)
        {
            Unlock("YOUR_ACHIEVEMENT_ID_ALL_TOOLS");
        }
    }  
    
    /// <summary>
    /// Each threshold is checked on its own, so one call unlocks every tier already passed: 250000
    /// coins unlocks the 100000 and 200000 achievements but not 300000.
    /// </summary>
    public static void TryUnlockCoins()
    {
        var coins = GameManager.Instance.Storage.Coins;
        if (coins >= 100000)
        {
            Unlock("YOUR_ACHIEVEMENT_ID_COINS_100000");
        }
        if (coins >= 200000)
        {
            Unlock("YOUR_ACHIEVEMENT_ID_COINS_200000");
        }
        if (coins >= 300000)
        {
            Unlock("YOUR_ACHIEVEMENT_ID_COINS_300000");
        }
    }
    
    public static void UnlockCageOn30()
    {
        Unlock("YOUR_ACHIEVEMENT_ID_CAGE_30");
    }

    /// <summary>
    /// Reports 100 percent progress, which completes the achievement; when the user is not
    /// authenticated the call does nothing, and the callback only logs whether the platform
    /// accepted it.
    /// </summary>
    public static void Unlock(string achievementId)
    {
        if ( PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ReportProgress(achievementId, 100, success =>
            {
                UnityEngine.Debug.Log("achievement unlock [" + achievementId + "]: " + success);
            });
        }
    }

    /// <summary>
    /// Each call adds one more click listener; a click opens the achievement list only while signed
    /// in.
    /// </summary>
    public static void SetOpener(Button button)
    {
        button.onClick.AddListener(ShowAchievementsUi);
    }

    private static void ShowAchievementsUi()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }


}
