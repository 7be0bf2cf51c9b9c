/*
 * Moves this object sideways against the RigidCamera's horizontal motion each frame, scaled by
 * Speed, for a parallax effect.
 */
using Inherits;
using UnityEngine;

namespace CaveAttributes
{
    public class ParallaxLine : MonoBehaviour
    {
        [SerializeField] public float Speed = 0.5f;

        private Transform _target;
        private float _prevX;

        private void Awake()
        {
            _target = FindObjectOfType<Other.RigidCamera>().transform;
            _prevX = _target.position.x;
        }

        private void Update()
        {
            // The offset is the camera's movement since last frame, reversed and scaled: a camera
            // move of +2 with Speed 0.5 moves this object by -1.
            float a = (_prevX - _target.position.x) * Speed;

            transform.position = new Vector3(transform.position.x + a, transform.position.y, 0);
            _prevX = _target.position.x;
        }
    }
}
