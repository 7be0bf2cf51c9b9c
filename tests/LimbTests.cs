/*
 * Tests the Limb: souls arriving on the jail timer and paying coins, tempations setting jail time
 * and sinner kinds, camera points with parallax layers, the angel's choice of line, and the
 * catch-up of jail time missed while away. The timer tests force the jail interval through
 * DebugSettings before Start. Tower reads the tower's current Spine animation, and Joke fixes the
 * random roll the angel's dialog will draw.
 */
using System;
using System.Linq;
using System.Threading;
using CaveAttributes;
using Limb;
using Localization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LimbTests : GameTest
    {
        [Fact]
        public void SoulsGoToJailWhileSeatsAreFreeThenToParadise()
        {
            // One soul every eight seconds.
            DebugSettings.ForceJailAddTime = 8;
            Start();

            // The Limb has run one of its eight seconds.
            Assert.Contains("LimbWatch: 7", Texts());
            Run(1);
            Assert.Contains("AngelText: Banker?", Texts());
            // 1 + 4.5 seconds bring the banker into the jail.
            Run(4.5f);

            // The banker pays 2 coins.
            Assert.Single(Storage.JailSinners);
            // From 400 at start to 402.
            Assert.Equal(402, Storage.Coins);
            Assert.Contains("CoinsText: 402", Texts());
            Assert.Contains("JailCount: 1 / 10", Texts());
            // The tower plays "activ" while seats are free.
            Assert.Equal("activ", Tower());

            // With its one seat already taken, the jail sends the next soul to paradise.
            Storage.JailSeats = 1;
            Run(6);

            var heaven = Enumerable.Range(1, 3).Select(i => "AngelText: " + Lang.T["dialog_heaven_" + i]);
            // Any shown text may match any of the three heaven lines.
            Assert.Contains(Texts(), heaven.Contains);
            Run(2);
            Assert.Single(Storage.JailSinners);
            // A soul sent to paradise adds no sinner and no coins, and the tower turns to "stay".
            Assert.Equal(402, Storage.Coins);
            Assert.Equal("stay", Tower());
        }

        [Fact]
        public void OpenedTempationsChangeTheSinnersAndJailTime()
        {
            Start();
            Storage.OpenedTempations.Add(2);
            // Tempation 2 is opened with 25 as its ability value.
            Storage.OpenedTempAbilites[2] = 25;
            Do("leave");
            Do("tap TowerButton");

            Do("tap Tempation-2-Button");

            Assert.Equal(2, Storage.CurrentTempationId);
            // Choosing it sets the jail time to that value and spawns only Gi.
            Assert.Equal(25, Storage.JailAddTime);
            Assert.Equal(new[] {"Sinner-Gi"}, Storage.SinnersToSpawn);
            // Tempation 3 is not opened: tapping it throws, and its level 10 need is shown.
            Assert.Throws<ArgumentException>(() => Do("tap Tempation-3-Button"));
            Assert.Contains("NeedLevelText: " + Lang.T["limb_level"] + " 10", Texts());

            Do("tap Tempation-1-Button");

            // Tempation 1 brings back 35 seconds and its three sinners.
            Assert.Equal(35, Storage.JailAddTime);
            Assert.Equal(new[] {"Sinner-Banker", "Sinner-Politican", "Sinner-Magican"}, Storage.SinnersToSpawn);
        }

        [Fact]
        public void CameraTakesItsPointAndParallaxLayersFollowIt()
        {
            Start();
            Assert.Equal(10f, Camera.main.transform.position.y, 2);
            foreach (var point in new[] {2, 1})
            {
                // The point is set before leave so the reloaded Limb places the camera: point 2 at
                // y 0, point 1 at y 10.
                GameManager.Instance.LimbCameraPoint = point;
                Do("leave");
                Assert.Equal(point == 2 ? 0f : 10f, Camera.main.transform.position.y, 2);
            }

            Storage.JailSinners.Add("Sinner-Banker");
            Do("enter OLD_SILO");
            var cameraX = Camera.main.transform.position.x;
            var lineX = Find<ParallaxLine>().transform.position.x;
            Throw();
            var moved = Camera.main.transform.position.x - cameraX;
            Assert.NotEqual(0f, moved, 1);
            Assert.Equal(lineX - 0.5f * moved, Find<ParallaxLine>().transform.position.x, 2);

            Do("leave");
            // Returning from a cave puts the camera at y -10.
            Assert.Equal(-10f, Camera.main.transform.position.y, 2);

            var layer = Find<LimbParralax>().transform;
            Assert.Equal(-12f, layer.position.y, 2);
            // Dragging 200 pixels down takes the camera below the layer at -12.
            Do("drag 640 360 640 560");
            var cameraY = Camera.main.transform.position.y;
            Assert.True(cameraY < -12);
            // Below the doors (-12 + 2) the layer rises as far as the camera drops.
            Assert.Equal(-12 + (-10 - cameraY), layer.position.y, 2);
        }

        [Fact]
        public void AngelPicksTheLineByTheRoll()
        {
            Start();
            var joke = Lang.T["dialog_sinner_banker"];
            // Rolls 1 and 2 give the banker's own line, roll 3 a repeating line.
            Assert.Equal(joke, Joke(1));
            Assert.Equal(joke, Joke(2));
            Assert.Equal(Lang.T["dialog_repeating_3"], Joke(3));
            // A second roll 1 now gives a repeating line instead.
            Assert.Equal(Lang.T["dialog_repeating_1"], Joke(1));

            // A full jail turns rolls 1 to 3 into the last seats, time and coins lines.
            GameManager.Instance.FillJail();
            Assert.Equal(Lang.T["dialog_last_seats"], Joke(1));
            Assert.Equal(Lang.T["dialog_last_time"], Joke(2));
            Assert.Equal(Lang.T["dialog_last_coins"], Joke(3));

            Storage.JailSeats = 30;
            GameManager.Instance.FillJail();
            Storage.Coins = 1000;
            Storage.JailAddTime = 5;
            Find<AngelDialog>().NewTool = true;
            // With thirty full seats, 1000 coins, 5 seconds and a new tool, the last today lines
            // apply.
            Assert.Equal(Lang.T["dialog_last_today_2"], Joke(2));
            // The new tool line takes one roll 1; the next roll 1 gives the plain last today line.
            Assert.Equal(Lang.T["dialog_new_tool"], Joke(1));
            Assert.Equal(Lang.T["dialog_last_today_1"], Joke(1));
            Assert.Equal(Lang.T["dialog_last_today_3"], Joke(3));

            // A new level, taken up by reloading the Limb.
            Storage.Level = 2;
            Do("leave");
            Assert.Equal(Lang.T["dialog_last_today_1"], Joke(1));
            // Like the new tool, the new level line takes one roll 2 and then gives way.
            Assert.Equal(Lang.T["dialog_new_level"], Joke(2));
            Assert.Equal(Lang.T["dialog_last_today_2"], Joke(2));
        }

        [Fact]
        public void JailCatchUpAndFillingStopAtTheFreeSeats()
        {
            DebugSettings.ForceJailAddTime = 1;
            Start();
            var manager = GameManager.Instance;
            // Right after start no time has passed, so no sinner comes.
            manager.GettingSinnersAfterLaunch();
            Assert.Empty(Storage.JailSinners);

            // Real time, since the catch-up reads the clock and not simulated time: two seconds at
            // one second per sinner give 2.
            Thread.Sleep(2000);
            Do("focus");
            Assert.Equal(2, Storage.JailSinners.Count);
            // A second return before the next spawn counts no time twice.
            Do("focus");
            Assert.Equal(2, Storage.JailSinners.Count);

            // Three seconds back adds three: 2 + 3 = 5.
            Storage.LastDateTime = DateTime.Now.AddSeconds(-3);
            manager.GettingSinnersAfterLaunch();
            Assert.Equal(5, Storage.JailSinners.Count);
            Storage.LastDateTime = DateTime.Now.AddDays(-1);
            // A day away fills only the 10 seats.
            manager.GettingSinnersAfterLaunch();
            Assert.Equal(10, Storage.JailSinners.Count);

            Storage.JailSeats = 15;
            manager.FillJail(3);
            // 10 + 3 = 13 of 15 seats.
            Assert.Equal(13, Storage.JailSinners.Count);
            manager.FillJail();
            manager.FillJail(2);
            // Filling stops at 15 whatever is asked.
            Assert.Equal(15, Storage.JailSinners.Count);
            // Each of the 15 jailed sinners paid 2 coins on top of 400.
            Assert.Equal(400 + 15 * 2, Storage.Coins);
        }

        private static string Tower()
        {
            // Name of the animation now on track 0 of the tower's Spine skeleton.
            return Find<TowerManager>().GetComponent<SkeletonAnimation>().state.GetCurrent(0).Animation.Name;
        }

        /// <summary>
        /// Tries seeds from 1 until Range(1, 4), which gives 1 to 3, draws the wanted roll, then
        /// reseeds with that seed so the next draw, the dialog's, gives the same roll.
        /// </summary>
        private static string Joke(int roll)
        {
            var seed = 0;
            do UnityEngine.Random.InitState(++seed);
            while (UnityEngine.Random.Range(1, 4) != roll);
            UnityEngine.Random.InitState(seed);
            var dialog = Find<AngelDialog>();
            dialog.ShowJokeDialog("Sinner-Banker");
            return dialog.GetComponentInChildren<Text>().text;
        }
    }
}
