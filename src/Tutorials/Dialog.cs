using Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorials
{
    /// <summary>
    /// A tutorial line spoken by the angel or the devil. Its button raises OnClosed and then
    /// destroys the dialog.
    /// </summary>
    public class Dialog : MonoBehaviour
    {
        /// <summary>
        /// Locale key of the line, shown translated.
        /// </summary>
        public string Message;
        public bool SetDevilSkin;

        public Text MessageLabel;
        public Button NextButton;
        public GameObject AngelFigure;
        public GameObject DevilFigure;

        public delegate void OnClosedEvent();
        public event OnClosedEvent OnClosed;

        private void Awake()
        {
            NextButton.onClick.AddListener(Close);
        }

        /// <summary>
        /// TutorialManager sets Message and SetDevilSkin after Instantiate, so they are applied
        /// here.
        /// </summary>
        private void Start()
        {
            MessageLabel.text = Lang.T[Message];
            NextButton.GetComponentInChildren<Text>().text = Lang.T["tutor_next"];

            AngelFigure.SetActive(!SetDevilSkin);
            DevilFigure.SetActive(SetDevilSkin);
        }

        private void Close()
        {
            if (OnClosed != null)
            {
                OnClosed();
            }

            Destroy(gameObject);
        }
    }
}
