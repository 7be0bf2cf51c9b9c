using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Firebase.Analytics;
using GooglePlayGames;
using Localization;
using Other;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartSetsTheServicesGoingAndOpensTheLimb()
        {
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(false);
            Start();

            Assert.True(SpinWait.SpinUntil(() => FirebaseAnalytics.AnalyticsCollectionEnabled, 2000));
            Assert.True(Advertisement.IsReady("rewardedVideo"));
            var iapId = GameDatabase.GetCoinsData().First().Value.IapId;
            Assert.Equal("$0.99", Find<PurchaseManager>().GetPriceMeta(iapId));
            Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
            Assert.Equal(400, Storage.Coins);
            Assert.Empty(Storage.JailSinners);
            Assert.Equal("Limb", SceneManager.GetActiveScene().name);
            Assert.True(Find<TransitionAnimation>() == null);
        }

        [Fact]
        public void LanguageIsDetectedAndCanBeSwitched()
        {
            var culture = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
                Start();

                Assert.Equal("Russian", GameDatabase.GetLanguages()[Storage.LangIndex].SysName);
                Assert.Contains("LevelText: Уровень 1", Texts());
                Assert.Equal("Лавка чёрта", Label("StoreTitle"));

                Do("language English");

                Assert.Equal("Devil's Store", Label("StoreTitle"));
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void MissingLocaleFileLeavesEveryLookupThrowing()
        {
            GameDatabase.GetLanguages()[3] = new LanguageData {SysName = "Klingon", StoreName = "Klingon"};
            try
            {
                Start();

                Assert.Throws<KeyNotFoundException>(() => Do("language Klingon"));
                Assert.Throws<KeyNotFoundException>(() => Lang.T["limb_level"]);
            }
            finally
            {
                GameDatabase.GetLanguages().Remove(3);
            }
        }

        [Fact]
        public void DebugSettingsGiveCoinsJailTimeToolsAndScores()
        {
            DebugSettings.NeedCoins = DebugSettings.ToolsOpened = true;
            DebugSettings.ForceJailAddTime = 3;
            DebugSettings.ScoresMultiplay = 3;
            Start();

            Assert.Equal(150000, Storage.Coins);
            Assert.Equal(3, Storage.JailAddTime);

            Storage.JailSinners.Add("Sinner-Banker");
            Do("enter OLD_SILO");
            Throw();
            Do("hit Tool-Axes");

            // Axes deal x2, the banker is worth 7 scores.
            Assert.Equal(3 * 2 * 7, Storage.Scores);
        }

        [Fact]
        public void DebugSettingsHoldOverAnExistingSave()
        {
            Start();
            Storage.Level = 4;
            GameManager.Instance.Save();
            DebugSettings.NeedDeleteSaves = true;
            DebugSettings.ForceJailAddTime = 3;
            Start();

            Assert.Equal(1, Storage.Level);
            Assert.Equal(3, Storage.JailAddTime);
            Assert.False(Storage.NeedTutorial);

            DebugSettings.NeedDeleteSaves = false;
            GameManager.Instance.Save();
            DebugSettings.ForceTutorial = 1;
            Start(tutorial: true);

            Assert.True(Storage.NeedTutorial);
        }

        private static string Label(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == name).text;
        }
    }
}
