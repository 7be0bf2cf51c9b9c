/*
 * Holds every saved value of a player, and its field initializers define the state of a new
 * player; it is Serializable because GameManager writes the whole object with BinaryFormatter.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerStorage
{
    //Currency
    public int Scores;
    public int ToNextLevelScores = 1000;
    public int Coins = 400;
    
    public int JailSeats = 10;
    public int LevelProgress;
    public bool UpdateCastle = false;
    public int CurrentTempationId = 1;
    public int CurrentQwestId = 1;
    public int Level = 1;
    public bool WasRated = false;
    public int LastCaveIndex = 0;

    public bool NeedTutorial = true;

    public int JailAddTime = 35;

    /// <summary>
    /// Defaults to DateTime.MinValue, which GettingSinnersAfterLaunch treats as having no earlier
    /// session.
    /// </summary>
    public DateTime LastDateTime = new DateTime();

    public int IndexOfLastSinnerToSpawn = 0;

    // Settings
    public int LangIndex = 0;

    public List<string> OpenedTools = new List<string>
    {
        "Tool-Tree",
        "Tool-Boiler",
        "Tool-Saw",
        "Tool-Basket",
        "Tool-Press",
        "Tool-Mace",
        "Tool-Stakes",
        "Tool-Thorns",
        "Tool-Hedgedog",
        "Tool-Trap",
        "Tool-Saw-Round",
        "Tool-Big-Axes"
    };

    /// <summary>
    /// Maps a tempation id to its jail refill interval in seconds; ChangeTempation copies the entry
    /// into JailAddTime, so tempation 1 starts at the same 35.
    /// </summary>
    public Dictionary<int, int> OpenedTempAbilites = new Dictionary<int, int>
    {
        {1, 35}
    };

    public List<string> OpenedSinners = new List<string>
    {
        "Sinner-Banker",
        "Sinner-Politican",
        "Sinner-Magican",
        "Sinner-Gi",
        "Sinner-Gel",
        "Sinner-Tom",
        "Sinner-Paris",
        "Sinner-Worm",
        "Sinner-Brut",
        "Sinner-Dantes",
        "Sinner-Ork",
    };

    public List<int> OpenedTempations = new List<int>{
        1
    };

    /// <summary>
    /// Nine counters indexed by tempation id minus one; QwestThrowedSinners uses the same layout
    /// but is zeroed whenever a quest completes.
    /// </summary>
    public List<int> ThrowedSinners = new List<int>{
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0
    };

    public List<int> QwestThrowedSinners = new List<int>{
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0
    };

    public List<string> JailSinners = new List<string>();

    /// <summary>
    /// SetSinnersToSpawn rebuilds this on every PrepareStorage, so its saved contents are replaced
    /// at start.
    /// </summary>
    public List<string> SinnersToSpawn = new List<string>();

    public int MusicVolume = 80;

    public int AudioVolume = 100;
}
