using Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Popups
{
    /// <summary>
    /// A question with OK and cancel. OK runs OkAction and closes; cancel only closes. Empty button
    /// texts show the locale's labels.
    /// </summary>
    public class ConfirmPopup : MonoBehaviour
    {
        public UnityAction OkAction;
        public string Header;
        public string Message;
        public string OkButtonText;
        public string CancelButtonText;

        public Text HeaderLabel;
        public Text MessageLabel;
        public Button OkButton;
        public Button CancelButton;

        private void Awake()
        {
            OkButton.onClick.AddListener(Ok);
            CancelButton.onClick.AddListener(Close);
        }

        /// <summary>
        /// PopupManager sets the strings after Instantiate, so the labels are filled here.
        /// </summary>
        private void Start()
        {
            HeaderLabel.text = Header;
            MessageLabel.text = Message;
            OkButton.GetComponentInChildren<Text>().text =
                string.IsNullOrEmpty(OkButtonText) ? Lang.T["popup_ok"] : OkButtonText;
            CancelButton.GetComponentInChildren<Text>().text =
                string.IsNullOrEmpty(CancelButtonText) ? Lang.T["popup_cancel"] : CancelButtonText;
        }

        private void Ok()
        {
            if (OkAction != null)
            {
                OkAction();
            }

            Close();
        }

        private void Close()
        {
            Destroy(gameObject);
        }
    }
}
