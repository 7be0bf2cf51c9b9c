/*
 * Toggles the scene's TouchSwitcher between moving and targeting on each button click. It also
 * plays a matching Spine intro animation on the button, followed by a looping one.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace CaveAttributes
{
    public class SwitcherButton : MonoBehaviour
    {
        private SkeletonGraphic _skeleton;
        private Button _button;

        private TouchSwitcher _touchSwitcher;


        private void Awake()
        {
            _touchSwitcher = FindObjectOfType<TouchSwitcher>();
            _button = gameObject.GetComponent<Button>();
            _skeleton = gameObject.GetComponent<SkeletonGraphic>();
                
            
            _button.onClick.AddListener(Switch);
        }

        private void Switch()
        {
            // Only move mode leads to targeting; targeting or freeze mode leads back to move mode.
            if (_touchSwitcher.Mode == TouchSwitcher.MoveMode)
            {
                SetTargeting();
            }
            else
            {
                SetMoving();
            }
        }

        private void SetMoving()
        {
            _touchSwitcher.SetMoveMode();
            
            _skeleton.AnimationState.SetAnimation(0, "aim-on", false);
            // AddAnimation queues the looping state on track 0 to start once the one-shot intro
            // ends.
            _skeleton.AnimationState.AddAnimation(0, "aim", true, 0);
            
        }

        private void SetTargeting()
        {
            // The eye animations play whichever mode this call ends in, targeting or freeze.
            _touchSwitcher.TrySetTargetingMode();
               
            _skeleton.AnimationState.SetAnimation(0, "eye-on", false);
            _skeleton.AnimationState.AddAnimation(0, "eye", true, 0);
        }
    }
}
