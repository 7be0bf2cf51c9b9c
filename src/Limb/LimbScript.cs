/*
 * Runs the limb scene's sinner cycle: every JailAddTime seconds a sinner walks to the angel, which
 * judges it by free jail seats. A free seat sends the sinner to hell and into the jail with the
 * coin effect; otherwise the god ray sends it up and away. _rezervSeat marks a seat as promised
 * between the angel's decision and AddSinnerToJail, so an overlapping spawn does not count it as
 * free. When the app regains focus, elapsed spawn periods are added through FillJail, based on the
 * time of the last spawn.
 */
using System;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

namespace Limb
{
    public class LimbScript : MonoBehaviour
    {
        public GameObject Angel;
        public GodRay GodRay;
        public ParadiseCoins ParadiseCoins;
        public AngelDialog AngelDialog;

        public Transform StayPoint;
        public Transform SpawnPoint;
        public Transform FallPoint;

        private SkeletonAnimation _angelAnimation;
        private LimbWatch _limbWatch;

        /// <summary>
        /// True from the angel's hell animation until AddSinnerToJail; GoToAngel and
        /// RecalculateAfterPause both subtract it.
        /// </summary>
        private bool _rezervSeat;

        /// <summary>
        /// Stays at DateTime's default (year 1) until the first spawn, which the check in
        /// RecalculateAfterPause uses to skip.
        /// </summary>
        private DateTime _dateGoToAngel;

        private void Awake()
        {
            PlayMusic();

            _angelAnimation = Angel.GetComponent<SkeletonAnimation>();
            _limbWatch = FindObjectOfType<LimbWatch>();
        }

        private void Start()
        {
            if (GameManager.Instance.FaqingDisplay)
            {
                Camera.main.orthographicSize = 4.7f;
            }

            var last = GameManager.Instance.LastLimbLevel;
            // A zero value means no earlier visit, so only a real level change since last time
            // raises the NewLevel dialog flag.
            if (last > 0 && last != GameManager.Instance.Storage.Level)
            {
                AngelDialog.NewLevel = true;
            }

            GameManager.Instance.LastLimbLevel = GameManager.Instance.Storage.Level;

            // Runs for the lifetime of this component and drives every spawn.
            StartCoroutine(UpdateSinnerJail());
        }

        private void GoToAngel()
        {
            string sinnerName = GameManager.Instance.GetSinnerNameToSpawn();
            var prefabSinner = Resources.Load<GameObject>("Sinners/" + sinnerName);

            var sinner = Instantiate(prefabSinner, SpawnPoint.position, Quaternion.identity);
            sinner.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            sinner.GetComponent<SkeletonAnimation>().AnimationName = "go";
            _dateGoToAngel = DateTime.Now;
            // The 6 s walk matches both coroutines' timelines, which act 6 s after spawn.
            sinner.transform.DOMove(StayPoint.position, 6).SetEase(Ease.Linear);

            int seatsFree = GameManager.Instance.GetFreeJailSeats();
            // Counts a seat promised to a sinner still in ToHell as taken.
            if (_rezervSeat) seatsFree -= 1;

            var isFree = seatsFree > 0;

            if (isFree)
            {
                StartCoroutine(ToHell(sinner, sinnerName));
            }
            else
            {
                StartCoroutine(ToGod(sinner, sinnerName));
            }
        }

        /// <summary>
        /// Timeline: name bubble at 2 s, heaven line at 4 s, ray and angel animation at 6 s. The
        /// sinner's clip is queued after its current one; on completion it rises 5 units over 2 s
        /// and is destroyed.
        /// </summary>
        IEnumerator ToGod(GameObject sinner, string sinnerName)
        {
            yield return new WaitForSeconds(2);

            AngelDialog.ShowSinnerDialog(sinnerName);

            yield return new WaitForSeconds(2);

            AngelDialog.ShowHeavenDialog();

            yield return new WaitForSeconds(2);

            GodRay.Launch();

            _angelAnimation.state.SetAnimation(0, "to paradise", false);
            _angelAnimation.state.AddAnimation(0, "stay", true, 0);

            sinner.GetComponent<SkeletonAnimation>().loop = false;
            sinner.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "to paradise", false, 0).Complete += entry =>
            {
                sinner.transform.DOMoveY(sinner.transform.position.y + 5, 2)
                    .OnComplete(() => { Destroy(sinner.gameObject); });
            };
        }

