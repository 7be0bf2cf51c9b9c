/*
 * Runs the in-game HUD, which shows the score and the jail count "occupied / seats". Its buttons
 * pause and resume the game and toggle the pause panel. In Awake it subscribes to GameManager and
 * Devil events, and in Start it fills both texts and may offer a rating prompt. When the jail
 * empties, the jail text blinks red until GameManager reports the jail filled. An empty jail also
 * either loads the "Limb" scene while the tutorial is still needed, or shows a popup. Quest
 * completion and level-up play a sound and add an informer prefab under this canvas.
 */
using Controllers;
using DG.Tweening;
using Inherits;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using Characters;
using Other;

namespace CaveAttributes
{
    public class UInfoCanvas : MonoBehaviour
    {
        public Text ScoreText;
        public Text JailText;
        public Button PauseButton;
        public Button ResumeButton;
        public GameObject PausePanel;

        private void Awake()
        {
            // A Devil must be in the scene, because its events are subscribed to below.
            Devil d = FindObjectOfType<Devil>();
            
            
            GameManager.Instance.OnScoresAdded += FillScoresText;
            // Filling the jail stops the blinking that JailEmpty starts.
            GameManager.Instance.OnFillJail += UnBlinkJailText;
            GameManager.Instance.OnQwestCompeted += QwestCompleted;
            GameManager.Instance.OnLevelWasUpdated += LevelWasUpdated;
            
            
            d.OnSpawnSinner += FillJailText;
            d.OnJailIsEmpty += JailEmpty;
            
            
            PauseButton.onClick.AddListener(Pause);
            ResumeButton.onClick.AddListener(Resume);
        }

       

        private void Start()
        {
            // Fills both texts once, so they are right before any event fires.
            FillScoresText();
            FillJailText();
            
            ShowRateUs();
        }

        private void ShowRateUs()
        {
            if(GameManager.Instance.Storage.WasRated) return;
            // Asks only players who have not rated and whose count is over 100, so 101 or more.
            if(GameManager.Instance.CountThrowed() <= 100) return;

            PopupManager.RateUs(transform);
        }

        private void Pause()
        {
            GameManager.Instance.Pause();
            PausePanel.SetActive(true);
        }

        private void Resume()
        {
            GameManager.Instance.UnPause();
            PausePanel.SetActive(false);
        }

        private void JailEmpty()
        {
            BlinkJailText();
            
            // Blinking has already begun, and during the tutorial the scene load replaces the
            // popup.
            if (GameManager.Instance.Storage.NeedTutorial)
            {
                SceneLoader.Instance.Load("Limb");
                return;
            }
            
            PopupManager.JailEmpty(transform, Lang.T["cave_empty_popup_header"],
                Lang.T["cave_empty_popup_message"], null);
        }

        private void BlinkJailText()
        {
            // Loops red and white without end (-1), one second per cycle, until UnBlinkJailText
            // kills the tweens on JailText; the sequence takes JailText as its target for that.
            DOTween.Sequence()
                .Append(JailText.DOColor(Color.red, .5f))
                .Append(JailText.DOColor(Color.white, .5f))
                .SetLoops(-1)
                .SetTarget(JailText);
        }

        private void UnBlinkJailText()
        {
            // Killing by target stops the endless blink sequence, which uses JailText as its
            // target. The colour then fades back to white over 0.5 seconds.
            DOTween.Kill(JailText);
            JailText.DOColor(Color.white, .5f);
        }

        private void FillJailText()
        {
            JailText.text = GameManager.Instance.Storage.JailSinners.Count + " / " + GameManager.Instance.Storage.JailSeats;
        }

        /// <summary>
        /// Always shows the stored total, so the same method serves Start and the OnScoresAdded
        /// event.
        /// </summary>
        private void FillScoresText(int addedScores = 0)
        {
            ScoreText.text = GameManager.Instance.Storage.Scores + "";
        }

        private void QwestCompleted(QwestData qwestData)
        {
            SoundManager.Instance.PlayMeatSound("quest");
            
            // Loads the prefab from Resources on each completion and parents it to this canvas.
            // Passing false keeps the prefab's local position and scale.
            var q = Resources.Load<GameObject>("Informers/QwestCompleteInfromer");

            Instantiate(q, transform, false);
        }

        private void LevelWasUpdated(int oldLevel, int newLevel)
        {
            // Works like QwestCompleted but with the level-up sound and prefab.
            SoundManager.Instance.PlayMeatSound("level-up");
            
            var q = Resources.Load<GameObject>("Informers/LevelCompleteInfromer");

            Instantiate(q, transform, false);
        }
    }
}
