using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test plays the game from its start, in a fresh world with a save folder of its own.
    /// </summary>
    public abstract class GameTest
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            DebugSettings.ToolsOpened = DebugSettings.NeedCoins = DebugSettings.NeedDeleteSaves = false;
            DebugSettings.ForceJailAddTime = DebugSettings.ForceTutorial = -1;
            DebugSettings.ScoresMultiplay = 1;
            Application.platform = RuntimePlatform.Android;
            UnityEngine.Random.InitState(7);
        }

        protected static PlayerStorage Storage
        {
            get { return GameManager.Instance.Storage; }
        }

        /// <summary>
        /// Starts the game (past the tutorial unless asked for) and opens the Limb.
        /// </summary>
        protected static void Start(bool tutorial = false)
        {
            if (!tutorial) DebugSettings.ForceTutorial = 0;
            Assert.True(Session.Start(TextWriter.Null));
        }

        protected static void Run(float seconds)
        {
            UnityEngine.Player.Run(seconds);
        }

        /// <summary>
        /// A line of the host's input: tap, drag, hit, rest, enter, leave...
        /// </summary>
        protected static void Do(string line)
        {
            Session.Execute(line, TextWriter.Null);
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        protected static string[] Texts()
        {
            var output = new StringWriter();
            Session.Show(output);
            return output.ToString().Split('\n').Select(l => l.Trim()).ToArray();
        }

        /// <summary>
        /// What the game logs while the action runs.
        /// </summary>
        protected static string Log(Action action)
        {
            var output = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
            }

            return log.ToString();
        }

        /// <summary>
        /// In a cave: drags to aim at half power to the right and waits for the devil's throw.
        /// </summary>
        protected static void Throw()
        {
            Do("drag 640 360 340 360");
            Run(1.5f);
        }
    }
}
