/*
 * Exercises the game's services: rewarded ads with their loader and failure text, Play Games
 * achievements, leaderboard and cloud save, the sound manager, and the cave popups for rating and
 * an empty jail. Each test starts the game, sets Storage or a service's state directly, advances
 * time with Run, then checks scene objects, recorded service state or captured log lines. Buy
 * opens a store tab and taps the item whose key matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevilStore;
using DoozyUI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Host;
using Other;
using Popups;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class ServiceTests : GameTest
    {
        private static void Buy(string tab, string key)
        {
            Do("tap " + tab);
            var item = UnityEngine.Object.FindObjectsOfType<StoreItem>().Single(i => i.Key == key);
            // Do addresses buttons by number, so the item's index in Session.Buttons() is turned
            // into a 1-based position.
            Do("tap " + (Array.IndexOf(Session.Buttons(), item.BuyButton) + 1));
        }

        [Fact]
        public void RewardedAdShowsTheLoaderAndRewardsAFinishedAd()
        {
            Start();
            var results = new List<bool>();
            AdManager.Instance.RequestReward(results.Add);
            // The loader stays up for the first 2.5 seconds with no result; by 3.5 seconds the
            // reward has arrived and the loader is gone.
            Run(2.5f);
            Assert.NotNull(Find<AdLoaderCanvas>());
            Assert.Empty(results);
            Run(1f);
            Assert.Equal(new[] {true}, results);
            Assert.Null(Find<AdLoaderCanvas>());
            // The answered ad's 6 s timeout check is cancelled.
            Run(2.6f);
            Assert.Equal(new[] {true}, results);
        }

        [Fact]
        public void AdFailuresReportFalseAndShowTheFailureTextForTwoSeconds()
        {
            Start();
            var results = new List<bool>();
            // With the ad service reset the request reports false within 1.5 seconds, and the
            // failure text stays for about two seconds.
            Advertisement.Reset();
            AdManager.Instance.RequestReward(results.Add);
            Run(1.5f);
            Assert.Equal(new[] {false}, results);
            Assert.Contains("FailureText: The ad could not be shown.", Texts());
            Run(0.6f);
            Assert.Null(Find<AdLoaderCanvas>());

            Advertisement.Initialize("test");
            // With an ad already being shown, the next request also reports false and shows the
            // same text.
            Advertisement.Show("rewardedVideo", new ShowOptions());
            AdManager.Instance.RequestReward(results.Add);
            Run(1.5f);
            Assert.Equal(new[] {false, false}, results);
            Assert.Contains("FailureText: The ad could not be shown.", Texts());
            Run(0.6f);
            Assert.Null(Find<AdLoaderCanvas>());
        }

        [Fact]
        public void AchievementsUnlockAndScoresGoToTheLeaderboard()
        {
            // Set before Start so it applies on load; with the six-second Run after shopping, the
            // two-second jail interval gives the cave a sinner to throw without adding one by
            // hand.
            DebugSettings.ForceJailAddTime = 2;
            Start();
            // 320000 coins clear all three coin thresholds, and 25 seats make Seat-30 the next
            // purchase.
            Storage.Coins = 320000;
            Storage.JailSeats = 25;
            // Every tool and sinner but one is opened, so the single purchases below complete
            // ALL_TOOLS and ALL_SINNERS. ToList materialises the lazy Except first, because adding
            // to a list while a query still enumerates it throws InvalidOperationException.
            Storage.OpenedTools.AddRange(GameDatabase.GetTools().Keys.Except(Storage.OpenedTools).Where(k => k != "Tool-Axes").ToList());
            Storage.OpenedSinners.AddRange(GameDatabase.GetSinnersData().Keys.Except(Storage.OpenedSinners).Where(k => k != "Sinner-Odysseus").ToList());
            // One throw short of 100 in temptation 1 and of 1000 in all; one score short of level 10.
            Storage.ThrowedSinners[0] = 99;
            Storage.ThrowedSinners[1] = 900;
            Storage.Level = 9;
            Storage.Scores = 11026;
            Do("tap CastleButton");
            Buy("ToolsTab", "Tool-Axes");
            Buy("SinnersTab", "Sinner-Odysseus");
            Buy("JailSeatsTab", "Seat-30");
            Do("tap StoreClose");
            Run(6);

            Do("enter OLD_SILO");
            Throw();
            Do("hit Tool-Saw");
            Do("leave");

            // Both sides are sorted, so the order of unlocking does not matter.
            Assert.Equal(new[] {"ALL_TOOLS", "ALL_SINNERS", "CAGE_30", "COINS_100000", "COINS_200000", "COINS_300000",
                    "TEMPATION_3", "CAVE_2", "THROWED_1", "THROWED_TOTAL"}.Select(a => "YOUR_ACHIEVEMENT_ID_" + a).OrderBy(a => a),
                PlayGamesPlatform.Instance.UnlockedAchievements.OrderBy(a => a));
            Assert.Equal(10, Storage.Level);
            // The leaderboard best must equal the final score after the level-10 throw.
            Assert.Equal(Storage.Scores, PlayGamesPlatform.Instance.BestScores["LEADERBOARD_SCORES_ID"]);
            // Log captures what the tap writes, which is how the native UI calls are observed.
            Assert.Contains("achievements UI shown", Log(() => Do("tap AchievementsButton")));
            Assert.Contains("leaderboard UI shown: LEADERBOARD_SCORES_ID", Log(() => Do("tap ScoresLeaderboardButton")));
        }

        [Fact]
        public void TheStartReadsTheCloudSaveBack()
        {
            Start();
            Storage.Coins = 777;
            Storage.JailSeats = 20;
            var cloud = PlayGamesPlatform.Instance.SavedGame;
            var played = TimeSpan.Zero;
            // Seeds the cloud slot with 125 minutes of played time and empty data before the real
            // save.
            cloud.OpenWithAutomaticConflictResolution("gamedata", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (s, game) =>
                cloud.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().WithUpdatedPlayedTime(TimeSpan.FromMinutes(125)).Build(), new byte[0], (s2, g2) => { }));
            GameManager.Instance.Save();
            // Save writes the local file and the same bytes into the cloud slot's gamedata.bin.
            Assert.Equal(File.ReadAllBytes(GameManager.Instance.SaveFilePath), File.ReadAllBytes(Path.Combine(DataPath, "savedgames", "gamedata.bin")));
            cloud.OpenWithAutomaticConflictResolution("gamedata", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (s, game) => played = game.TotalTimePlayed);
            // A save adds a minute to the whole played time, 2 h 5 min.
            Assert.Equal(126, played.TotalMinutes);

            // With the local file gone, the next Start restores the 777 coins and 20 seats from
            // the cloud copy.
            File.Delete(GameManager.Instance.SaveFilePath);
            Start();
            Assert.Equal(777, Storage.Coins);
            Assert.Equal(20, Storage.JailSeats);
        }

        [Fact]
        public void SoundFollowsTheSceneTheEventsAndTheSettings()
        {
            Start();
            var sound = SoundManager.Instance;
            // In the Limb scene, looping main music plays over the paradise background.
            Assert.Equal(new[] {"Musics/Main", "Sounds/paradise-bg"}, new[] {sound.MusicSource.clip.name, sound.BackgroundSource.clip.name});
            Assert.True(sound.MusicSource.isPlaying && sound.MusicSource.loop && sound.BackgroundSource.isPlaying);

            Storage.JailSinners.Add("Sinner-Banker");
            Do("enter OLD_SILO");
            Assert.Equal(new[] {"Musics/Cave", "Sounds/bg_cave"}, new[] {sound.MusicSource.clip.name, sound.BackgroundSource.clip.name});
            Assert.True(sound.MusicSource.isPlaying && sound.BackgroundSource.isPlaying);
            Throw();
            Do("hit Tool-Saw");
            // A tool hit plays the crack on the tool source and the maim on the sinner source,
            // which switches to the good sound a second later.
            Assert.Equal(new[] {"Sounds/crack", "Sounds/maim"}, new[] {sound.ToolSource.clip.name, sound.SinnerSource.clip.name});
            Run(1);
            Assert.Equal("Sounds/good", sound.SinnerSource.clip.name);
            Assert.Contains("Audio: play Sounds/floo at volume 1", Log(() => Do("collide Floor")));
            Run(1);
            // The floor sound has ended, so the level-up sound plays on the same source.
            Assert.Contains("Audio: play Sounds/level-up at volume 1", Log(() => GameManager.Instance.AddScores(1000)));

            // Music 50 gives MusicSource 0.5; sound 30 covers tool, background and Soundy's master
            // volume. Mute zeroes all four, and unmute restores the earlier levels.
            Do("music 50");
            Do("sound 30");
            Assert.Equal(new[] {0.5f, 0.3f, 0.3f, 0.3f}, new[] {sound.MusicSource.volume, sound.ToolSource.volume, sound.BackgroundSource.volume, UIManager.Soundy.masterVolume});
            Do("mute");
            Assert.Equal(new[] {0f, 0f, 0f, 0f}, new[] {sound.MusicSource.volume, sound.ToolSource.volume, sound.BackgroundSource.volume, UIManager.Soundy.masterVolume});
            Do("unmute");
            Assert.Equal(new[] {0.5f, 0.3f, 0.3f, 0.3f}, new[] {sound.MusicSource.volume, sound.ToolSource.volume, sound.BackgroundSource.volume, UIManager.Soundy.masterVolume});
        }

        [Fact]
        public void CavePopupsAskToRateAndOfferAnAdForAnEmptyJail()
        {
            Start();
            // With more than 100 throws in the first temptation, entering an empty cave shows the
            // rate-us popup as well as the empty-jail popup.
            Storage.ThrowedSinners[0] = 101;
            Do("enter OLD_SILO");
            var texts = Texts();
            Assert.Contains("HeaderLabel: Rate us", texts);
            Assert.Contains("HeaderLabel: The jail is empty", texts);
            // Cancel closes the rate popup without setting WasRated.
            Do("tap CancelButton");
            Assert.Null(Find<ConfirmPopup>());
            Assert.False(Storage.WasRated);

            Do("tap WatchAdButton");
            // Watching the ad closes the empty-jail popup and puts nine sinners in the jail.
            Run(3.5f);
            Assert.Null(Find<JailEmptyPopup>());
            Assert.Equal(9, Storage.JailSinners.Count);

            Do("leave");
            Storage.JailSinners.Clear();
            Do("enter OLD_SILO");
            // With the jail emptied again, OK on the rate popup sets WasRated, and the flag
            // survives the restart below.
            Do("tap OkButton");
            Assert.True(Storage.WasRated);
            Do("tap ToLimbButton");
            Run(1.5f);
            Assert.Equal("Limb", SceneManager.GetActiveScene().name);
            Start();
            Assert.True(Storage.WasRated);
        }
    }
}
