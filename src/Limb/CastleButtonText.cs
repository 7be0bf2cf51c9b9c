/*
 * Sets the attached Text once on Awake to the localized level label followed by the stored player
 * level.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class CastleButtonText : MonoBehaviour
    {
        private void Awake()
        {
            gameObject.GetComponent<Text>().text = Lang.T["limb_level"] + " " + GameManager.Instance.Storage.Level;

        }
    }
}
