/*
 * Plays the castle's Spine animation for the highest entry in OpenedTempations, using the id as
 * the animation name. When the UpdateCastle flag is set, it first shows the previous id, then pans
 * the camera to the castle. Next it plays the "-activ" animation for the new id, then opens the
 * TempationInformation element two seconds later. The flag is cleared right away, so the sequence
 * runs once per update.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using DoozyUI;
using Other;
using Spine.Unity;
using UnityEngine;

namespace Limb
{
    public class CastleManager : MonoBehaviour
    {
        public UIElement TempationInformation;
        
        private SkeletonAnimation _skeleton;
        
        private int _lastId;

        private void Awake()
        {
            _skeleton = gameObject.GetComponent<SkeletonAnimation>();
            // Last() throws on an empty sequence, so at least one tempation must be opened.
            _lastId = GameManager.Instance.Storage.OpenedTempations.Last();
        }

        private void Start()
        {
            _skeleton.state.SetAnimation(0, _lastId + "", true);

            if (GameManager.Instance.Storage.UpdateCastle)
            {
                CastleWasUpdated();
            }
        }

        private void CastleWasUpdated()
        {
            // Example: with _lastId 3 this shows "3"'s predecessor "2", then "3-activ", then loops
            // "3".
            _skeleton.state.SetAnimation(0, (_lastId - 1) + "", true);

            var camera = FindObjectOfType<RigidCamera>();

            camera.transform.DOMoveY(transform.position.y, 1.5f).onComplete += () =>
            {
                _skeleton.state.SetAnimation(0, _lastId + "-activ", false).Complete += entry =>
                {
                    StartCoroutine(ShowNewTempation());
                };
                // Queued with delay 0 so the looping idle starts as soon as the activation clip
                // ends.
                _skeleton.state.AddAnimation(0, _lastId + "", true, 0);
            };

            // Cleared before the tween finishes, so the sequence is not replayed if the scene
            // reloads mid-animation.
            GameManager.Instance.Storage.UpdateCastle = false;
        }

        private IEnumerator ShowNewTempation()
        {
            yield return new WaitForSeconds(2);
            TempationInformation.Show(true);
        }
    }
}
