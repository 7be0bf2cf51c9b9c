using DG.Tweening;
using UnityEngine;

namespace Other
{
    /// <summary>
    /// Cover shown while a scene loads: kept through the load, fades in, and on Finish fades out
    /// and destroys itself.
    /// </summary>
    public class TransitionAnimation : MonoBehaviour
    {
        private const float FadeTime = 0.5f;

        private CanvasGroup _canvasGroup;
        private bool _startComplete;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);

            _canvasGroup = GetComponent<CanvasGroup>();
            _canvasGroup.alpha = 0;
        }

        private void Start()
        {
            _canvasGroup.DOFade(1, FadeTime).OnComplete(() =>
            {
                _startComplete = true;
            });
        }

        public bool IsStartComplete()
        {
            return _startComplete;
        }

        public void Finish()
        {
            _canvasGroup.DOFade(0, FadeTime).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }
    }
}
