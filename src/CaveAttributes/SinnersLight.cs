/*
 * Keeps a Spine effect hidden until Launch, which plays a sound, shows the mesh and plays
 * "animation" once.
 */
using Inherits;
using Spine.Unity;
using UnityEngine;

namespace CaveAttributes
{
    public class SinnersLight : MonoBehaviour
    {
        private SkeletonAnimation _skeletonAnimation;
        private MeshRenderer _meshRenderer;

        private void Awake()
        {
            _skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
            _meshRenderer = gameObject.GetComponent<MeshRenderer>();
            // Hidden from Awake so nothing shows before Launch.
            _meshRenderer.enabled = false;
        }

        public void Launch()
        {
            SoundManager.Instance.PlaySinnerSound("ligth-sinner");
            _meshRenderer.enabled = true;
            // Track 0 without looping, so each call restarts the animation.
            _skeletonAnimation.state.SetAnimation(0, "animation", false);
        }
    }
}
