/*
 * Shows a score and multiplier label that flies to the top-right corner of the main camera's view
 * over 1.5 s and then destroys itself, playing the sinner sound "good" 0.9 s in. The text fields
 * must be set before Start runs.
 */
using System.Collections;
using DG.Tweening;
using Inherits;
using UnityEngine;
using UnityEngine.UI;

namespace Informers
{
    public class ScoreInformer : MonoBehaviour
    {
        public Text ScoreText;
        public Text CoefficentText;
        public string ToScoreText;
        public string ToCoefficentText;
        private Vector3 _moveTo;
    
        IEnumerator Start()
        {
            ScoreText.text = ToScoreText;
            CoefficentText.text = "x" + ToCoefficentText;
            _moveTo = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, 0));
            transform.DOMove(_moveTo, 1.5f).OnComplete(() => {
                MonoBehaviour.Destroy(gameObject);
            });
            yield return new WaitForSeconds(0.9f);
            SoundManager.Instance.PlaySinnerSound("good");
        }
    }
}
