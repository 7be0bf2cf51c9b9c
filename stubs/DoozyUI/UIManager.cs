// Stand-in for DoozyUI (namespace DoozyUI): UIManager.Soundy, the UI sound player. Nothing is
// heard: each played sound name is logged and recorded in PlayedSounds.
using System.Collections.Generic;
using UnityEngine;

namespace DoozyUI
{
    public static class UIManager
    {
        private static readonly Soundy _soundy = new Soundy();

        public static Soundy Soundy
        {
            get { return _soundy; }
        }
    }

    public class Soundy
    {
        public float masterVolume = 1f;

        // The sound names played so far, in order (for tests; not DoozyUI's API).
        public readonly List<string> PlayedSounds = new List<string>();

        public void PlaySound(string soundName)
        {
            PlayedSounds.Add(soundName);
            Debug.Log("Soundy: play " + soundName + " at volume " + masterVolume);
        }
    }
}
