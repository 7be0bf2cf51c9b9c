/*
 * Runs the throwing character. Awake shifts the camera and this object's parent by the same random
 * horizontal offset. Start then subscribes to the aiming controller and spawns the first sinner
 * from the jail queue. A finger-down plays the jump and aim animations. A strong enough release
 * sets _running, so Update eases the character toward the shot position while ThrowSinner plays a
 * shot animation and hands the stored Sinner its throw. The shot animation's completion flips the
 * character and starts the return, which Update ends near the start point. SpawnSinner takes the
 * head of Storage.JailSinners, or switches to freeze mode and raises OnJailIsEmpty when the queue
 * is empty.
 */
using Controllers;
using System.Collections;
using Other;
using CaveAttributes;
using UnityEngine;
using Inherits;
using System.Collections.Generic;
using Spine.Unity;

namespace Characters
{
    public class Devil : MonoBehaviour
    {
        /// <summary>
        /// Both events are raised only by SpawnSinner: one after a queue entry is consumed, the
        /// other when the queue is empty.
        /// </summary>
        public delegate void OnJailIsEmptyEvent();
        public delegate void OnSpawnSinnerEvent();
        public event OnJailIsEmptyEvent OnJailIsEmpty;
        public event OnSpawnSinnerEvent OnSpawnSinner;

        /// <summary>
        /// Size at which ClearSinners starts destroying the oldest spawned sinner.
        /// </summary>
        private const int MaxSinnerObjects = 11;

        /// <summary>
        /// Offset along +x from the start position to the shot position; a start at x = 2 gives a
        /// shot position at x = 8.5.
        /// </summary>
        public const float RunDistance = 6.5f;
        public const float RunSpeed = 1.5f;

        /// <summary>
        /// The sinner waiting to be thrown. SpawnSinner sets it and ThrowSinner passes it Throw and
        /// then sets it to null.
        /// </summary>
        public Sinner Sinner;

        private SkeletonAnimation _skeleton;
        private AimingController _aimingController;
        private TouchSwitcher _touchSwitcher;
        private SwitcherButton _switcherButton;
        private Vector3 _startPositon;
        private Vector3 _shotPositon;
        private Vector3 _sinnerSpawnPosition;
        private SinnersLight _sinnersLight;
        /// <summary>
        /// Spawned sinners kept in the scene, oldest first, trimmed by ClearSinners.
        /// </summary>
        public List<Sinner> Sinners = new List<Sinner>();

        /// <summary>
        /// Update reads these two flags. FinishAiming sets _running; the shot animation's Complete
        /// callback clears it and sets _goBack; Update clears _goBack on arrival.
        /// </summary>
        private bool _running;
        private bool _goBack;

        /// <summary>
        /// SmoothDamp's running velocity, kept across frames so the easing stays continuous.
        /// </summary>
        private Vector3 _velocity;

