/*
 * Polls the free jail seats every half second and switches the tower's Spine animation between an
 * "activ" loop and a "stay" loop. Each switch first plays the "on" clip once, and _prevAnimation
 * keeps an unchanged state from restarting its clips on every poll.
 */
using Spine.Unity;
using UnityEngine;

namespace Limb
{
    public class TowerManager : MonoBehaviour
    {
        private SkeletonAnimation _skeleton;

        /// <summary>
        /// Null until the first poll, so the first poll always plays an animation.
        /// </summary>
        private string _prevAnimation;

        private void Awake()
        {
            _skeleton = gameObject.GetComponent<SkeletonAnimation>();
        }

        private void Start()
        {
            // Calls UpdateTower by name, first at once and then every 0.5 s.
            InvokeRepeating("UpdateTower", 0f, 0.5f);
        }

        private void UpdateTower()
        {
            if (GameManager.Instance.GetFreeJailSeats() > 0)
            {
                AnimateActive();
            }
            else
            {
                AnimateStay();
            }
        }

        private void AnimateActive()
        {
            if (_prevAnimation == "activ") return;
            
            // The one-shot "on" clip plays first, then the looping state is queued with no delay.
            _skeleton.state.SetAnimation(0, "on", false);
            _skeleton.state.AddAnimation(0, "activ", true, 0);

            _prevAnimation = "activ";
        }

        private void AnimateStay()
        {
            if (_prevAnimation == "stay") return;
            
            _skeleton.state.SetAnimation(0, "on", false);
            _skeleton.state.AddAnimation(0, "stay", true, 0);
            
            _prevAnimation = "stay";
        }
    }
}
