/*
 * Plays caves end to end through the host. Each test starts the game, queues names in the saved
 * jail list and enters a cave by command. It then drives the cave with host lines, simulated
 * fingers and simulated time, and checks scores, shown texts and physics state. The helpers wrap
 * recurring steps. ThrowInto runs a whole cycle, from throwing the devil's sinner into a tool to
 * waiting for the next one, so later steps start from a fresh sinner.
 */
using System.Linq;
using System.Reflection;
using Characters;
using CaveAttributes;
using GooglePlayGames;
using Host;
using Lean.Touch;
using Other;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CaveTests : GameTest
    {
        /// <summary>
        /// Names go into the saved jail list before the enter command, so the cave finds them when
        /// it loads; with no names the list is left as it is.
        /// </summary>
        private static void Enter(string cave, params string[] sinners)
        {
            Storage.JailSinners.AddRange(sinners);
            Do("enter " + cave);
        }

        /// <summary>
        /// Matches the exact object name, so spawned copies need their "(Clone)" suffix, as
        /// Blood(Clone) shows.
        /// </summary>
        private static bool Named(string name)
        {
            return Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
        }

        private static float CameraX
        {
            get { return Camera.main.transform.position.x; }
        }

        /// <summary>
        /// The sinner is read before the throw because after rest and four seconds the devil holds
        /// the next one; it is returned so a test can move or inspect it.
        /// </summary>
        private static Sinner ThrowInto(string tool)
        {
            var sinner = Find<Devil>().Sinner;
            Throw();
            Do("hit " + tool);
            Do("rest");
            Run(4);
            return sinner;
        }

        [Fact]
        public void TheSwitcherMovesTheCameraThenDraggingAimsAndTheDevilThrowsTheSinner()
        {
            Start();
            Enter("OLD_SILO", "Sinner-Banker");
            var sinner = Find<Devil>().Sinner;

            Do("tap Switcher");
            Run(1);
            var x = CameraX;
            // In move mode a drag only pans the camera: this 300-pixel leftward drag moves it
            // right.
            Do("drag 640 360 340 360");
            Run(1.5f);
            // 300 pixels at the move mode's camera size 8: 300 * 16 / 720 units.
            Assert.Equal(x + 6.67f, CameraX, 1);
            // Panning throws nothing, so the first throw counter stays 0.
            Assert.Equal(0, Storage.ThrowedSinners[0]);

            Do("tap Switcher");
            Run(1);
            // Fingers are simulated step by step, not by a drag line, so the power and angle texts
            // can be read while the finger is still down; 300 left and 300 up gives 45 degrees.
            LeanTouch.SimulateDown(new Vector2(640, 360));
            Run(0.1f);
            LeanTouch.SimulateMove(new Vector2(340, 60));
            Run(0.5f);
            // 424 pixels, and the camera widens with power while aiming: it settles at 81.8 percent.
            Assert.Contains("PowerText: 81%", Texts());
            Assert.Contains("AngleText: 45°", Texts());
            // The line's width grows from 0.2 by 0.8 of the power fraction: 0.2 + 0.8 * 0.818 ≈
            // 0.85.
            Assert.Equal(0.2f + 0.8f * 0.818f, Find<TargetingLine>().transform.localScale.x, 2);
            LeanTouch.SimulateUp();
            Run(1.5f);

            var body = sinner.transform.Find("body");
            var velocity = body.GetComponent<Rigidbody2D>().velocity;
            // 81.8 * 1.2 * 0.707 ≈ 69.4 along x, checked to whole units; at 45 degrees y matches
            // x.
            Assert.Equal(81.8f * 1.2f * 0.707f, velocity.x, 0);
            Assert.Equal(velocity.x, velocity.y, 2);
            // From here on the camera follows the thrown body.
            Assert.Same(body, Find<RigidCamera>().Target);
            Assert.Equal(1, Storage.ThrowedSinners[0]);
        }

        [Fact]
        public void ANormalToolScoresOnceAndTheNextSinnerComesWhenTheThrownOneSettles()
        {
            Start();
            Enter("STEPPE", "Sinner-Politican", "Sinner-Banker");
            Throw();
            Do("hit Tool-Stakes");
            Do("hit Tool-Stakes");

            // Two hits leave one score of 20; the texts show the 20 total, a 10 and a x2
            // coefficient.
            Assert.Equal(20, Storage.Scores);
            Assert.Contains("ScoreText: 20", Texts());
            Assert.Contains("ScoreText: 10", Texts());
            Assert.Contains("CoefficentText: x2", Texts());
            Assert.True(Named("Blood(Clone)"));
            Run(4);
            // Four seconds after the throw the second sinner is still in the jail; only rest
            // brings it out.
            Assert.Contains("JailText: 1 / 10", Texts());
            Do("rest");
            Run(4);
            Assert.Contains("JailText: 0 / 10", Texts());

            // Throwing the last queued sinner empties the jail, which the header reports.
            ThrowInto("Tool-Stakes");
            Assert.Contains("HeaderLabel: The jail is empty", Texts());
            // A refill stops the empty jail's blinking count.
            GameManager.Instance.FillJail(1);
            Run(0.5f);
            // Four samples a quarter second apart would catch a blink in progress; green stays 1
            // in each.
            for (var i = 0; i < 4; i++)
            {
                Run(0.25f);
                Assert.Equal(1f, Find<UInfoCanvas>().JailText.color.g, 2);
            }

            // ForceTutorial 1 survives Start because tutorial: true skips setting it to 0; with
            // one seat, the saw throw in the tutorial ends in the Limb scene.
            DebugSettings.ForceTutorial = 1;
            Start(tutorial: true);
            Storage.JailSeats = 1;
            Enter("OLD_SILO");
            ThrowInto("Tool-Saw");
            Run(1);
            Assert.StartsWith("scene Limb", Texts()[0]);
        }

        [Fact]
        public void ANameWithoutAPrefabLeavesTheQueueWithoutASinner()
        {
            Start();
            Enter("STEPPE", "Sinner-Missing", "Sinner-Banker");
            // The name without a prefab is dropped while the banker stays queued, and the devil
            // holds no sinner.
            Assert.Equal(new[] {"Sinner-Banker"}, Storage.JailSinners);
            Assert.Null(Find<Devil>().Sinner);
        }

        [Fact]
        public void ATriggerToolStopsTheBoneAndScoresOnlyByCollisionWithoutItsSound()
        {
            Start();
            Enter("OLD_SILO", "Sinner-Banker");
            Throw();
            // Hitting the trigger tool scores nothing but already sets its sound.
            Do("hit Tool-Boiler");
            Assert.Equal(0, Storage.Scores);
            Assert.Equal("Sounds/explode", SoundManager.Instance.ToolSource.clip.name);

            Do("collide Tool-Boiler");
            Do("collide Tool-Boiler");
            // Two collisions score 14 once, and the clip stays the same.
            Assert.Equal(14, Storage.Scores);
            Assert.Equal("Sounds/explode", SoundManager.Instance.ToolSource.clip.name);
            Do("hit Tool-Boiler");
            // A hit after scoring stops the flying bone dead.
            Assert.Equal(Vector2.zero, Session.FlyingBone().GetComponent<Rigidbody2D>().velocity);
        }

        [Fact]
        public void AMincerAndABlackHoleScoreOncePerSinner()
        {
            Start();
            // Opened first so the locked black hole stays in the cave, as the locked-tool test
            // shows.
            Storage.OpenedTools.Add("Tool-Black-Hole");
            Enter("OLD_SILO", "Sinner-Banker", "Sinner-Banker", "Sinner-Politican");
            Throw();
            Do("hit Tool-Press");
            Do("hit Tool-Press");
            // Two hits on the press score 14 once.
            Assert.Equal(14, Storage.Scores);
            Run(3.5f);
            Assert.Contains("JailText: 1 / 10", Texts());

            // Re-entering takes the sinners still queued, without adding names.
            Do("leave");
            Enter("STEPPE");
            Throw();
            Do("hit Tool-Black-Hole");
            Do("hit Tool-Black-Hole");
            Assert.Equal(14, Storage.Scores);
            Run(1.1f);
            // The black hole adds 40 only after about a second, and once for both hits.
            Assert.Equal(14 + 40, Storage.Scores);
        }

        [Fact]
        public void ARocketScoresAfterItsDelayAndBlastsTheThrownSinnersNearIt()
        {
            Start();
            Storage.OpenedTools.Add("Tool-King-Boom");
            Enter("OLD_SILO", "Sinner-Banker", "Sinner-Banker", "Sinner-Politican");
            var far = ThrowInto("Tool-Saw");
            // Moved 20 units right, out of the blast's reach.
            far.transform.position += Vector3.right * 20;
            var near = ThrowInto("Tool-Saw");
            Throw();
            Do("hit Tool-King-Boom");
            Do("hit Tool-King-Boom");
            Run(2.5f);
            // At 2.5 seconds the rocket has not scored; one second later it adds 30.
            Assert.Equal(14, Storage.Scores);
            Run(1);

            Assert.Equal(14 + 30, Storage.Scores);
            // Every part of the near sinner is blasted upward at 12 or more, while the far one
            // stays at rest.
            Assert.All(near.GetComponentsInChildren<Rigidbody2D>(), b => Assert.True(b.velocity.y >= 12));
            Assert.All(far.GetComponentsInChildren<Rigidbody2D>(), b => Assert.Equal(Vector2.zero, b.velocity));
        }

        [Fact]
        public void ALockedToolRemovesItselfAndTheWallItsBaseUnlessOpened()
        {
            Start();
            Enter("SUNNY_ROAD");
            // Tool-Trap stays; the locked Tool-Two-Axes and its WallRuins base are gone.
            Assert.True(Named("Tool-Trap"));
            Assert.False(Named("Tool-Two-Axes"));
            Assert.False(Named("WallRuins"));

            Storage.OpenedTools.Add("Tool-Wall");
            // Re-entering lets the cave load again with Tool-Wall opened.
            Do("leave");
            Enter("SUNNY_ROAD");
            Assert.True(Named("Tool-Wall"));
            Assert.True(Named("WallRuins"));
        }

        [Fact]
        public void ScenesLoadThroughTheTransitionAndLeavingACaveSendsTheScores()
        {
            Start();
            Do("tap Cave-OLD_SILO");
            Assert.NotNull(Find<TransitionAnimation>());
            // Right after the tap the Limb is still shown behind the transition; the cave scene
            // follows after 1.5 seconds.
            Assert.StartsWith("scene Limb", Texts()[0]);
            Run(1.5f);
            Assert.StartsWith("scene Cave-OLD_SILO", Texts()[0]);

            Storage.Scores = 321;
            Do("leave");
            Assert.StartsWith("scene Limb", Texts()[0]);
            // Leaving posts the stored score to the leaderboard under that id.
            Assert.Equal(321, PlayGamesPlatform.Instance.BestScores["LEADERBOARD_SCORES_ID"]);
            // Back in the Limb the camera stands at y -10.
            Assert.Equal(-10, Camera.main.transform.position.y);
            Run(1);
            Assert.Null(Find<TransitionAnimation>());

            // Only the new cave's aiming listens to the fingers, not the one left behind.
            Do("enter OLD_SILO");
            foreach (var fingerEvent in new[] {"OnFingerDown", "OnFingerUp"})
            {
                // Reads LeanTouch's private static finger events by reflection; one subscriber
                // each means the left cave's aiming unsubscribed.
                var handlers = (System.Delegate) typeof(LeanTouch).GetField(fingerEvent, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Assert.Single(handlers.GetInvocationList());
            }
        }

        [Fact]
        public void PauseStopsTheCaveUntilResumed()
        {
            Start();
            Enter("OLD_SILO", "Sinner-Banker");
            // The same drag Throw uses, whose throw comes within 1.5 seconds when not paused.
            Do("drag 640 360 340 360");
            Do("tap PauseButton");
            Assert.Contains("PauseTitle: Pause", Texts());
            Run(3);
            // Three paused seconds pass and no bone appears.
            Assert.Null(Find<SinnerBone>());

            Do("resume");
            Assert.DoesNotContain("PauseTitle: Pause", Texts());
            Run(1.5f);
            // After resuming, 1.5 seconds bring the throw.
            Assert.NotNull(Find<SinnerBone>());
        }
    }
}
