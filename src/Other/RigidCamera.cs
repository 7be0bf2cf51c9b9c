using CaveAttributes;
using DG.Tweening;
using Lean.Touch;
using UnityEngine;

namespace Other
{
    /// <summary>
    /// Moves the main camera: eases towards Target when one is set, otherwise follows a finger
    /// drag while Enabled. z is never changed.
    /// </summary>
    public class RigidCamera : MonoBehaviour
    {
        /// <summary>
        /// Seconds SetToTargetLine takes to bring the camera back over the targeting line.
        /// </summary>
        public static float ToTargetingTime = 1f;

        /// <summary>
        /// The target counts as reached within this many units.
        /// </summary>
        private const float CompleteDistance = 0.1f;

        public Transform Target;
        public float LerpFactor = 0.1f;
        public bool Enabled = true;

        private Camera _camera;
        private LeanFinger _dragFinger;
        private Vector2 _prevScreenPosition;

        private void Awake()
        {
            _camera = GetComponent<Camera>();
        }

        private void Update()
        {
            if (Target != null)
            {
                FollowTarget();
                return;
            }

            if (Enabled)
            {
                Drag();
            }
            else
            {
                _dragFinger = null;
            }
        }

        private void FollowTarget()
        {
            var position = transform.position;
            var target = Target.position;

            transform.position = new Vector3(
                Mathf.Lerp(position.x, target.x, LerpFactor),
                Mathf.Lerp(position.y, target.y, LerpFactor),
                position.z);
        }

        /// <summary>
        /// The camera moves against the finger, so the scene stays under it. A screen pixel is
        /// 2 * orthographicSize / pixelHeight world units.
        /// </summary>
        private void Drag()
        {
            if (LeanTouch.Fingers.Count == 0)
            {
                _dragFinger = null;
                return;
            }

            var finger = LeanTouch.Fingers[0];
            if (finger != _dragFinger)
            {
                // A new finger is followed from where it went down.
                _dragFinger = finger;
                _prevScreenPosition = finger.StartScreenPosition;
            }

            var screenDelta = finger.LastScreenPosition - _prevScreenPosition;
            _prevScreenPosition = finger.LastScreenPosition;

            var unitsPerPixel = 2f * _camera.orthographicSize / _camera.pixelHeight;
            var position = transform.position;

            transform.position = new Vector3(
                position.x - screenDelta.x * unitsPerPixel,
                position.y - screenDelta.y * unitsPerPixel,
                position.z);
        }

        /// <summary>
        /// Moves the camera over the cave's targeting line in ToTargetingTime seconds.
        /// </summary>
        public void SetToTargetLine()
        {
            var linePosition = FindObjectOfType<TargetingLine>().transform.position;

            transform.DOMove(new Vector3(linePosition.x, linePosition.y, transform.position.z), ToTargetingTime);
        }

        public bool WasTargetCompleted()
        {
            if (Target == null)
            {
                return false;
            }

            Vector2 position = transform.position;
            Vector2 target = Target.position;

            return Vector2.Distance(position, target) < CompleteDistance;
        }
    }
}
