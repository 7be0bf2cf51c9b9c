/*
 * Fills the score label and sizes the progress bar once on Awake. Storage.LevelProgress is read as
 * a percentage of MaxWidth.
 */
using Other;
using QuickEngine.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class ProgressLine : MonoBehaviour
    {
        public Text ScoresText;

        public RectTransform Progress;

        public float MaxWidth;

        private void Awake()
        {
            ScoresText.text = GameManager.Instance.Storage.Scores + "";

            var levelProgress = GameManager.Instance.Storage.LevelProgress;

            // Example: progress 40 and MaxWidth 300 give a width of 120.
            Progress.SetWidth(levelProgress / 100f * MaxWidth);
        }
    }
}