        private void Awake()
        {
            // X offset between -10 and 0 applied equally to camera and parent, so their relative
            // layout is kept. Start runs later and records the shifted position as _startPositon.
            var offsetVector = new Vector3(Random.Range(-10f, 0f), 0, 0);
            FindObjectOfType<RigidCamera>().transform.position += offsetVector;
            transform.parent.position += offsetVector;
        }
        private void Start()
        {
            PlaySounds();

            _skeleton = GetComponent<SkeletonAnimation>();
            _aimingController = FindObjectOfType<AimingController>();
            _touchSwitcher = FindObjectOfType<TouchSwitcher>();
            _switcherButton = FindObjectOfType<SwitcherButton>();
            _sinnersLight = FindObjectOfType<SinnersLight>();
            // Sinners appear one unit below the targeting line, and the light is moved to that
            // same point.
            _sinnerSpawnPosition = FindObjectOfType<TargetingLine>().transform.position + Vector3.down;
            _sinnersLight.transform.position = _sinnerSpawnPosition;

            _startPositon = transform.position;
            _shotPositon = _startPositon + Vector3.right * RunDistance;

            _aimingController.OnFingerDown += StartingAiming;
            _aimingController.OnFingerUp += FinishAiming;

            _skeleton.state.SetAnimation(0, "stay", true);

            // FillJail runs before SpawnSinner is subscribed to OnFillJail, so this call does not
            // spawn through the event; the direct SpawnSinner call below does.
            if (GameManager.Instance.Storage.NeedTutorial)
            {
                GameManager.Instance.FillJail(0);
            }

            GameManager.Instance.OnFillJail += SpawnSinner;
            SpawnSinner();
        }
        private void StartingAiming()
        {
            _skeleton.state.SetAnimation(0, "jump", false);
            _skeleton.state.AddAnimation(0, "aim", true, 0);
        }
        private void Update()
        {
            // By default the character eases back toward the start position, with a 0.3 s smooth
            // time.
            var targetPosition = _startPositon;
            var smoothTime = 0.3f;

            if (_running)
            {
                smoothTime = 0.5f;
                targetPosition = _shotPositon;
            }
            else if (_goBack)
            {
                // Within 0.1 units of the start, the return ends: idle animation, unflipped
                // skeleton, _goBack cleared. Easing continues toward the start afterward.
                if ((transform.position - _startPositon).magnitude < 0.1f)
                {
                    _skeleton.state.SetAnimation(0, "stay", true);
                    _skeleton.skeleton.FlipX = false;
                    _goBack = false;
                }
            }
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref _velocity, smoothTime);
        }
        private void FinishAiming(float angle, float power, Vector2 direction)
        {
            // Power is the 0–100 percentage from AimingController. Releases below 17 start no run
            // and no throw.
            if (power < 17f)
            {
                return;
            }
            _running = true;
            StartCoroutine(ThrowSinner(angle, power, direction));
        }
        private IEnumerator ThrowSinner(float angle, float power, Vector2 direction)
        {
            // Hides the switcher and disables aiming so no second aim or throw can begin while
            // this one runs.
            GameManager.Instance.AddToThrowed(Sinner.Id);
            _switcherButton.gameObject.SetActive(false);
            _aimingController.Enabled = false;

            // The run plays for 0.3 s, then a random shot animation is queued. The throw happens 1
            // s after queuing, whether or not the shot animation's Complete callback has fired
            // yet.
            _skeleton.state.SetAnimation(0, "run", false);
            yield return new WaitForSeconds(0.3f);

            _skeleton.state.AddAnimation(0, GetRandomShootingName(), false, 0).Complete += delegate
            {
                _running = false;
                _goBack = true;
                _skeleton.skeleton.FlipX = true;
                _skeleton.state.SetAnimation(0, "run", true).TimeScale = 1f;
            };

            yield return new WaitForSeconds(1);

            Sinner.Throw(angle, power, direction);
            Sinner = null;
        }
        private string GetRandomShootingName()
        {
            // The integer Random.Range excludes its upper bound, so the name is shot1 through
            // shot5.
            var rnd = Random.Range(1, 6);
            return "shot" + rnd;
        }
        public void SpawnSinner()
        {
            _switcherButton.gameObject.SetActive(true);

            if (GameManager.Instance.Storage.JailSinners.Count > 0)
            {
                _sinnersLight.Launch();
                // The head of the queue is removed below even if no prefab loads. In that case no
                // Sinner is set, but OnSpawnSinner still fires.
                var sinnerName = GameManager.Instance.Storage.JailSinners[0];
                var sinnerPrefab = Resources.Load("Sinners/" + sinnerName, typeof(GameObject));
                var sinnerObject = sinnerPrefab != null ? Instantiate(sinnerPrefab) as GameObject : null;
                if (sinnerObject != null)
                {
                    sinnerObject.transform.position = _sinnerSpawnPosition;
                    Sinner = sinnerObject.GetComponent<Sinner>();
                    // The queue entry is both the prefab name under Sinners/ and the key into the
                    // sinners database, and it becomes the sinner's Id.
                    Sinner.ScoresCost = GameDatabase.GetSinnersData()[sinnerName].ScoresCost;
                    Sinner.Id = sinnerName;
                    _touchSwitcher.SetTargetingMode();
                    ClearSinners();
                }
                GameManager.Instance.Storage.JailSinners.RemoveAt(0);
                if (OnSpawnSinner != null) OnSpawnSinner();
            }
            else
            {
                _touchSwitcher.SetFreezeMode();
                if (OnJailIsEmpty != null) OnJailIsEmpty();
            }
        }
        private void ClearSinners()
        {
            // Adds the new sinner, then trims the list. With 10 entries, adding makes 11, which is
            // not below MaxSinnerObjects, so entry 0 is destroyed and removed, leaving 10. The
            // null check covers entries already destroyed elsewhere.
            Sinners.Add(Sinner);
            if (Sinners.Count < MaxSinnerObjects)
            {
                return;
            }
            if (Sinners[0] != null)
            {
                Destroy(Sinners[0].gameObject);
            }
            Sinners.RemoveAt(0);
        }
        public void ClearCameraAndSpawn(float wait)
        {
            StartCoroutine(ClearCameraAndSpawnCaroutin(wait));
        }
        /// <summary>
        /// Waits, releases the camera to the targeting line, and spawns only after
        /// RigidCamera.ToTargetingTime so the new sinner appears once the camera has arrived.
        /// </summary>
        private IEnumerator ClearCameraAndSpawnCaroutin(float wait)
        {
            yield return new WaitForSeconds(wait);
            FindObjectOfType<RigidCamera>().Target = null;
            FindObjectOfType<RigidCamera>().SetToTargetLine();
            yield return new WaitForSeconds(RigidCamera.ToTargetingTime);
            SpawnSinner();
        }
        private void PlaySounds()
        {
            SoundManager.Instance.PlayMusic("Cave");
            SoundManager.Instance.PlayBackground("bg_cave");
        }
    }
}
