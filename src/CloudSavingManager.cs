/*
 * Syncs the game's save file with a Google Play Games saved game named gamedata, and makes no
 * request unless the local user is signed in. Read and Write both open that file first.
 * ReadDataCallback then either commits the bytes given to Write, or downloads the stored bytes.
 * Downloaded bytes are written over the local save file and the game reloads from it.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

public class CloudSavingManager
{
    private const string FileNameOnCloud = "gamedata";
    
    /// <summary>
    /// Set by a write until its file opens; a Read leaves it, so a pending write stays a write.
    /// </summary>
    private static bool _saving = false;
    /// <summary>
    /// Latest bytes passed to Write. They are read only when the open answers, so a second Write
    /// before then replaces what gets committed.
    /// </summary>
    private static byte[] _savedBytes;
    
    
    public static void Read()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            ReadData(FileNameOnCloud,ReadDataCallback);
        }
    }
    
    /// <summary>
    /// The bytes are kept even when signed out, but nothing is sent until a later Write runs while
    /// signed in.
    /// </summary>
    public static void Write(byte[] savedData)
    {
        _savedBytes = savedData;
        
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            _saving = true;
            ReadData(FileNameOnCloud, ReadDataCallback);
        }
    }

    private static void ReadBinaryCallback(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success) {
            Debug.Log("SaveGameLoaded, success=" + status);
            // An empty cloud file leaves the local save as it is.
            if (data.Length == 0) return;
            // The cloud copy overwrites local progress on disk, and then Load and PrepareStorage
            // rebuild the game state from the file just written.
            System.IO.File.WriteAllBytes(GameManager.Instance.SaveFilePath, data);
            GameManager.Instance.Load();
            GameManager.Instance.PrepareStorage();
        }
        else
        {
            Debug.LogWarning("Error reading binary: " + status);
        }
    }
    
    private static void ReadDataCallback(SavedGameRequestStatus status, ISavedGameMetadata game) {
        // The first open to answer takes the pending write, if any.
        var saving = _saving;
        _saving = false;
        if (status == SavedGameRequestStatus.Success) {

            if (saving)
            {
                WriteData(game, _savedBytes, WriteDataCallback);
            }
            else
            {
                ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                // The loaded bytes become the local save and are loaded.
                savedGameClient.ReadBinaryData(game, ReadBinaryCallback);
            }
        } else {
            Debug.Log("error read data" + status);
        }
    }
    
    private static void WriteDataCallback(SavedGameRequestStatus status, ISavedGameMetadata game) {
        if (status == SavedGameRequestStatus.Success) {
            Debug.Log("Game " + game.Description + " written");
        } else {
            Debug.LogWarning("Error saving game: " + status);
        }
    }
    
    
    /// <summary>
    /// Opens the file from cache or network; when versions conflict, the one with the longest
    /// played time is kept.
    /// </summary>
    private static void ReadData(string filename, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, callback);
    }
    
    /// <summary>
    /// Commits savedData over the opened file together with the new metadata; the description
    /// records the local time of the save.
    /// </summary>
    private static void WriteData(ISavedGameMetadata game, byte[] savedData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
        // Each save adds a minute to the total played time, so the longest-playtime rule keeps the
        // newest save.
        builder = builder.WithUpdatedPlayedTime(TimeSpan.FromMinutes(game.TotalTimePlayed.TotalMinutes + 1))
            .WithUpdatedDescription("Saved at: " + System.DateTime.Now);
        SavedGameMetadataUpdate updatedMetadata = builder.Build();
        
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, callback);
    }
}
