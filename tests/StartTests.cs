/*
 * Checks what Start sets up and the settings that shape it: analytics, ads, in-app prices, Play
 * Games sign-in, the default save, language detection and switching, and the DebugSettings
 * overrides. One test also requires every language to hold every key the game looks up. Tests that
 * change shared state, such as the UI culture or the language table, restore it in finally blocks
 * so later tests see the usual setup.
 */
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
            // Collection is switched off first so the spin-wait shows Start turning it back on,
            // with up to two seconds allowed after Start returns.
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(false);
            Start();

            Assert.True(SpinWait.SpinUntil(() => FirebaseAnalytics.AnalyticsCollectionEnabled, 2000));
            Assert.True(Advertisement.IsReady("rewardedVideo"));
            var iapId = GameDatabase.GetCoinsData().First().Value.IapId;
            Assert.Equal("$0.99", Find<PurchaseManager>().GetPriceMeta(iapId));
            Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
            // A fresh save holds 400 coins and an empty jail.
            Assert.Equal(400, Storage.Coins);
            Assert.Empty(Storage.JailSinners);
            Assert.Equal("Limb", SceneManager.GetActiveScene().name);
            // Compared with == rather than Assert.Null because Unity's overloaded operator also
            // treats a destroyed object as null.
            Assert.True(Find<TransitionAnimation>() == null);
        }

        [Fact]
        public void LanguageIsDetectedAndCanBeSwitched()
        {
            var culture = CultureInfo.CurrentUICulture;
            try
            {
                // A Russian UI culture must select Russian; "language English" then relabels the
                // store title in place.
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
        public void EachLanguageHoldsEveryKeyTheCodeAsksFor()
        {
            Start();
            // Builds the keys as the store and dialogs ask for them. Each sinner needs its name
            // and a dialog_ key; the numbered dialog and tutorial keys and the fixed UI keys are
            // added to these.
            var keys = GameDatabase.GetTools().Values.Select(t => t.StoreName)
                .Concat(GameDatabase.GetSinnersData().Values.SelectMany(s => new[] {s.StoreName, "dialog_" + s.StoreName}))
                .Concat(GameDatabase.GetJailSeats().Values.Select(s => s.StoreName))
                .Concat(GameDatabase.GetTempationAbilities().Values.Select(a => a.StoreName))
                .Concat(GameDatabase.GetCoinsData().Values.Select(c => c.StoreName))
                .Concat(new[] {1, 2, 3}.SelectMany(i => new[] {"dialog_heaven_" + i, "dialog_repeating_" + i, "dialog_last_today_" + i, "tutor-limb-paradise-" + i}))
                .Concat(new[] {1, 2, 3, 4, 5}.Select(i => "tutor-limb-hell-" + i))
                .Concat(("dialog_last_seats dialog_last_time dialog_last_coins dialog_new_tool dialog_new_level limb_level limb_store_buy " +
                         "limb_store_success_header limb_store_success_text limb_store_fail_header limb_store_fail_text failed_ad " +
                         "rate-us-header rate-us-text cave_empty_popup_header cave_empty_popup_message tutor-limb-select-1 " +
                         "tutor-limb-select-2 popup_ok popup_cancel popup_watch_ad popup_to_limb tutor_next limb_store_title " +
                         "limb_qwest_title cave_pause_title cave_resume").Split(' '));
            foreach (var language in GameDatabase.GetLanguages().Values)
            {
                Do("language " + language.SysName);
                // Every key must give a non-empty string in each language after switching to it.
                Assert.All(keys, key => Assert.NotEmpty(Lang.T[key]));
            }
        }

        [Fact]
        public void MissingLocaleFileLeavesEveryLookupThrowing()
        {
            // Language 3 is replaced by one without a locale file; finally removes it because the
            // table is shared with later tests.
            GameDatabase.GetLanguages()[3] = new LanguageData {SysName = "Klingon", StoreName = "Klingon"};
            try
            {
                Start();

                // Switching fails with KeyNotFoundException, and afterwards even an ordinary key
                // lookup throws.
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

            // NeedCoins grants 150000 coins, and ForceJailAddTime replaces the jail interval.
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
            // Set only after the save exists. The next Start deletes the save, so the level drops
            // to 1, while the jail time override still applies and the tutorial stays off.
            DebugSettings.NeedDeleteSaves = true;
            DebugSettings.ForceJailAddTime = 3;
            Start();

            Assert.Equal(1, Storage.Level);
            Assert.Equal(3, Storage.JailAddTime);
            Assert.False(Storage.NeedTutorial);

            DebugSettings.NeedDeleteSaves = false;
            GameManager.Instance.Save();
            // ForceTutorial brings the tutorial back on a start that asks for one.
            DebugSettings.ForceTutorial = 1;
            Start(tutorial: true);

            Assert.True(Storage.NeedTutorial);
        }

        private static string Label(string name)
        {
            // First throws InvalidOperationException if no Text has the name.
            return UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == name).text;
        }
    }
}
