// Stand-in for Lean Touch (Lean.Touch): LeanFinger, a finger of the simulated device. Here
// LastScreenPosition is the finger's latest screen position.
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public bool StartedOverGui;
        public Vector2 StartScreenPosition;
        public Vector2 LastScreenPosition;

        public Vector3 GetStartWorldPosition(float distance, Camera camera = null)
        {
            return ToWorld(StartScreenPosition, distance, camera);
        }

        public Vector3 GetLastWorldPosition(float distance, Camera camera = null)
        {
            return ToWorld(LastScreenPosition, distance, camera);
        }

        // Through the given camera, else Camera.main; with neither, Lean logs and gives zero.
        private static Vector3 ToWorld(Vector2 screenPosition, float distance, Camera camera)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            if (camera == null)
            {
                Debug.LogError("Failed to find camera. Either tag your cameras MainCamera, or set one in this component.");
                return default(Vector3);
            }
            return camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, distance));
        }
    }
}