        /// <summary>
        /// Timeline: name bubble at 2 s, joke at 4 s, seat reserved at 5 s, jailed at 6 s. The
        /// sinner then falls to FallPoint over 3 s while shrinking to half size over 2 s, and is
        /// destroyed.
        /// </summary>
        private IEnumerator ToHell(GameObject sinner, string sinnerName)
        {
            yield return new WaitForSeconds(2);

            AngelDialog.ShowSinnerDialog(sinnerName);

            yield return new WaitForSeconds(2);

            AngelDialog.ShowJokeDialog(sinnerName);

            yield return new WaitForSeconds(1);

            _rezervSeat = true;

            _angelAnimation.state.SetAnimation(0, "to hell", false);
            _angelAnimation.state.AddAnimation(0, "stay", true, 0);
            yield return new WaitForSeconds(1);

            GameManager.Instance.AddSinnerToJail(sinnerName);
            _rezervSeat = false;

            ParadiseCoins.Launch();
            sinner.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "to-hell", false);
            sinner.transform.DOMove(FallPoint.position, 3).SetEase(Ease.InFlash).OnComplete(() => { Destroy(sinner.gameObject); });
            sinner.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 2);
        }

        /// <summary>
        /// JailAddTime is reread on every pass, so a changed value applies from the next wait. The
        /// watch restarts in step with each spawn.
        /// </summary>
        private IEnumerator UpdateSinnerJail()
        {
            while (true)
            {
                GoToAngel();
                GameManager.Instance.SetNextOfLastToSpawn();

                _limbWatch.StartCounting();

                yield return new WaitForSeconds(GameManager.Instance.Storage.JailAddTime);
            }
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            Debug.Log("pause application: " + hasFocus);
            if (hasFocus)
            {
                RecalculateAfterPause();
            }
        }

        /// <summary>
        /// Example: JailAddTime 10 and 35 s since the last spawn give 3 periods; the stamp moves 30
        /// s ahead, so the leftover 5 s still count. JailAddTime must be above zero.
        /// </summary>
        private void RecalculateAfterPause()
        {
            // Skips refocus before the first spawn, while the stamp is still at its default.
            if (_dateGoToAngel.Year < 2000)
            {
                return;
            }

            var dateEnd = System.DateTime.Now;
            // Convert.ToInt32 rounds the seconds to the nearest whole number; the integer division
            // then drops partial periods.
            var secondsStay = Convert.ToInt32((dateEnd - _dateGoToAngel).TotalSeconds);
            var counts = secondsStay / GameManager.Instance.Storage.JailAddTime;
            // The counted time is passed over, so a second return before the next spawn does not
            // count it again.
            _dateGoToAngel = _dateGoToAngel.AddSeconds(counts * GameManager.Instance.Storage.JailAddTime);

            if (_rezervSeat)
            {
                counts -= 1;
            }

            if (counts > 0)
            {
                Debug.Log("recount after focus: " + counts);
                GameManager.Instance.FillJail(counts);
            }
        }

        private void PlayMusic()
        {
            SoundManager.Instance.PlayMusic("Main");
            SoundManager.Instance.PlayBackground("paradise-bg");
        }

        /// <summary>
        /// Reports whether a seat is currently promised to a sinner in the hell sequence.
        /// </summary>
        public bool IsSeatRezerv()
        {
            return _rezervSeat;
        }
    }
}
