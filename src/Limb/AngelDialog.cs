/*
 * Shows the angel's speech bubble by fading a CanvasGroup in, holding it, then fading it out, with
 * text looked up through Lang.T. The sinner dialog uses the sinner's StoreName as a localization
 * key, the heaven dialog picks one of three random lines, and the joke dialog layers several
 * overrides. The joke dialog's overrides cover a sinner seen again, a full jail, and the NewTool
 * and NewLevel flags that other scripts set. Every public method goes through ShowDialog, which
 * cancels the previous bubble's pending fade-out before starting its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class AngelDialog : MonoBehaviour
    {
        /// <summary>
        /// Set from outside; the joke dialog clears each flag only when it actually shows the
        /// matching line.
        /// </summary>
        public bool NewTool;
        public bool NewLevel;

        private CanvasGroup _canvasGroup;
        private Text _dialogText;
        /// <summary>
        /// Holds StoreNames from recent joke dialogs and is used to detect a sinner seen for the
        /// third time.
        /// </summary>
        private List<string> _sinnersList;

        private void Awake()
        {
            _canvasGroup = gameObject.GetComponent<CanvasGroup>();
            _dialogText = gameObject.GetComponentInChildren<Text>();
            _sinnersList = new List<string>();

            NewTool = false;
        }

        public void ShowSinnerDialog(string sinnerName)
        {
            string lk = GameDatabase.GetSinnersData()[sinnerName].StoreName;
            ShowDialog(Lang.T[lk] + "?");
        }

        public void ShowHeavenDialog()
        {
            // The integer overload excludes the upper bound, so this yields 1, 2 or 3.
            var random = Random.Range(1, 4);
            string text = Lang.T["dialog_heaven_" + random];
            ShowDialog(text, 2);
        }

        public void ShowJokeDialog(string sinnerName)
        {
            var storeName = GameDatabase.GetSinnersData()[sinnerName].StoreName;
            string text = Lang.T["dialog_" + storeName];

            int random = Random.Range(1, 4);

            // Trace: the first and second visits leave 1 and 2 copies, and the third makes 3, so
            // the repeating line shows and one copy is removed. Every later visit of the same
            // sinner therefore shows it again.
            _sinnersList.Add(storeName);
            IEnumerable<string> sinners = _sinnersList.Where(sinner => sinner == storeName);
            if (sinners.Count() > 2)
            {
                text = Lang.T["dialog_repeating_" + random];
                _sinnersList.Remove(storeName);
            }

            // Runs when every jail seat is taken; random then selects a resource hint, which
            // applies only if its threshold holds.
            if (GameManager.Instance.Storage.JailSeats == GameManager.Instance.Storage.JailSinners.Count())
            {
                text = Lang.T["dialog_last_today_" + random];
                if (random == 1 && GameManager.Instance.Storage.JailSeats < 30)
                {
                    text = Lang.T["dialog_last_seats"];
                }

                if (random == 2 && GameManager.Instance.Storage.JailAddTime > 5)
                {
                    text = Lang.T["dialog_last_time"];
                }

                if (random == 3 && GameManager.Instance.Storage.Coins < 1000)
                {
                    text = Lang.T["dialog_last_coins"];
                }
            }

            // These checks run last, so they override the earlier choices; since random differs,
            // at most one of them fires per call.
            if (NewTool && random == 1)
            {
                text = Lang.T["dialog_new_tool"];
                NewTool = false;
            }

            if (NewLevel && random == 2)
            {
                text = Lang.T["dialog_new_level"];
                NewLevel = false;
            }

            ShowDialog(text, 2);
        }

        private void ShowDialog(string text, float displayTime = 1f)
        {
            // Stops the earlier Dialog coroutine so its delayed fade-out cannot hide this new text
            // early.
            StopAllCoroutines();

            _dialogText.text = text;

            StartCoroutine(Dialog(displayTime));
        }

        /// <summary>
        /// The hold time counts from the start of the 0.5 s fade-in, so the bubble is fully visible
        /// for a little less than displayTime.
        /// </summary>
        private IEnumerator Dialog(float displayTime)
        {
            _canvasGroup.DOFade(1, 0.5f);
            yield return new WaitForSeconds(displayTime);
            _canvasGroup.DOFade(0, 0.5f);
        }
    }
}
