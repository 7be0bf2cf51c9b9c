/*
 * Swaps a cave's covering sprite for its door animation in Start, once the tempation listed for
 * that cave in GameDatabase has been opened; otherwise both objects keep their scene state.
 */
using UnityEngine;

namespace Limb
{
    public class CaveDoor : MonoBehaviour
    {
        public GameObject HideSprite;
        public GameObject DoorAnimation;

        /// <summary>
        /// Key into GameDatabase.GetCaves().
        /// </summary>
        public int CaveId;

        private void Start()
        {
            var cave = GameDatabase.GetCaves()[CaveId];

            if (GameManager.Instance.Storage.OpenedTempations.Contains(cave.OpenedOnTempation))
            {
                HideSprite.SetActive(false);
                DoorAnimation.SetActive(true);
            }
        }
    }
}
