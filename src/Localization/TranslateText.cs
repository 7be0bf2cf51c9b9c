/*
 * Localizes a UI Text, treating its authored text as the key. The key is captured on Awake, so
 * Fill can reapply the translation after the table is reloaded.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    public class TranslateText : MonoBehaviour
    {
        private string _langKey;
        private Text _text;

        private void Awake()
        {
            _text = gameObject.GetComponent<Text>();
            // Must be read before Fill overwrites the text with the translation.
            _langKey = _text.text;

            Fill();
        }

        public void Fill()
        {
            _text.text = Lang.T[_langKey];
        }
    }
}
