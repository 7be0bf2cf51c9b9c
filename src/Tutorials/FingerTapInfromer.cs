using Spine.Unity;
using UnityEngine;

namespace Tutorials
{
    /// <summary>
    /// Pointing finger of the tutorial: sits under Target at RectPosition, mirrored by the flips,
    /// and loops AnimationName ("tap", "target", "swipe" or "aim").
    /// </summary>
    public class FingerTapInfromer : MonoBehaviour
    {
        public Transform Target;
        public string AnimationName;
        public Vector2 RectPosition;
        public bool FlipX;
        public bool FlipY;

        /// <summary>
        /// TutorialManager sets the fields after Instantiate, so the icon is placed here.
        /// </summary>
        private void Start()
        {
            transform.SetParent(Target, false);
            GetComponent<RectTransform>().anchoredPosition = RectPosition;

            var scale = transform.localScale;
            if (FlipX)
            {
                scale.x = -scale.x;
            }

            if (FlipY)
            {
                scale.y = -scale.y;
            }

            transform.localScale = scale;

            GetComponent<SkeletonGraphic>().AnimationState.SetAnimation(0, AnimationName, true);
        }

        public void Close()
        {
            Destroy(gameObject);
        }
    }
}
