/*
 * Builds the jail panel with one icon item per jailed sinner and a "count/seats" label. The grid
 * starts from Storage.JailSinners in Start. When OnAddedToJail fires, the new sinner is appended
 * and the label refreshed, so the grid is not rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Limb
{
    public class LatticeInformation : MonoBehaviour
    {
        public Text SeatsCount;
        public GameObject SinnersGrid;

        private GameObject _sinnerItem;

        private void Start()
        {
            // Must load before FillSinnersGrid, because RenderSinnerItem instantiates this prefab.
            _sinnerItem = Resources.Load<GameObject>("Limb/SinnerItem");

            FillSinnersGrid();
            FillInformation();

            GameManager.Instance.OnAddedToJail += sinnerName =>
            {
                RenderSinnerItem(sinnerName);
                FillInformation();
            };
        }

        private void FillInformation()
        {
            SeatsCount.text = GameManager.Instance.Storage.JailSinners.Count + "/" + GameManager.Instance.Storage.JailSeats;
        }

        private void FillSinnersGrid()
        {
            List<string> sinners = GameManager.Instance.Storage.JailSinners;

            foreach (var sinnerName in sinners)
            {
                RenderSinnerItem(sinnerName);
            }
        }

        private void RenderSinnerItem(string sinnerName)
        {
            var item = Instantiate(_sinnerItem);
            // The icon file name is the sinner's StoreName from GameDatabase, not the sinner key.
            var icon = Resources.Load<Sprite>("Sprites/Sinners/" + GameDatabase.GetSinnersData()[sinnerName].StoreName);
            
            // Passing false keeps the prefab's local layout values so the grid layout places it.
            item.transform.SetParent(SinnersGrid.transform, false);
            item.GetComponentInChildren<Image>().sprite = icon;
        }
    }
}
