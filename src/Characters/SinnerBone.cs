/*
 * Sits on each ragdoll bone of a thrown Sinner and routes contacts, by the other object's tag, to
 * a per-tool handler. Each handler checks Master.WasColliding and sets it before scoring, so a
 * sinner scores once. The score, DamageCoefficent times ScoresCost, goes to GameManager and to a
 * floating ScoreInformer. Longer effects set HoldCameraOnHim so the sinner's AfterThrow coroutine
 * waits. Effects either free bones by destroying their HingeJoint2D and launching them, or destroy
 * the whole sinner.
 */
using UnityEngine;
using Inherits;
using System.Collections;
using DG.Tweening;
using Other;

namespace Characters
{
    public class SinnerBone : MonoBehaviour
    {
        public Sinner Master;

        /// <summary>
        /// The same tag can route differently here than on a collision: a ToolTrigger trigger runs
        /// WithToolTrigger, while a ToolTrigger collision runs WithNormalTool without sound.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.CompareTag("ToolTrigger"))
            {
                WithToolTrigger(other.GetComponent<Tool>());
            }
            else if (other.gameObject.CompareTag("MincerTool"))
            {
                WithMincerTool(other.GetComponent<Tool>());
            }
            else if (other.gameObject.CompareTag("RocketTool"))
            {
                StartCoroutine(WithRocketTool(other.GetComponent<Tool>()));
            }
            else if (other.gameObject.CompareTag("Tools"))
            {
                WithNormalTool(other.GetComponent<Tool>());
            }
            else if (other.gameObject.CompareTag("BlackHoleTool"))
            {
                WithBlackHoleTool(other.GetComponent<Tool>());
            }
        }
        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.CompareTag("Tools"))
            {
                WithNormalTool(other.gameObject.GetComponent<Tool>());
            }
            else if (other.gameObject.CompareTag("ToolTrigger"))
            {
                WithNormalTool(other.gameObject.GetComponent<Tool>(), true);
            }
            else if (other.gameObject.CompareTag("Floor") && gameObject.name != "hat")
            {
                Master.PlayFloorSound();
            }
        }
        private void WithNormalTool(Tool tool, bool noSound = false)
        {
            // Removing this bone's joint detaches the limb, and the random velocity sends it up
            // and to the right at 1–6 units per axis.
            Destroy(gameObject.GetComponent<HingeJoint2D>());
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(1f, 6f), Random.Range(1f, 6f));

            if (Master.WasColliding == false)
            {
                Master.WasColliding = true;
                Master.PlayScreamSound();
                if (noSound == false) { tool.PlayCollisionSound(); }
                // A tool coefficient of 3 and a ScoresCost of 10 add 30 points.
                GameManager.Instance.AddScores(tool.DamageCoefficent * Master.ScoresCost);
                SpawnScoreInformer(Master.ScoresCost, tool.DamageCoefficent);
            }

            // The counter lives on Master, so with the default of 3, only the first three
            // normal-tool hits across all bones spawn blood.
            if (Master.MaxSpawnedBlood > 0)
            {
                SpawnBlood();
                --Master.MaxSpawnedBlood;
            }
        }
        private void WithMincerTool(Tool tool)
        {
            if (Master.WasColliding == false)
            {
                Master.WasColliding = true;
                // The hold is released when the tool's "on" animation completes. That callback
                // calls ClearCameraAndSpawn, since the sinner is destroyed after 0.5 s and its
                // AfterThrow coroutine stops with it.
                Master.HoldCameraOnHim = true;
                Master.PlayScreamSound();
                tool.PlayCollisionSound();
                tool.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "on", false).Complete += delegate
                {
                    Master.HoldCameraOnHim = false;
                    FindObjectOfType<Devil>().ClearCameraAndSpawn(1f);
                };
                Destroy(Master.gameObject, 0.5f);
                GameManager.Instance.AddScores(tool.DamageCoefficent * Master.ScoresCost);
                SpawnScoreInformer(Master.ScoresCost, tool.DamageCoefficent);
            }
        }
        private void WithBlackHoleTool(Tool tool)
        {
            if (Master.WasColliding == false)
            {
                Master.WasColliding = true;
                Master.HoldCameraOnHim = true;
                tool.PlayOnSound();
                // The bone is pulled to the tool over 1 s. The explosion, blood and score happen
                // only when the move completes.
                gameObject.GetComponent<Rigidbody2D>().DOMove(tool.transform.position, 1f, false).OnComplete(() =>
                {
                    Master.PlayBurstSound();
                    ExplodeMaster();
                    SpawnBlood();
                    Master.HoldCameraOnHim = false;
                    SpawnScoreInformer(Master.ScoresCost, tool.DamageCoefficent);
                    GameManager.Instance.AddScores(tool.DamageCoefficent * Master.ScoresCost);
                });
            }
        }
        private IEnumerator WithRocketTool(Tool tool)
        {
            if (Master.WasColliding == false)
            {
                // The camera follows the tool unless the tool opts out.
                if (tool.DontFocusOnTool == false)
                {
                    FindObjectOfType<RigidCamera>().Target = tool.transform;
                }
                tool.PlayOnSound();
                Master.WasColliding = true;
                Master.HoldCameraOnHim = true;
                tool.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "on", false);
                if (tool.HasStayAnimation)
                {
                    tool.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "stay", true, 0);
                }
                // With the default 2.4 s, the burst sound plays at 2.4 s, the explosion at 3.0 s,
                // and the camera hold is released at 4.3 s.
                yield return new WaitForSeconds(tool.TimeWhenRocketToolExplode);
                Master.PlayBurstSound();
                yield return new WaitForSeconds(tool.TimeWhenRocketToolExplode / 4);
                ExplodeMaster();
                ExplodeOthers(tool);
                SpawnBlood();
                SpawnScoreInformer(Master.ScoresCost, tool.DamageCoefficent);
                GameManager.Instance.AddScores(tool.DamageCoefficent * Master.ScoresCost);
                yield return new WaitForSeconds(1.3f);
                Master.HoldCameraOnHim = false;
            }
        }
        private void WithToolTrigger(Tool tool)
        {
            // Every bone entering the trigger is stopped, even after the sinner has already
            // scored.
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            var anim = tool.gameObject.GetComponent<Spine.Unity.SkeletonAnimation>();

            if (Master.WasColliding)
            {
                return;
            }

            // If the tool's "on" animation is already playing, it is not restarted.
            var current = anim.state.GetCurrent(0);
            if (current != null && current.Animation.Name == "on")
            {
                return;
            }

            // Without a stay animation, the track is cleared after "on". With one, "stay" loops
            // after "on".
            anim.state.SetAnimation(0, "on", false).Complete += delegate
            {
                if (tool.HasStayAnimation == false)
                {
                    anim.state.ClearTrack(0);
                }
            };

            if (tool.HasStayAnimation == true)
            {
                anim.state.AddAnimation(0, "stay", true, 0);
            }
            tool.PlayOnSound();

            // This path neither scores nor sets WasColliding. It only schedules the sinner's
            // removal after 15 s.
            if (tool.NeedDestroySinner)
            {
                Destroy(Master.gameObject, 15f);
            }
        }
        private void ExplodeMaster()
        {
            // Every Rigidbody2D under the sinner, the body included, loses its joint and gets x in
            // -18..18 and y in 12..18.
            var bones = Master.GetComponentsInChildren<Rigidbody2D>();
            foreach (var bone in bones)
            {
                Destroy(bone.gameObject.GetComponent<HingeJoint2D>());
                bone.velocity = new Vector2(Random.Range(-18f, 18f), Random.Range(12f, 18f));
            }
        }
        private void ExplodeOthers(Tool tool)
        {
            // Frees and launches every collider with a Rigidbody2D on the Sinner layer within
            // ExplodeRadius of this bone.
            var others = Physics2D.OverlapCircleAll(transform.position, tool.ExplodeRadius, LayerMask.GetMask("Sinner"));
            foreach (var other in others)
            {
                var otherRb = other.gameObject.GetComponent<Rigidbody2D>();
                if (otherRb != null)
                {
                    Destroy(other.gameObject.GetComponent<HingeJoint2D>());
                    otherRb.velocity = new Vector2(Random.Range(-18f, 18f), Random.Range(12f, 18f));
                }
            }
        }
        private void SpawnScoreInformer(int score, int coefficent)
        {
            // The prefab's informer shows the base score and the multiplier as separate texts.
            var scoreInformer = Instantiate(Resources.Load("Informers/ScoreInformer", typeof(GameObject))) as GameObject;
            if (scoreInformer != null)
            {
                scoreInformer.transform.position = transform.position;
                var scoreInformerComponent = scoreInformer.GetComponent<Informers.ScoreInformer>();
                scoreInformerComponent.ToScoreText = score.ToString();
                scoreInformerComponent.ToCoefficentText = coefficent.ToString();
            }
        }
        private void SpawnBlood()
        {
            Instantiate(Resources.Load("Effects/Blood", typeof(GameObject)), transform.position, Quaternion.identity);
        }
    }
}
