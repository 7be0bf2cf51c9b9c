// Stand-in for Spine's Unity runtime (Spine.Unity.Modules): SkeletonRagdoll2D keeps its settings;
// Apply() puts the figure's bone objects (the descendants with a Rigidbody2D) on colliderLayer.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        public float rotationLimit;
        public float rootMass;
        public float thickness;
        public string startingBoneName;
        public int colliderLayer;

        public void Apply()
        {
            foreach (var body in GetComponentsInChildren<Rigidbody2D>())
            {
                if (body.gameObject != gameObject)
                {
                    body.gameObject.layer = colliderLayer;
                }
            }
        }
    }
}
