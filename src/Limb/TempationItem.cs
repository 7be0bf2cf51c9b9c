/*
 * Drives one tempation slot in the selection screen. A locked slot shows its required level and
 * swaps its Spine graphics for plain hide images. An opened slot animates active or inactive from
 * Storage.CurrentTempationId. Clicking it asks GameManager to switch tempation, and every opened
 * slot listens to OnChangeTempation to go inactive when another id is chosen.
 */
using System;
using System.Linq;
using Localization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class TempationItem : MonoBehaviour
    {
        public int TempationId;

        public SkeletonGraphic Button;
        public SkeletonGraphic Boiler;

        public Image ButtonHide;
        public Image BoilerHide;

        public Text NeedLevelText;

        private void Start()
        {
            if (GameManager.Instance.Storage.OpenedTempations.Contains(TempationId))
            {
                Button.gameObject.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // Clicking the already current slot does nothing, so no repeat switch or
                    // sound.
                    if (GameManager.Instance.Storage.CurrentTempationId == TempationId) return;

                    // The other slots go inactive through their OnChangeTempation handlers; this
                    // one sets itself active below.
                    GameManager.Instance.ChangeTempation(TempationId);
                    
                    BoilerSound();

                    SetActive();
                });

                if (GameManager.Instance.Storage.CurrentTempationId == TempationId)
                {
                    SetActive();
                }
                else
                {
                    SetDeactive();
                }

                // Subscribed only by opened slots; locked slots never react to changes.
                GameManager.Instance.OnChangeTempation += newId =>
                {
                    if (newId == TempationId) return;

                    SetDeactive();
                };
            }
            else
            {
                // A locked slot gets no click listener and no subscription.
                SetClosed();
            }
        }

        private void SetActive()
        {
            Boiler.AnimationState.SetAnimation(0, "activ", true);
            Button.AnimationState.SetAnimation(0, "on", true);
        }

        private void SetDeactive()
        {
            Boiler.AnimationState.SetAnimation(0, "stay", true);
            Button.AnimationState.SetAnimation(0, "off", true);
        }

        private void SetClosed()
        {
            // Shows the AllowedPlayerLevel the player needs for this tempation.
            NeedLevelText.text = Lang.T["limb_level"] + " " + GameDatabase.GetTempationsData()[TempationId].AllowedPlayerLevel;
            
            Button.gameObject.SetActive(false);
            Boiler.gameObject.SetActive(false);
            ButtonHide.gameObject.SetActive(true);
            BoilerHide.gameObject.SetActive(true);
        }

        private void BoilerSound()
        {
            SoundManager.Instance.PlayClickSound();
        }
    }
}
