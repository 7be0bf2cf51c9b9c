/*
 * Toggles the quest popup with a 0.5 s CanvasGroup fade from this button. The popup's own button
 * can close it too. _opened records the settled state, and _processing blocks this button's clicks
 * while a fade runs, so a toggle cannot start halfway through a fade.
 */
using DG.Tweening;
using Other;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class QwestButton : MonoBehaviour
    {
        private const float Duration = 0.5f;
        
        public GameObject QwestPopup;

        private Button _button;

        private bool _opened;
        /// <summary>
        /// True from the start of a fade until its OnComplete callback.
        /// </summary>
        private bool _processing;

        private void Awake()
        {
            _button = gameObject.GetComponent<Button>();
            _button.onClick.AddListener(() =>
            {
                if (_processing) return;

                if (_opened)
                {
                    ClosePopup();
                }
                else
                {
                    OpenPopup();
                }
            });

            // Uses the first Button found in the popup's hierarchy as its close button.
            QwestPopup.GetComponentInChildren<Button>().onClick.AddListener(ClosePopup);
        }

        private void OpenPopup()
        {
            _processing = true;

            // Activated before fading in so the fade is visible; closing only fades alpha to 0.
            QwestPopup.SetActive(true);
            QwestPopup.GetComponent<CanvasGroup>().DOFade(1, Duration).OnComplete(() =>
            {
                _opened = true;
                _processing = false;
            });
        }

        private void ClosePopup()
        {
            _processing = true;

            QwestPopup.GetComponent<CanvasGroup>().DOFade(0, Duration).OnComplete(() =>
            {
                _opened = false;
                _processing = false;
            });
        }
    }
}
