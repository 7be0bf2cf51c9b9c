/*
 * Lists the current quest's targets, each with a "done / target" count and an icon, and shows its
 * reward. The quest is read from GameDatabase by Storage.CurrentQwestId in Awake, and the items
 * are built once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class QwestPopup : MonoBehaviour
    {
        public Text RewardText;

        public Transform Content;

        private QwestData _qwest;

        private void Awake()
        {
            _qwest = GameDatabase.GetQwestData()[GameManager.Instance.Storage.CurrentQwestId];
        }

        private void Start()
        {
            RewardText.text = _qwest.Reward + "";

            FillItems();
        }

        private void FillItems()
        {
            foreach (var qwest in _qwest.Targets)
            {
                // Target keys start at 1 while QwestThrowedSinners is indexed from 0, so key 1
                // reads index 0.
                var count = GameManager.Instance.Storage.QwestThrowedSinners[qwest.Key - 1];
                // Clamped for display: 7 thrown against a target of 5 shows "5 / 5".
                if (count > qwest.Value) count = qwest.Value;

                var prefab = Instantiate(Resources.Load<GameObject>("Limb/QwestItem"), this.Content, false);

                prefab.GetComponentInChildren<Text>().text = count + " / " + qwest.Value;
                // Each item's icon is named by the target key.
                prefab.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("Sprites/Qwest/" + qwest.Key);
            }
        }
    }
}
