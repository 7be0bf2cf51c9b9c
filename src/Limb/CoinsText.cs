using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    /// <summary>
    /// Refreshes the coin label when a sinner is jailed or coins are spent.
    /// </summary>
    public class CoinsText : MonoBehaviour
    {
        private Text _text;

        private void Awake()
        {
            _text = gameObject.GetComponent<Text>();

            // Subscriptions are not removed here: SceneLoader.Load clears GameManager's events
            // before the next scene loads.
            GameManager.Instance.OnAddedToJail += sinnerName => FillText();
            GameManager.Instance.OnCoinsReduce += FillText;
        }

        private void Start()
        {
            FillText();
        }

        public void FillText()
        {
            _text.text = GameManager.Instance.Storage.Coins + "";
        }
    }
}
