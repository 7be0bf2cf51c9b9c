/*
 * Holds the player's saved progress and applies every change to it: scores and levels, coins, the
 * jail of sinners, the current tempation and quests. On Awake it sets the resolution and frame
 * rate and loads the binary save, or fresh defaults when there is none. PrepareStorage then
 * rebuilds the spawn list, settles pending level-ups and adds sinners earned while the game was
 * closed. Gameplay calls such as AddScores, FillJail, AddToThrowed and ChangeTempation update
 * Storage and raise the matching events. Save stamps the time, writes the file and hands its bytes
 * to the cloud saver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Inherits;
using Limb;
using UnityEngine;

public class GameManager : SingletonObject<GameManager>
{
    // player storage data
    public string SaveFilePath;
    public int LimbCameraPoint;
    public PlayerStorage Storage;
    public int LastLimbLevel;
    public bool FaqingDisplay;

    // events
    public delegate void OnScoresAddedEvent(int scores);
    public event OnScoresAddedEvent OnScoresAdded;

    public delegate void OnLevelWasUpdatedEvent(int oldLevel, int newLevel);
    public event OnLevelWasUpdatedEvent OnLevelWasUpdated;

    public delegate void OnChangeTempationEvent(int newId);
    public event OnChangeTempationEvent OnChangeTempation;

    public delegate void OnFillJailEvent();
    public event OnFillJailEvent OnFillJail;

    public delegate void OnCoinsReduceEvent();
    public event OnCoinsReduceEvent OnCoinsReduce;

    public delegate void OnQwestCompetedEvent(QwestData qwestData);
    public event OnQwestCompetedEvent OnQwestCompeted;


    public delegate void OnAddedToJailEvent(string sinnerName);

    public event OnAddedToJailEvent OnAddedToJail;


    private void Awake()
    {
        SetScreenResolution();
        Application.targetFrameRate = 60;

        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        SaveFilePath = Application.persistentDataPath + "/gamedata";
        Load();
        PrepareStorage();
    }

    /// <summary>
    /// The start's work on a loaded save; run again when the cloud save replaces it.
    /// </summary>
    public void PrepareStorage()
    {
        // The spawn list is built first because the offline jail filling below picks sinners from
        // it by index.
        SetSinnersToSpawn();
        RecountCurrentLevel();
        GettingSinnersAfterLaunch();

        // Debug overrides run last so they win over loaded values; a forced jail time therefore
        // does not change the offline count computed just above.
        DebugSets();
    }

    private void DebugSets()
    {
        if (DebugSettings.ForceTutorial != -1)
        {
            Storage.NeedTutorial = DebugSettings.ForceTutorial == 1;
        }

        if (DebugSettings.ForceJailAddTime != -1)
        {
            Storage.JailAddTime = DebugSettings.ForceJailAddTime;
        }

        if (DebugSettings.NeedCoins)
        {
            Storage.Coins = 150000;
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch: a sinner qualifies only if it belongs to the current
    /// tempation and its name is in OpenedSinners. The index into the list is not reset here, so a
    /// caller that changes the list resets it, as ChangeTempation does.
    /// </summary>
    private void SetSinnersToSpawn()
    {
        Dictionary<string, SinnerData> allSinners = GameDatabase.GetSinnersData();
        Storage.SinnersToSpawn.Clear();

        foreach (KeyValuePair<string, SinnerData> sinner in allSinners)
        {
            if (sinner.Value.TempationId == Storage.CurrentTempationId
                && Storage.OpenedSinners.Contains(sinner.Key)
                )
            {
                Storage.SinnersToSpawn.Add(sinner.Key);
            }
        }
    }

    /// <summary>
    /// Switching resets the spawn rotation and takes the refill interval stored for that tempation,
    /// so the id must already be a key of OpenedTempAbilites or the lookup throws. Passing the
    /// current id changes nothing but still raises the event.
    /// </summary>
    public void ChangeTempation(int tempationId)
    {
        if (tempationId != Storage.CurrentTempationId)
        {
            Storage.CurrentTempationId = tempationId;
            Storage.IndexOfLastSinnerToSpawn = 0;
            Storage.JailAddTime = Storage.OpenedTempAbilites[Storage.CurrentTempationId];

            SetSinnersToSpawn();
        }

        if (OnChangeTempation != null)
        {
            OnChangeTempation(tempationId);
        }
    }

    public void Load()
    {
        if (DebugSettings.NeedDeleteSaves)
        {
            System.IO.File.Delete(SaveFilePath);
        }

        if (!System.IO.File.Exists(SaveFilePath))
        {
            Storage = new PlayerStorage();
            return;
        }

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using (System.IO.FileStream file = System.IO.File.Open(SaveFilePath, System.IO.FileMode.Open))
        {
            Storage = (PlayerStorage) bf.Deserialize(file);
        }
    }

    public void Save()
    {
        Storage.LastDateTime = DateTime.Now;
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using (System.IO.FileStream file = System.IO.File.Open(SaveFilePath, System.IO.FileMode.OpenOrCreate))
        {
            bf.Serialize(file, Storage);
        }
        CloudSavingManager.Write(System.IO.File.ReadAllBytes(SaveFilePath));
    }

    public void AddScores(int addScore)
    {
        Storage.Scores += addScore * DebugSettings.ScoresMultiplay;

        if (OnScoresAdded != null)
        {
            OnScoresAdded(addScore);
        }

        RecountCurrentLevel();
    }

    public void ReduceCoins(int coins)
    {
        Storage.Coins -= coins;

        if (OnCoinsReduce != null)
        {
            OnCoinsReduce();
        }
    }

    public int GetFreeJailSeats()
    {
        return Storage.JailSeats - Storage.JailSinners.Count;
    }

    /// <summary>
    /// Advances the spawn rotation and wraps past the last entry: with 3 sinners, index 2 goes to
    /// 0. An empty list also yields 0.
    /// </summary>
    public void SetNextOfLastToSpawn()
    {
        var index = Storage.IndexOfLastSinnerToSpawn + 1;
        if (index >= Storage.SinnersToSpawn.Count)
        {
            index = 0;
        }

        Storage.IndexOfLastSinnerToSpawn = index;
    }

    public string GetSinnerNameToSpawn()
    {
        return Storage.SinnersToSpawn[Storage.IndexOfLastSinnerToSpawn];
    }

    /// <summary>
    /// A full jail makes this a silent no-op. Without a name it takes the current spawn entry but
    /// does not advance the rotation; callers do that with SetNextOfLastToSpawn. Each jailed sinner
    /// pays its CoinsCost.
    /// </summary>
    public void AddSinnerToJail(string sinnerName = null)
    {
        if (GetFreeJailSeats() <= 0)
        {
            return;
        }

        Debug.Log("add sinner to jail: " + sinnerName);
        if (sinnerName == null)
        {
            sinnerName = GetSinnerNameToSpawn();
        }

        SinnerData currentSinnerData = GameDatabase.GetSinnersData()[sinnerName];
        AddCoins(currentSinnerData.CoinsCost);
        Storage.JailSinners.Add(sinnerName);

        if (OnAddedToJail != null)
        {
            OnAddedToJail(sinnerName);
        }
    }

    public void AddCoins(int coins)
    {
        Storage.Coins += coins;
        AchievementManager.TryUnlockCoins();
    }

    /// <summary>
    /// Scores is a running total. The total needed to finish level L is the geometric sum
    /// 1000·(1.05^L − 1)/0.05, computed from 1000·1.05^(L−1): level 1 needs 1000, level 2 needs
    /// 2050. Reaching it adds a level and 1000 coins, may open a tempation and recurses, so one
    /// large gain can climb several levels.
    /// </summary>
    private void RecountCurrentLevel()
    {
        float exp = 1000f;
        float coeff = 1.05f;
        float lvl = Storage.Level;
        float xpOfLevel = exp * Mathf.Pow(coeff, (lvl - 1));
        
        float xpOfNextLevel = (xpOfLevel * coeff - exp) / (coeff - 1);
        float toNextLevel = xpOfNextLevel - Storage.Scores;
        // Convert.ToInt32 rounds half to even, so a remainder of 0.5 or less counts as reached.
        if (Convert.ToInt32(toNextLevel) <= 0)
        {
            var oldLevel = Storage.Level;
            Storage.Level += 1;
            Storage.Coins += 1000;
            TryOpenTempation();
            
            if (OnLevelWasUpdated != null)
            {
                OnLevelWasUpdated(oldLevel, Storage.Level);
            }

            FirebaseManager.Instance.LogLevel();
            RecountCurrentLevel();
        }
        else
        {
            Storage.ToNextLevelScores = Convert.ToInt32(toNextLevel);
            // Progress is measured from the total needed to finish the previous level: at level 2
            // with 1575 scores, (1575 − 1000) / 1050 × 100 rounds to 55.
            Storage.LevelProgress = Mathf.RoundToInt((Storage.Scores - (xpOfNextLevel - xpOfLevel)) / xpOfLevel * 100);
        }
    }

    /// <summary>
    /// Checking also advances the quest when it is met, so calling this changes state. Each target
    /// maps a 1-based tempation id to a required count, which is compared with QwestThrowedSinners
    /// at id − 1. A quest with no targets counts as complete, because All is true for an empty set.
    /// </summary>
    public bool IsQwestCompleted()
    {
        QwestData qwestData = GameDatabase.GetQwestData()[Storage.CurrentQwestId];
        bool completed = qwestData.Targets.All(target =>
        {
            int targetTempationIndex = target.Key - 1;
            return Storage.QwestThrowedSinners[targetTempationIndex] >= target.Value;
        });

        if (completed)
        {
            // The reward comes from qwestData, which was fetched before this increment. All
            // counters restart at zero, and ids wrap back to 1 once they exceed the number of
            // quests.
            Storage.CurrentQwestId++;
            for (int i = 0; i < Storage.QwestThrowedSinners.Count; i++)
            {
                Storage.QwestThrowedSinners[i] = 0;
            }

            if (Storage.CurrentQwestId > GameDatabase.GetQwestData().Count)
            {
                Storage.CurrentQwestId = 1;
            }

            Storage.Coins += qwestData.Reward;
            Save();
            
            if (OnQwestCompeted != null)
            {
                OnQwestCompeted(qwestData);
            }
        }

        return completed;
    }

    /// <summary>
    /// Opens at most one tempation per call: the first unopened one whose AllowedPlayerLevel equals
    /// the current level exactly. RecountCurrentLevel raises the level one step at a time, so each
    /// level reached gets its own check.
    /// </summary>
    private void TryOpenTempation()
    {
        Dictionary<int, TempationData> tempations = GameDatabase.GetTempationsData();
        foreach (KeyValuePair<int, TempationData> tempation in tempations)
        {
            if (!Storage.OpenedTempations.Contains(tempation.Key)
                && Storage.Level == tempation.Value.AllowedPlayerLevel)
            {
                Storage.OpenedTempations.Add(tempation.Key);
                Storage.UpdateCastle = true;
                Storage.OpenedTempAbilites.Add(tempation.Key, 35);
                AchievementManager.UnlockTempation(tempation.Key);
                break;
            }
        }
    }

    /// <summary>
    /// Adds one sinner per JailAddTime seconds since the last save, capped by the free seats.
    /// Example: 100 s away with JailAddTime 35 gives 2, so with 5 free seats the loop stops at i =
    /// 3. A LastDateTime of DateTime.MinValue counts as now, which gives zero.
    /// </summary>
    public void GettingSinnersAfterLaunch()
    {
        DateTime lastSession = Storage.LastDateTime == DateTime.MinValue ? DateTime.Now : Storage.LastDateTime;
        DateTime now = DateTime.Now;

        int totalSecondsAfterLaunch = Convert.ToInt32((now - lastSession).TotalSeconds);
        int sinnersCountToAdd = totalSecondsAfterLaunch / Storage.JailAddTime;

        int freeJailSeatsCount = GetFreeJailSeats();
        if (freeJailSeatsCount <= 0)
        {
            return;
        }

        for (int i = 1; i <= freeJailSeatsCount; i++)
        {
            if (sinnersCountToAdd - i < 0)
            {
                break;
            }

            AddSinnerToJail();
            SetNextOfLastToSpawn();
        }
    }

    /// <summary>
    /// A sinnersCount of 0 fills every free seat, and a positive value caps how many are added: 5
    /// free seats with sinnersCount 2 adds two. Each add advances the spawn rotation.
    /// </summary>
    public void FillJail(int sinnersCount = 0)
    {
        int freeJailSeatsCount = GetFreeJailSeats();

        if (freeJailSeatsCount > 0)
        {
            for (int i = 1; i <= freeJailSeatsCount; i++)
            {
                AddSinnerToJail();
                SetNextOfLastToSpawn();

                if (sinnersCount > 0 && i == sinnersCount)
                {
                    break;
                }
            }
        }

        if (OnFillJail != null)
        {
            OnFillJail();
        }
    }

    public int CountThrowed()
    {
        return Storage.ThrowedSinners.Sum();
    }

    public void AddToThrowed(string sinnerId)
    {
        var tempationId = GameDatabase.GetSinnersData()[sinnerId].TempationId;
        
        // Tempation ids are 1-based while these are 0-based lists of nine, so ids must be 1 to 9.
        // Every throw re-checks the quest, which may complete it and save.
        Storage.ThrowedSinners[tempationId - 1]++;
        Storage.QwestThrowedSinners[tempationId - 1]++;
        IsQwestCompleted();

        AchievementManager.TryUnlockThrowed(tempationId);
    }

    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void UnPause()
    {
        Time.timeScale = 1f;
    }

    public void ClearEvents()
    {
        OnScoresAdded = null;
        OnFillJail = null;
        OnCoinsReduce = null;
        OnChangeTempation = null;
        OnQwestCompeted = null;
        OnLevelWasUpdated = null;
        OnAddedToJail = null;
    }

    /// <summary>
    /// Width is fixed at 1280 and the height follows the device's aspect ratio: 1920×1080 gives
    /// 1280×720. Ratios under 1.4, such as 4:3 (1280×960), set FaqingDisplay.
    /// </summary>
    private void SetScreenResolution()
    {
        var width = 1280;
        int height;
        float currentScreenRatio = (float) Screen.width / Screen.height;

        if (currentScreenRatio < 1.4f)
        {
            FaqingDisplay = true;
        }
        
        height = Mathf.RoundToInt(width / currentScreenRatio);
        
        Debug.Log("Screen size: " + width + "x" + height);
        Screen.SetResolution(width, height, true);
    }

    public void PlayServicesAuth()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
		PlayGamesPlatform.Instance.Authenticate((success) =>
		{
			Debug.Log("google play services auth: " + success);
			if (success) CloudSavingManager.Read();
		},/*silent: */true);
        
        Debug.Log("after try activate and auth GPS");
    }
}
