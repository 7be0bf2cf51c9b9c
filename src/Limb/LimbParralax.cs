/*
 * Moves this object up as Target drops below a threshold set ActiveDistance above the object's
 * start height, and snaps it back when Target is above.
 */
using UnityEngine;

namespace Limb
{
    public class LimbParralax : MonoBehaviour
    {
        public Transform Target;
        public float ActiveDistance;

        private Vector3 _startPosition;
        private float _pointY;

        private void Start()
        {
            _startPosition = transform.position;
            // Example: start y 0 and ActiveDistance 5 give a threshold of 5.
            _pointY = _startPosition.y + ActiveDistance;
        }

        private void Update()
        {
            if (Target.position.y < _pointY)
            {
                // With that threshold and a target at y 2, the offset is 3, so the object sits at
                // y 3; its x is kept and z stays at the start value.
                float offsetDistance = _pointY - Target.position.y;

                transform.position = new Vector3(transform.position.x, _startPosition.y + offsetDistance, _startPosition.z);
            }
            else
            {
                transform.position = _startPosition;
            }
        }
    }

}
