// Stand-in for Google Play Games saved games (GooglePlayGames.BasicApi.SavedGame): a client that
// keeps each saved game as two files in <persistentDataPath>/savedgames: "<name>.bin" (the data
// bytes) and "<name>.meta" (the played time in ticks on the first line, the description after it).
// Opening a name not saved yet gives an empty saved game. Every call answers at once, and needs a
// signed-in player (else AuthenticationError).

using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        AuthenticationError = -3,
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }

        string Description { get; }

        TimeSpan TotalTimePlayed { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
    }

    public class SavedGameMetadataUpdate
    {
        private SavedGameMetadataUpdate(string updatedDescription, TimeSpan? updatedPlayedTime)
        {
            UpdatedDescription = updatedDescription;
            UpdatedPlayedTime = updatedPlayedTime;
        }

        /// <summary>
        /// The new description, or null to keep the old one.
        /// </summary>
        public string UpdatedDescription { get; private set; }

        /// <summary>
        /// The new total played time, or null to keep the old one.
        /// </summary>
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            private string _description;
            private TimeSpan? _playedTime;

            public Builder WithUpdatedDescription(string description)
            {
                _description = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                _playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate(_description, _playedTime);
            }
        }
    }

    internal class SavedGameMetadata : ISavedGameMetadata
    {
        public SavedGameMetadata(string filename, string description, TimeSpan totalTimePlayed)
        {
            Filename = filename;
            Description = description;
            TotalTimePlayed = totalTimePlayed;
        }

        public string Filename { get; private set; }

        public string Description { get; private set; }

        public TimeSpan TotalTimePlayed { get; private set; }
    }

    internal class SavedGameClient : ISavedGameClient
    {
        private readonly PlayGamesPlatform _platform;

        public SavedGameClient(PlayGamesPlatform platform)
        {
            _platform = platform;
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            // The data source and conflict strategy are ignored; in the plugin they choose between
            // cached and network copies and decide how conflicts are resolved.
            SavedGameRequestStatus status = Check();
            if (status != SavedGameRequestStatus.Success)
            {
                completedCallback(status, null);
                return;
            }

            // One copy per name, so there is never a conflict to resolve.
            string metaPath = MetaPath(filename);
            ISavedGameMetadata metadata = new SavedGameMetadata(filename, string.Empty, TimeSpan.Zero);
            if (File.Exists(metaPath))
            {
                string text = File.ReadAllText(metaPath);
                int lineEnd = text.IndexOf('\n');
                long ticks = long.Parse(text.Substring(0, lineEnd), CultureInfo.InvariantCulture);
                metadata = new SavedGameMetadata(filename, text.Substring(lineEnd + 1), new TimeSpan(ticks));
            }

            completedCallback(SavedGameRequestStatus.Success, metadata);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            SavedGameRequestStatus status = Check();
            if (status != SavedGameRequestStatus.Success)
            {
                completedCallback(status, null);
                return;
            }

            // Any metadata is read here, whether opened or not, while the plugin answers with a
            // bad-input error unless the metadata is open.
            string dataPath = DataPath(metadata.Filename);
            byte[] data = File.Exists(dataPath) ? File.ReadAllBytes(dataPath) : new byte[0];
            completedCallback(SavedGameRequestStatus.Success, data);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            SavedGameRequestStatus status = Check();
            if (status != SavedGameRequestStatus.Success)
            {
                completedCallback(status, null);
                return;
            }

            string description = updateForMetadata.UpdatedDescription ?? metadata.Description;
            TimeSpan playedTime = updateForMetadata.UpdatedPlayedTime ?? metadata.TotalTimePlayed;

            // Likewise written without checking that the metadata is open, which the plugin
            // requires before it commits.
            Directory.CreateDirectory(Folder());
            File.WriteAllBytes(DataPath(metadata.Filename), updatedBinaryData);
            File.WriteAllText(MetaPath(metadata.Filename),
                playedTime.Ticks.ToString(CultureInfo.InvariantCulture) + "\n" + description);

            completedCallback(SavedGameRequestStatus.Success,
                new SavedGameMetadata(metadata.Filename, description, playedTime));
        }

        private SavedGameRequestStatus Check()
        {
            return _platform.localUser.authenticated
                ? SavedGameRequestStatus.Success
                : SavedGameRequestStatus.AuthenticationError;
        }

        private static string Folder()
        {
            return Path.Combine(Application.persistentDataPath, "savedgames");
        }

        private static string DataPath(string filename)
        {
            return Path.Combine(Folder(), filename + ".bin");
        }

        private static string MetaPath(string filename)
        {
            return Path.Combine(Folder(), filename + ".meta");
        }
    }
}
