// Stand-in for Spine's Unity runtime (Spine.Unity): SkeletonGraphic, the UI skeleton, a
// MonoBehaviour here that keeps an AnimationState and advances it in its Update by scaled time.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        // Made with the component (not in Awake): a clone keeps its own fresh state.
        private readonly Spine.AnimationState _state = new Spine.AnimationState();

        public Spine.AnimationState AnimationState
        {
            get { return _state; }
        }

        private void Update()
        {
            _state.Update(Time.deltaTime);
        }
    }
}
