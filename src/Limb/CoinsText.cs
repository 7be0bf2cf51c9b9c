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

            // Subscriptions are never removed, so GameManager keeps this handler after the object
            // is destroyed.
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
