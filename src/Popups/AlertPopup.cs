using Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Popups
{
    /// <summary>
    /// A message with one button that closes it. An empty ButtonText shows the locale's "OK".
    /// </summary>
    public class AlertPopup : MonoBehaviour
    {
        public string Header;
        public string Message;
        public string ButtonText;

        public Text HeaderLabel;
        public Text MessageLabel;
        public Button OkButton;

        private void Awake()
        {
            OkButton.onClick.AddListener(Close);
        }

        /// <summary>
        /// PopupManager sets the strings after Instantiate, so the labels are filled here.
        /// </summary>
        private void Start()
        {
            HeaderLabel.text = Header;
            MessageLabel.text = Message;
            OkButton.GetComponentInChildren<Text>().text =
                string.IsNullOrEmpty(ButtonText) ? Lang.T["popup_ok"] : ButtonText;
        }

        private void Close()
        {
            Destroy(gameObject);
        }
    }
}
