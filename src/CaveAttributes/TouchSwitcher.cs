/*
 * Holds the current input mode and turns the camera and aiming controllers on and off to match it.
 * Move mode enables only RigidCamera, and targeting mode enables only AimingController. Freeze
 * mode disables both and is set from Awake. Each setter raises OnModeChanged with the new mode.
 * TrySetTargetingMode first moves the camera to the target line, then falls back to freeze when
 * the Devil has no Sinner.
 */
using DG.Tweening;
using Other;
using UnityEngine;

namespace CaveAttributes
{
    public class TouchSwitcher : MonoBehaviour
    {
        public const int MoveMode = 1;
        public const int TargetingMode = 2;
        public const int FreezeMode = 3;

        /// <summary>
        /// Holds one of the three constants above; writing the field directly skips the controller
        /// toggles and the event.
        /// </summary>
        public int Mode;

        private RigidCamera _rigidCamera;
        private Controllers.AimingController _aimingController;
        private Characters.Devil _devil;
        
        public delegate void OnModeChangedEvent(int mode);
        public event OnModeChangedEvent OnModeChanged;

        /// <summary>
        /// RigidCamera, AimingController and Devil must exist in the scene, since every setter uses
        /// them.
        /// </summary>
        private void Awake()
        {
            _rigidCamera = FindObjectOfType<RigidCamera>();
            _aimingController = FindObjectOfType<Controllers.AimingController>();
            _devil = FindObjectOfType<Characters.Devil>();

            SetFreezeMode();
        }

        public void SetFreezeMode()
        {
            Mode = FreezeMode;
            _rigidCamera.Enabled = false;
            _aimingController.Enabled = false;

            // The null check keeps the call from throwing when nothing has subscribed.
            if (OnModeChanged != null) OnModeChanged(Mode);
        }

        public void SetMoveMode()
        {
            Mode = MoveMode;
            _rigidCamera.Enabled = true;
            _aimingController.Enabled = false;
            
            // Tweens the zoom to 8 over half of RigidCamera.ToTargetingTime.
            Camera.main.DOOrthoSize(8f, RigidCamera.ToTargetingTime/2);
            
            if (OnModeChanged != null) OnModeChanged(Mode);
        }

        public void SetTargetingMode()
        {
            Mode = TargetingMode;
            _rigidCamera.Enabled = false;
            _aimingController.Enabled = true;

            if (OnModeChanged != null) OnModeChanged(Mode);
        }

        public void TrySetTargetingMode()
        {
            // The camera moves before the Sinner check, so it happens even when freeze mode
            // follows.
            _rigidCamera.SetToTargetLine();

            if (_devil.Sinner == null)
            {
                SetFreezeMode();
                return;
            }

            SetTargetingMode();
        }
    }
}
