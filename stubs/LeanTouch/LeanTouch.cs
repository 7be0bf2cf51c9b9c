// Stand-in for Lean Touch (Lean.Touch): LeanTouch's finger events, Fingers and GuiInUse, fed by a
// simulated device with one finger that the host drives.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public static class LeanTouch
    {
        // The fingers currently down.
        public static List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event System.Action<LeanFinger> OnFingerDown;
        public static event System.Action<LeanFinger> OnFingerUp;

        // True while a finger that went down over the GUI is held.
        public static bool GuiInUse
        {
            get { return Fingers.Exists(f => f.StartedOverGui); }
        }

        // The device, for the host: not part of Lean Touch's API. Puts the finger down (lifting
        // one already down first); overGui says it went down on the GUI.
        public static void SimulateDown(Vector2 screenPosition, bool overGui = false)
        {
            if (Fingers.Count > 0)
            {
                SimulateUp();
            }
            var finger = new LeanFinger
            {
                StartedOverGui = overGui,
                StartScreenPosition = screenPosition,
                LastScreenPosition = screenPosition,
            };
            Fingers.Add(finger);
            if (OnFingerDown != null)
            {
                OnFingerDown(finger);
            }
        }

        // The device, for the host: not part of Lean Touch's API. Moves the finger that is down.
        public static void SimulateMove(Vector2 screenPosition)
        {
            foreach (var finger in Fingers)
            {
                finger.LastScreenPosition = screenPosition;
            }
        }

        // The device, for the host: not part of Lean Touch's API. Lifts the finger that is down.
        public static void SimulateUp()
        {
            if (Fingers.Count == 0)
            {
                return;
            }
            var finger = Fingers[0];
            if (OnFingerUp != null)
            {
                OnFingerUp(finger);
            }
            Fingers.Remove(finger);
        }
    }
}
