/*
 * Labels a locked cave door with the player level that its unlocking tempation requires. The label
 * object destroys itself once that tempation has been opened.
 */
using Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class DoorLockText : MonoBehaviour
    {
        public int CaveId;

        private void Start()
        {
            var cave = GameDatabase.GetCaves()[CaveId];

            if (GameManager.Instance.Storage.OpenedTempations.Contains(cave.OpenedOnTempation))
            {
                Destroy(gameObject);
                // Return stops the label from being written on an object already scheduled for
                // destruction.
                return;
            }

            // Reads AllowedPlayerLevel from the tempation that opens this cave.
            gameObject.GetComponent<Text>().text = Lang.T["limb_level"] + " " + GameDatabase.GetTempationsData()[cave.OpenedOnTempation].AllowedPlayerLevel;
        }
    }
}
