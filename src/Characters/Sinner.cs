/*
 * A thrown ragdoll sinner. Throw configures and applies SkeletonRagdoll2D, gives the body the
 * aimed velocity, points the camera at it and starts AfterThrow. It then adds a SinnerBone to each
 * hinge-jointed bone so contacts report back here. AfterThrow waits until horizontal motion
 * settles, a fixed delay, and any HoldCameraOnHim hold. It then returns the camera to the
 * targeting line and asks Devil for the next sinner. A flag gates the floor sound so it does not
 * fire right after the throw.
 */
using UnityEngine;
using Other;
using Inherits;
using System.Collections;
using Spine.Unity;
using Spine.Unity.Modules;

namespace Characters
{
    public class Sinner : MonoBehaviour
    {
        /// <summary>
        /// Set by Devil from the database; SinnerBone multiplies it by a tool's DamageCoefficent to
        /// get the score.
        /// </summary>
        public int ScoresCost;
        public int CoinsCost;
        /// <summary>
        /// SinnerBone scores only while this is false and sets it before scoring, so a sinner
        /// scores at most once. AfterThrow also sets it once the body has stopped.
        /// </summary>
        public bool WasColliding;
        public bool HasHat;
        /// <summary>
        /// While true, AfterThrow keeps the camera on this sinner and delays the next spawn.
        /// </summary>
        public bool HoldCameraOnHim;
        public string Id;
        public static float TimeAfterThrow = 2.5f;
        /// <summary>
        /// Shared by every bone through Master, so blood spawns at most this many times per sinner.
        /// </summary>
        public int MaxSpawnedBlood = 3;

        /// <summary>
        /// Multiplies the aim power; power 50 becomes a body speed of 60 along the direction.
        /// </summary>
        private static float _throwPower = 1.2f;

        public bool MayPlayFloorSound;

        private void ActivateBones()
        {
            // Runs after ragdoll.Apply in Throw so the joints the ragdoll creates are found.
            var bones = gameObject.transform.GetComponentsInChildren<HingeJoint2D>();

            foreach (var bone in bones)
            {
                bone.gameObject.AddComponent<SinnerBone>();
                bone.gameObject.GetComponent<SinnerBone>().Master = this;
                bone.gameObject.GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Interpolate;
            }

            transform.Find("body").GetComponent<Rigidbody2D>().interpolation = RigidbodyInterpolation2D.Interpolate;

            // The hat's joint is removed and it is pushed by a random 10–70 force on each axis, so
            // it flies off.
            if (HasHat)
            {
                var hat = gameObject.transform.Find("hat");
                if (hat != null)
                {
                    Destroy(hat.gameObject.GetComponent<HingeJoint2D>());
                    hat.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(10f, 70f), Random.Range(10f, 70f)));
                }
            }
        }
        public void Throw(float angle, float power, Vector2 direction)
        {
            MayPlayFloorSound = false;
            // Floor hits in the first 0.3 s after the throw make no sound.
            Invoke("CanPlayFloorSound", 0.3f);
            PlayThrowSound();
            var ragdoll = gameObject.GetComponent<SkeletonRagdoll2D>();
            ragdoll.rotationLimit = 35f;
            ragdoll.rootMass = 40f;
            ragdoll.thickness = 0.225f;
            ragdoll.startingBoneName = "body";
            ragdoll.colliderLayer = 10;
            ragdoll.Apply();

            // Clearing the animation name stops the skeleton animation, so the ragdoll physics
            // drives the pose.
            gameObject.GetComponent<SkeletonAnimation>().AnimationName = null;
            var body = transform.Find("body");

            power *= _throwPower;
            body.GetComponent<Rigidbody2D>().velocity = direction * power;
            FindObjectOfType<RigidCamera>().Target = body;
            StartCoroutine(AfterThrow(body.GetComponent<Rigidbody2D>()));

            ActivateBones();
        }
        private IEnumerator AfterThrow(Rigidbody2D rootRb)
        {
            // Polls every 0.2 s until horizontal speed is at most 0.1.
            while (Mathf.Abs(rootRb.velocity.x) > 0.1f)
            {
                yield return new WaitForSeconds(0.2f);
            }
            WasColliding = true;
            yield return new WaitForSeconds(TimeAfterThrow);

            while (HoldCameraOnHim)
            {
                yield return null;
            }
            FindObjectOfType<RigidCamera>().Target = null;
            FindObjectOfType<RigidCamera>().SetToTargetLine();
            yield return new WaitForSeconds(RigidCamera.ToTargetingTime);

            // Spawns the next sinner before removing this ragdoll component.
            FindObjectOfType<Devil>().SpawnSinner();
            Destroy(gameObject.GetComponent<SkeletonRagdoll2D>());
        }
        public void PlayScreamSound()
        {
            SoundManager.Instance.PlaySinnerSound("maim");
        }
        public void PlayBurstSound()
        {
            SoundManager.Instance.PlaySinnerSound("burst");
        }
        public void PlayThrowSound()
        {
            SoundManager.Instance.PlaySinnerSound("shot");
        }
        public void CanPlayFloorSound() { MayPlayFloorSound = true; }
        public void PlayFloorSound()
        {
            // Plays at most once for each CanPlayFloorSound call.
            if (MayPlayFloorSound == false) { return; }
            MayPlayFloorSound = false;
            SoundManager.Instance.PlayMeatSound("floo");
        }
    }
}
