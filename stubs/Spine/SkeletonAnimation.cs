// Stand-in for Spine's Unity runtime (Spine.Unity): SkeletonAnimation, a MonoBehaviour here that
// keeps an AnimationState and advances it in its Update by scaled time.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // Made with the component (not in Awake): a clone keeps its own fresh state.
        public Spine.AnimationState state = new Spine.AnimationState();
        public Skeleton skeleton = new Skeleton();
        public bool loop;

        // The current track 0 animation; setting one loops it on track 0, null or empty clears it.
        public string AnimationName
        {
            get
            {
                var entry = state.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    state.ClearTrack(0);
                }
                else
                {
                    state.SetAnimation(0, value, true);
                }
            }
        }

        private void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
