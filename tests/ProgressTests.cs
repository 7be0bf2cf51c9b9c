/*
 * Checks level and quest progress end to end. Each test calls Start, seeds Storage directly, then
 * drives the game with Do, Throw and Run. It asserts on Storage, on live scene objects and on the
 * analytics events logged. The level tests cover coins, opened temptations, the level-up popup and
 * the castle refresh; the quest tests cover rewards, the quest popup's counts and wrapping after
 * the last quest.
 */
using System.Linq;
using Firebase.Analytics;
using Limb;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ProgressTests : GameTest
    {
        /// <summary>
        /// Scans every Transform for an exact name, which lets the tests spot an instantiated popup
        /// prefab by its "(Clone)" name.
        /// </summary>
        private static bool Named(string name)
        {
            return Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
        }

        [Fact]
        public void ALevelUpPaysOpensTheNextTemptationAndUpgradesTheCastle()
        {
            Start();
            Storage.Level = 2;
            // Five scores short of level 3, so the saw hit on the politician below is what raises
            // the level.
            Storage.Scores = 2045;
            Storage.JailSinners.Add("Sinner-Politican");
            Do("enter OLD_SILO");
            var coins = Storage.Coins;
            // Counting events first lets Skip isolate those logged by this throw, and Single then
            // demands exactly one.
            var events = FirebaseAnalytics.Events.Count;
            Throw();
            Do("hit Tool-Saw");

            Assert.Equal(3, Storage.Level);
            Assert.Equal(coins + 1000, Storage.Coins);
            Assert.Contains(2, Storage.OpenedTempations);
            Assert.True(Named("LevelCompleteInfromer(Clone)"));
            var logged = FirebaseAnalytics.Events.Skip(events).Single();
            Assert.Equal(FirebaseAnalytics.EventLevelUp, logged.Name);
            Assert.Equal(3, logged.ParameterValue);

            Do("leave");
            Assert.Contains("LevelText: Level 3", Texts());
            // After 4.5 seconds the temptation information panel is visible and the UpdateCastle
            // flag has been reset.
            Run(4.5f);
            Assert.True(Find<CastleManager>().TempationInformation.isVisible);
            Assert.False(Storage.UpdateCastle);
        }

        [Fact]
        public void AThrowCompletesTheQuestWhosePopupListsTheNextTargets()
        {
            Start();
            // Nineteen throws are already counted for the first target, so the single throw below
            // finishes quest 1.
            Storage.QwestThrowedSinners[0] = 19;
            Storage.JailSinners.AddRange(new[] {"Sinner-Banker", "Sinner-Gi"});
            Do("enter OLD_SILO");
            var coins = Storage.Coins;
            Throw();
            Assert.Equal(2, Storage.CurrentQwestId);
            Assert.Equal(coins + 500, Storage.Coins);
            Assert.True(Named("QwestCompleteInfromer(Clone)"));

            Do("hit Tool-Saw");
            Do("rest");
            Run(4);
            Throw();
            Assert.Equal(new[] {1, 1}, Storage.ThrowedSinners.Take(2));
            Do("leave");
            Do("tap QwestButton");
            Run(0.6f);
            // The popup now shows quest 2, a 1200 reward and a fresh 0 / 100 target; a second tap
            // on the quest button closes it.
            Assert.Contains("RewardText: 1200", Texts());
            Assert.Contains("CountText: 0 / 100", Texts());
            Do("tap QwestButton");
            Run(0.6f);
            Assert.DoesNotContain("CountText: 0 / 100", Texts());
        }

        [Fact]
        public void LevelsNeedAThousandScoresGrowingByFivePercentAndMayComeSeveralAtOnce()
        {
            Start();
            var coins = Storage.Coins;
            GameManager.Instance.AddScores(500);
            Assert.Equal(1, Storage.Level);
            Assert.Equal(500, Storage.ToNextLevelScores);
            // Progress is a percentage of the current step: 500 of 1000 gives 50, and after the
            // next 500 the level 2 step of 1050 starts at 0.
            Assert.Equal(50, Storage.LevelProgress);

            GameManager.Instance.AddScores(500);
            Assert.Equal(2, Storage.Level);
            Assert.Equal(1050, Storage.ToNextLevelScores);
            Assert.Equal(0, Storage.LevelProgress);
            Assert.Equal(new[] {1}, Storage.OpenedTempations);

            // Level 3 at 2050 scores, level 4 at 3152.5, level 5 at 4310.1.
            GameManager.Instance.AddScores(2200);
            Assert.Equal(4, Storage.Level);
            Assert.Equal(coins + 3000, Storage.Coins);
            Assert.Equal(1110, Storage.ToNextLevelScores);
            // After 3200 scores the total is 47.5 past level 4, whose step is 1157.6, so progress
            // is 4 and 1110 remain; levels 2, 3 and 4 each paid 1000 coins.
            Assert.Equal(4, Storage.LevelProgress);
            Assert.Equal(new[] {1, 2}, Storage.OpenedTempations);
            Assert.Equal(35, Storage.OpenedTempAbilites[2]);
            Assert.True(Storage.UpdateCastle);

            // Level 10 at 11026.6 scores.
            GameManager.Instance.AddScores(11030 - 3200);
            Assert.Equal(10, Storage.Level);
            Assert.Equal(new[] {1, 2, 3}, Storage.OpenedTempations);
        }

        [Fact]
        public void AQuestNeedsAllItsTargetsAndTheLastOneWrapsToTheFirst()
        {
            Start();
            var coins = Storage.Coins;
            Storage.CurrentQwestId = 3;
            Storage.QwestThrowedSinners[0] = 60;
            Storage.QwestThrowedSinners[1] = 98;
            Do("leave");
            Do("tap QwestButton");
            Run(0.6f);
            // The first target shows 50 / 50 though 60 are stored, so the shown count is capped at
            // the goal.
            Assert.Contains("CountText: 50 / 50", Texts());
            Assert.Contains("CountText: 98 / 100", Texts());

            GameManager.Instance.AddToThrowed("Sinner-Gi");
            Assert.Equal(3, Storage.CurrentQwestId);
            // Only the second throw takes the 98 to 100; completion pays 1500 and zeroes every
            // target counter.
            GameManager.Instance.AddToThrowed("Sinner-Gi");
            Assert.Equal(4, Storage.CurrentQwestId);
            Assert.Equal(coins + 1500, Storage.Coins);
            Assert.All(Storage.QwestThrowedSinners, n => Assert.Equal(0, n));

            Storage.CurrentQwestId = 15;
            Storage.QwestThrowedSinners[3] = 150;
            Storage.QwestThrowedSinners[8] = 149;
            // One more throw finishes quest 15, which wraps the id back to 1 and pays 5000.
            GameManager.Instance.AddToThrowed("Sinner-Ork");
            Assert.Equal(1, Storage.CurrentQwestId);
            Assert.Equal(coins + 1500 + 5000, Storage.Coins);
        }
    }
}
