/*
 * Turns a LeanTouch drag into an aim. FingerDown stores the finger when Enabled and no GUI is in
 * use. Each Update then derives the drag vector, Power as a percentage, and a clamped Angle.
 * FingerUp sends the last Angle, Power and normalized vector to OnFingerUp subscribers. Power and
 * Angle are reset to zero in every frame with no finger.
 */
using UnityEngine;
using UnityEngine.Events;
using Lean.Touch;

namespace Controllers
{
    public class AimingController : MonoBehaviour
    {
        [System.Serializable]
        public class LeanFingerEvent : UnityEvent<LeanFinger> { }

        /// <summary>
        /// A drag of 5.5 world units gives 50 percent; any drag of 11 or more gives 100.
        /// </summary>
        private const float MaxMagnitude = 11; //when power%=100

        public bool Aiming;
        public float Power;
        public float Angle;
        public bool Enabled;
        public float Magnitude;
        public delegate void OnFingerUpEvent(float angle, float power, Vector2 direction);
        public event OnFingerUpEvent OnFingerUp;
        public delegate void OnFingerDownEvent();
        public event OnFingerDownEvent OnFingerDown;
        private LeanFinger _finger;

        private Vector2 _delta;

        private bool _playAimSound = true;

        private void Update()
        {
            Power = 0;
            Angle = 0;

            if (_finger == null)
            {
                return;
            }

            // Start minus current position, so dragging left aims right, like pulling back a
            // sling.
            _delta = _finger.GetStartWorldPosition(0) - _finger.GetLastWorldPosition(0);

            Power = SetPower();
            Angle = SetAngle();
        }

        private float SetPower()
        {
            Magnitude = _delta.magnitude;

            if (Magnitude > MaxMagnitude)
            {
                Magnitude = MaxMagnitude;
            }

            var p = Magnitude / MaxMagnitude * 100;

            if (p > 17f && _playAimSound)
            {
                _playAimSound = false;
            }

            return p;
        }
        private float SetAngle()
        {
            // Signed angle from +x, clamped to ±90 and rounded; a vector (-1, 1) gives 135, which
            // becomes 90.
            var angle = Vector2.SignedAngle(Vector2.right, _delta);

            if (Mathf.Abs(angle) > 90f)
            {
                angle = Mathf.Sign(angle) * 90f;
            }
            return Mathf.Round(angle);
        }
        /// <summary>
        /// The handlers are attached only while this component is enabled.
        /// </summary>
        protected void OnEnable()
        {
            LeanTouch.OnFingerUp += FingerUp;
            LeanTouch.OnFingerDown += FingerDown;
        }
        protected void OnDisable()
        {
            LeanTouch.OnFingerUp -= FingerUp;
            LeanTouch.OnFingerDown -= FingerDown;
        }
        private void FingerUp(LeanFinger finger)
        {

            // While Enabled is false, a lift is ignored and _finger stays as it was.
            if (Enabled == false)
            {
                return;
            }
            _playAimSound = true;
            _finger = null;
            Aiming = false;
            if (OnFingerUp != null)
            {
                // Sends the Power and Angle computed in the last Update, not values recomputed at
                // the moment of lift.
                OnFingerUp(Angle, Power, _delta.normalized);
            }

        }
        private void FingerDown(LeanFinger finger)
        {
            // A touch that starts over the GUI does not begin aiming.
            if (Enabled == false || LeanTouch.GuiInUse == true)
            {
                return;
            }
            _finger = finger;
            Aiming = true;

            if (OnFingerDown != null)
            {
                OnFingerDown();
            }
        }
    }

}
