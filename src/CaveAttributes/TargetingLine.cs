/*
 * Draws the aiming line as a particle system scaled by aim power and turned toward the aim angle.
 * While aiming, it also zooms the main camera out as power rises.
 */
using Controllers;
using UnityEngine;

namespace CaveAttributes
{
    public class TargetingLine : MonoBehaviour
    {
        private AimingController _aimingController;
        private ParticleSystem _particleSystem;
        private float _ortoDelta;

        private void Awake()
        {
            _aimingController = FindObjectOfType<AimingController>();
            _particleSystem = gameObject.GetComponent<ParticleSystem>();
            
            _ortoDelta = 2f;
        }

        private void LateUpdate()
        {
            // Only the renderer is toggled, so scale and rotation keep updating while hidden.
            _particleSystem.GetComponent<Renderer>().enabled = _aimingController.Aiming;   
            
            // Maps power 0..100 to scale 0.2..1.0; for example, 50 gives 0.2 + 0.4 = 0.6.
            var velPercent = 0.2f + 0.8f*_aimingController.Power / 100f;
            transform.localScale = Vector3.one * velPercent;

            if (_aimingController.Aiming)
            {
                // Target size runs from 6 to 8 (6 + 2 × power/100), approached by 40% of the gap
                // each frame.
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,
                    6 + _ortoDelta * _aimingController.Power / 100f, 0.4f);
            }
            
            // LerpAngle goes the short way around the 360° wrap.
            var angle = new Vector3(0, 0, Mathf.LerpAngle(transform.rotation.eulerAngles.z, _aimingController.Angle, 0.4f));

            transform.rotation = Quaternion.Euler(angle);
        }
    }
}
