/*
 * Shows "jailed / seats" on the attached Text, refreshed on Awake and whenever GameManager reports
 * a sinner added to jail.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class LatticeButton : MonoBehaviour
    {
        private Text _text;

        private void Awake()
        {
            _text = gameObject.GetComponent<Text>();
            
            FillText();

            // The sinner name is ignored; only the counts are reread.
            GameManager.Instance.OnAddedToJail += sinnerName => FillText();
        }

        private void FillText()
        {
            _text.text = GameManager.Instance.Storage.JailSinners.Count + " / " + GameManager.Instance.Storage.JailSeats;
        }
    }
}
