/*
 * Plays a one-shot light-ray Spine effect with the "to-paradise" sound, keeping the mesh hidden
 * except while the clip plays.
 */
using Spine.Unity;
using UnityEngine;

namespace Limb
{
    public class GodRay : MonoBehaviour
    {
        private SkeletonAnimation _skeletonAnimation;
        private MeshRenderer _meshRenderer;

        private void Awake()
        {
            _skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
            _meshRenderer = gameObject.GetComponent<MeshRenderer>();
            // Hidden from the start so the effect's first frame never shows before Launch.
            _meshRenderer.enabled = false;
        }

        public void Launch()
        {
            SoundManager.Instance.PlaySinnerSound("to-paradise");
            _meshRenderer.enabled = true;
            // Each call adds a Complete handler to the fresh track entry, which hides the mesh
            // when that clip ends.
            _skeletonAnimation.state.SetAnimation(0, "animation", false).Complete += entry =>
            {
                _meshRenderer.enabled = false;
            };
        }
    }
}
