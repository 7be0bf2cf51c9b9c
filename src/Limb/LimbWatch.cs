/*
 * Shows a once-per-second countdown from the current JailAddTime. LimbScript restarts it on each
 * spawn.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class LimbWatch : MonoBehaviour
    {
        private Text _watchText;

        private int _leftTime;
        /// <summary>
        /// Snapshot taken at restart, so later changes to JailAddTime wait until the next restart.
        /// </summary>
        private int _jailAddTime;

        private void Awake()
        {
            _watchText = gameObject.GetComponent<Text>();
        }

        public void StartCounting()
        {
            // Stops the previous countdown so two loops never write the text at once.
            StopAllCoroutines();
            _leftTime = 0;

            _jailAddTime = GameManager.Instance.Storage.JailAddTime;

            StartCoroutine(WatchEnumerator());
        }

        private IEnumerator WatchEnumerator()
        {
            while (true)
            {
                // Example: with 10 it shows 10, 9 and so on down to 0. It keeps going below 0 if
                // not restarted in time.
                int time = _jailAddTime - _leftTime;

                _watchText.text = time + "";
                _leftTime += 1;

                yield return new WaitForSeconds(1);
            }
        }
    }
}
