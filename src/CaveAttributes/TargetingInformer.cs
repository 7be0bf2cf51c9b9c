/*
 * While the AimingController reports aiming, fades this panel in and shows power and angle.
 * Otherwise it fades the panel out over 0.3 seconds.
 */
using Controllers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CaveAttributes
{
    public class TargetingInformer : MonoBehaviour
    {
        public Text PowerText;
        public Text AngleText;

        private AimingController _aimingController;
        private CanvasGroup _canvasGroup;

        private void Awake()
        {
            _aimingController = FindObjectOfType<AimingController>();
            _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        }

        private void LateUpdate()
        {
            if (!_aimingController.Aiming)
            {
                // A new fade tween starts every frame, in either state.
                _canvasGroup.DOFade(0, .3f);
                return;
            }

            _canvasGroup.DOFade(1, .3f);
            
            // Power is truncated, so 57.9 shows as "57%"; the angle is shown unrounded.
            PowerText.text = (int)_aimingController.Power + "%";

            AngleText.text = _aimingController.Angle + "°";

        }
    }
}
