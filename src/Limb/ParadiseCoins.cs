/*
 * Plays a one-shot coin Spine effect with the "to-hell" sound, showing the mesh only while the
 * clip runs; LimbScript launches it when a sinner is jailed.
 */
using Spine.Unity;
using UnityEngine;

namespace Limb
{
    public class ParadiseCoins : MonoBehaviour
    {
        private SkeletonAnimation _skeletonAnimation;
        private MeshRenderer _meshRenderer;

        private void Awake()
        {
            _skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
            _meshRenderer = gameObject.GetComponent<MeshRenderer>();
            
            // Hidden until Launch so the idle first frame is never drawn.
            _meshRenderer.enabled = false;
        }

        public void Launch()
        {
            SoundManager.Instance.PlaySinnerSound("to-hell");
            _meshRenderer.enabled = true;
            // The handler belongs to this call's track entry, so each launch hides the mesh at its
            // own end.
            _skeletonAnimation.state.SetAnimation(0, "animation", false).Complete += entry =>
            {
                _meshRenderer.enabled = false;
            };
        }
    }
}
