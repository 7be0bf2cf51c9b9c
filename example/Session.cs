/*
 * Drives the game from text: Start resets the simulated player and the libraries' static state,
 * hooks Scenes.Build to every scene load and runs the Launcher for two seconds, then Play feeds
 * each input line to Execute. Execute splits a line into a command word and arguments, acts
 * through taps, simulated fingers, messages to the flying sinner or the game's managers, and then
 * advances the world, mostly by one frame. Buttons, Tap and Show share one view of the screen, so
 * the numbers Show prints are the numbers tap accepts. Try turns any exception into an error line
 * and a false result.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Characters;
using GooglePlayGames;
using Lean.Touch;
using Localization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's hands: starts the first scene and plays input lines, one command a line.
    /// </summary>
    public static class Session
    {
        public const string Usage = "commands: show | tap <button|number> | drag <x1> <y1> <x2> <y2> | wait <seconds> | " +
                                    "hit <tool> | collide <tool> | rest | focus | language <English|Russian> | music <0-100> | " +
                                    "sound <0-100> | mute | unmute | resume | leave | enter <cave>";

        /// <summary>
        /// A fresh world, then the first scene (the start) and its first two seconds.
        /// </summary>
        public static bool Start(TextWriter output)
        {
            UnityEngine.Player.Reset();
            // Clears Lang's private static _t through reflection, so a new session does not reuse
            // what an earlier one left there.
            typeof(Lang).GetField("_t", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            while (LeanTouch.Fingers.Count > 0) LeanTouch.SimulateUp();
            PlayGamesPlatform.Reset();
            Advertisement.Reset();
            // Hooked before the load below, so the Launcher scene is built too; every later load,
            // caves included, goes through the same handler.
            SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
            return Try(output, () =>
            {
                SceneManager.LoadSceneAsync("Scenes/Launcher");
                UnityEngine.Player.Run(2f);
            });
        }

        /// <summary>
        /// Plays each input line until the input ends; false if a command failed.
        /// </summary>
        public static bool Play(TextReader input, TextWriter output)
        {
            var ok = true;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Blank lines and lines starting with # are skipped without echo, which also keeps
                // words[0] in Execute from failing on an empty split.
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                output.WriteLine("> " + line.Trim());
                // &= keeps a failure false for the rest of the input, while the following lines
                // still run.
                ok &= Try(output, () =>
                {
                    try
                    {
                        Execute(line, output);
                    }
                    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                    {
                        // A malformed argument list, such as "drag 1 2" (the third number is out
                        // of range) or "drag a b c d", prints the usage and does not count as a
                        // failure; other exceptions reach Try and do.
                        output.WriteLine(Usage);
                    }
                });
            }

            return ok;
        }

        private static bool Try(TextWriter output, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e);
                return false;
            }
        }

        public static void Execute(string line, TextWriter output)
        {
            // Runs of spaces count as one, and arg is the rest rejoined with single spaces, so
            // "tap  Store" and "tap Store" name the same button.
            var words = line.Trim().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            var arg = string.Join(" ", words.Skip(1));
            float number;
            // A parse failure is ignored and leaves number at 0, so "wait soon" runs no time and
            // "music loud" sets volume 0.
            float.TryParse(words.Length > 1 ? words[1] : "", System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
            switch (words[0])
            {
                case "show":
                    Show(output);
                    return;
                case "tap":
                    Tap(arg);
                    break;
                case "drag":
                    var p = words.Skip(1).Select(w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    Drag(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]));
                    break;
                case "wait":
                    UnityEngine.Player.Run(number);
                    return;
                case "hit":
                    FlyingBone().SendMessage("OnTriggerEnter2D", Find<Collider2D>(arg));
                    break;
                case "collide":
                    FlyingBone().SendMessage("OnCollisionEnter2D", new Collision2D(Find<Collider2D>(arg)));
                    break;
                case "rest":
                    // Zeroes every rigidbody under the bone's Master, stopping the whole figure,
                    // not only that limb.
                    foreach (var body in FlyingBone().GetComponent<SinnerBone>().Master.GetComponentsInChildren<Rigidbody2D>()) body.velocity = Vector2.zero;
                    break;
                case "focus":
                    UnityEngine.Player.Focus(true);
                    break;
                case "language":
                    // First throws when no language has that SysName; that is not a format error,
                    // so the line counts as failed.
                    GameManager.Instance.Storage.LangIndex = GameDatabase.GetLanguages().First(l => l.Value.SysName == arg).Key;
                    Lang.LoadLang();
                    foreach (var text in UnityEngine.Object.FindObjectsOfType<TranslateText>()) text.Fill();
                    break;
                case "music":
                    // The stored volume is truncated to an int while the sound manager gets the
                    // float: 55.7 stores 55 and plays at 55.7.
                    GameManager.Instance.Storage.MusicVolume = (int) number;
                    SoundManager.Instance.SetMusicVolume(number);
                    break;
                case "sound":
                    GameManager.Instance.Storage.AudioVolume = (int) number;
                    SoundManager.Instance.SetSoundsVolume(number);
                    break;
                case "mute":
                    SoundManager.Instance.Mute();
                    break;
                case "unmute":
                    SoundManager.Instance.Unmute();
                    break;
                case "resume":
                    // ResumeButton lives in the pause panel, which is inactive until pausing, so
                    // otherwise this throws the no-button error.
                    Tap("ResumeButton");
                    break;
                case "leave":
                    SceneLoader.Instance.Load("Limb");
                    UnityEngine.Player.Run(1.5f);
                    return;
                case "enter":
                    // arg must be an ECaves member name: "enter STEPPE" loads "Cave-STEPPE", which
                    // Scenes.Build parses back to cave 2.
                    SceneLoader.Instance.Load("Cave-" + arg);
                    UnityEngine.Player.Run(1.5f);
                    return;
                default:
                    output.WriteLine(Usage);
                    return;
            }

            // Commands that break out of the switch end with one frame, so their effects, such as
            // a drag's lift, are processed before the next line.
            UnityEngine.Player.Frame();
        }

        /// <summary>
        /// The buttons a finger can reach: active, and not under an active overlay.
        /// </summary>
        public static Button[] Buttons()
        {
            // Order follows FindObjectsOfType; Show and Tap both call this, so "tap 3" means the
            // third button Show listed as long as nothing changed in between.
            return UnityEngine.Object.FindObjectsOfType<Button>()
                .Where(Scenes.Visible)
                .Where(b => !Scenes.Covers.Any(c => c.Value == b && c.Key != null && c.Key.activeInHierarchy))
                .ToArray();
        }

        public static void Tap(string nameOrNumber)
        {
            var buttons = Buttons();
            int index;
            // A number from 1 to the button count picks by position; anything else, including 0 or
            // a number too large, is looked up as a name, and no match throws.
            var button = int.TryParse(nameOrNumber, out index) && index >= 1 && index <= buttons.Length
                ? buttons[index - 1]
                : buttons.FirstOrDefault(b => b.name == nameOrNumber);
            if (button == null) throw new ArgumentException("no button to tap: " + nameOrNumber);
            button.onClick.Invoke();
        }

        /// <summary>
        /// A finger put down at one screen point, moved to the other over ten frames, and lifted.
        /// </summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            LeanTouch.SimulateDown(from);
            UnityEngine.Player.Frame();
            for (var step = 1; step <= 10; step++)
            {
                // step / 10 walks the line in equal parts: from (0, 0) to (100, 50), step 3 moves
                // to (30, 15); with the frame after the press, eleven frames pass before the
                // finger lifts.
                LeanTouch.SimulateMove(from + (to - from) * (step / 10f));
                UnityEngine.Player.Frame();
            }

            LeanTouch.SimulateUp();
        }

        /// <summary>
        /// A limb of the sinner thrown last (the newest figure whose bones are active).
        /// </summary>
        public static GameObject FlyingBone()
        {
            // Takes the last SinnerBone the search returns; with none, the
            // InvalidOperationException makes the line count as failed.
            var bone = UnityEngine.Object.FindObjectsOfType<SinnerBone>().LastOrDefault();
            if (bone == null) throw new InvalidOperationException("no sinner is flying");
            return bone.gameObject;
        }

        private static T Find<T>(string name) where T : Component
        {
            var found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
            if (found == null) throw new ArgumentException("no " + typeof(T).Name + " named " + name);
            return found;
        }

        public static void Show(TextWriter output)
        {
            var storage = GameManager.Instance.Storage;
            output.WriteLine("scene {0}: coins {1}, scores {2}, level {3}, jail {4}/{5}, temptation {6}, quest {7}",
                SceneManager.GetActiveScene().name, storage.Coins, storage.Scores, storage.Level,
                storage.JailSinners.Count, storage.JailSeats, storage.CurrentTempationId, storage.CurrentQwestId);
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => Scenes.Visible(t) && !string.IsNullOrEmpty(t.text)))
            {
                // Newlines become " | " so each text stays on one output line.
                output.WriteLine("  {0}: {1}", text.name, text.text.Replace("\n", " | "));
            }

            var buttons = Buttons();
            for (var i = 0; i < buttons.Length; i++) output.WriteLine("  [{0}] {1}", i + 1, buttons[i].name);
        }
    }
}
