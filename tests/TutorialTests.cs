/*
 * Plays the Limb tutorial from its first dialog to the cave and records each dialog message, then
 * checks its rewards and that it does not run again. Next waits for each dialog, stores its text
 * and taps Next; Tap presses one of the tutorial's buttons by its position in Session.Buttons(),
 * then waits two seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using Tutorials;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class TutorialTests : GameTest
    {
        private readonly List<string> _said = new List<string>();

        private void Next(int dialogs)
        {
            for (var i = 0; i < dialogs; i++)
            {
                Run(0.6f);
                _said.Add(Find<Dialog>().MessageLabel.text);
                Do("tap NextButton");
            }
        }

        private static void Tap(Button button)
        {
            Do("tap " + (Array.IndexOf(Session.Buttons(), button) + 1));
            Run(2);
        }

        [Fact]
        public void TheLimbTutorialPlaysToItsEnd()
        {
            Start(tutorial: true);
            var tutorial = Find<LimbManager>();
            // While the tutorial runs the castle button cannot be tapped, so Do throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Do("tap CastleButton"));
            Next(3);
            Run(5);
            Next(2);
            Do("tap TowerButton");
            Run(2);
            Do("tap CloseTowerButton");
            Do("drag 640 200 640 500");
            Next(1);
            Do("tap LaticeButton");
            Run(2);
            Do("tap CloseLaticeButton");
            Next(1);
            Do("tap CastleButton");
            Run(1.5f);
            Do("tap SinnersTab");
            Run(2);
            Tap(tutorial.OddeseyButton);
            Do("tap TempationsTab");
            Next(1);
            Tap(tutorial.TemptaionTimeButton);
            Do("tap StoreClose");
            Run(5);
            Next(2);
            Do("tap Cave-OLD_SILO");
            Run(1.5f);

            // Ten different messages must have been shown over the whole run.
            Assert.Equal(10, _said.Distinct().Count());
            Assert.Equal("Cave-OLD_SILO", SceneManager.GetActiveScene().name);
            Assert.Contains("Sinner-Odysseus", Storage.OpenedSinners);
            Assert.Equal(25, Storage.OpenedTempAbilites[1]);
            // A second start does not begin the tutorial again: it is marked done, coins are 5000
            // and no LimbManager exists.
            Start(tutorial: true);
            Assert.False(Storage.NeedTutorial);
            Assert.Equal(5000, Storage.Coins);
            Assert.Null(Find<LimbManager>());
        }
    }
}
