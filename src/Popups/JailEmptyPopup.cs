using Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Popups
{
    /// <summary>
    /// Shown in a cave when the jail is empty: a rewarded ad fills the jail, or the player goes
    /// back to the Limb.
    /// </summary>
    public class JailEmptyPopup : MonoBehaviour
    {
        public string HeaderText;
        public string MessageText;
        public UnityAction AfterSuccess;

        public Text HeaderLabel;
        public Text MessageLabel;
        public Button WatchAdButton;
        public Button ToLimbButton;

        private void Awake()
        {
            WatchAdButton.onClick.AddListener(WatchAd);
            ToLimbButton.onClick.AddListener(ToLimb);
        }

        /// <summary>
        /// PopupManager sets the strings after Instantiate, so the labels are filled here.
        /// </summary>
        private void Start()
        {
            HeaderLabel.text = HeaderText;
            MessageLabel.text = MessageText;
            WatchAdButton.GetComponentInChildren<Text>().text = Lang.T["popup_watch_ad"];
            ToLimbButton.GetComponentInChildren<Text>().text = Lang.T["popup_to_limb"];
        }

        /// <summary>
        /// Without a reward nothing happens here; the ad manager shows its failure text.
        /// </summary>
        private void WatchAd()
        {
            AdManager.Instance.RequestReward(rewarded =>
            {
                if (!rewarded)
                {
                    return;
                }

                // Cleared so the ad manager's later timeout check cannot call this again.
                AdManager.Instance.ClearCallback();
                GameManager.Instance.FillJail();
                GameManager.Instance.Save();

                if (AfterSuccess != null)
                {
                    AfterSuccess();
                }

                Destroy(gameObject);
            });
        }

        private void ToLimb()
        {
            SceneLoader.Instance.Load("Limb");
        }
    }
}
