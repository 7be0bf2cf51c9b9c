/*
 * Waits one second after the object starts, plays the Spine "on" animation once, then destroys the
 * whole game object when that animation completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace CaveAttributes
{
    public class QwestCompleteInfromer : MonoBehaviour
    {
        private SkeletonGraphic _skeletonGraphic;
        private void Awake()
        {
            _skeletonGraphic = gameObject.GetComponent<SkeletonGraphic>();
        }

        void Start()
        {
            StartCoroutine(Show());
        }

        IEnumerator Show()
        {
            yield return new WaitForSeconds(1);
            // Looping is off, so Complete fires once, and only for this track entry.
            _skeletonGraphic.AnimationState.SetAnimation(0, "on", false).Complete += delegate (TrackEntry te)
            {
                Destroy(this.gameObject);
            };
        }
    }
}
