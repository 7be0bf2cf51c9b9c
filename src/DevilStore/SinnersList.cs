/*
 * Store list of sinner types marked ForSale, each tagged with its coin and score rewards. An item
 * is locked while its temptation is beyond the last opened one. Buying adds the key to
 * OpenedSinners, and also to SinnersToSpawn when the sinner belongs to the current temptation. A
 * buy-all-sinners achievement is checked after each purchase.
 */
using System.Linq;
using Characters;
using Inherits;
using UnityEngine;
using Tutorials;

namespace DevilStore
{
    public class SinnersList : StoreList
    {
        protected override void LoadItems()
        {
            var sinners = GameDatabase.GetSinnersData();

            foreach (var data in sinners)
            {
                if (data.Value.ForSale == false)
                {
                    continue;
                }

                var storeItem = LoadItem(data.Key);

                storeItem.Cost = data.Value.Cost;
                storeItem.Title = Localization.Lang.T[data.Value.StoreName];
                storeItem.Sprite = Resources.Load<Sprite>("Sprites/Sinners/" + data.Value.StoreName);
                storeItem.CoinsTag.gameObject.SetActive(true);
                storeItem.CoinsTag.text = "+" + data.Value.CoinsCost;
                storeItem.ScoresTag.gameObject.SetActive(true);
                storeItem.ScoresTag.text = "+" + data.Value.ScoresCost;

                // During the tutorial, this item's buy button is handed to LimbManager.
                if (data.Key == "Sinner-Odysseus" && GameManager.Instance.Storage.NeedTutorial)
                {
                    FindObjectOfType<LimbManager>().OddeseyButton = storeItem.BuyButton;
                }

                // Compares against the last entry of OpenedTempations, which must be non-empty
                // since Last throws on an empty sequence. The lock text shows the player level
                // that allows the sinner's temptation.
                if (data.Value.TempationId > GameManager.Instance.Storage.OpenedTempations.Last())
                {
                    storeItem.IsLocked = true;
                    storeItem.LockText = Localization.Lang.T["limb_level"] + " " + GameDatabase.GetTempationsData()[data.Value.TempationId].AllowedPlayerLevel;
                }
            }
        }
        protected override bool IsItemBought(string key)
        {
            return GameManager.Instance.Storage.OpenedSinners.Contains(key);
        }
        protected override void BuyItem(StoreItem item)
        {
            GameManager.Instance.Storage.OpenedSinners.Add(item.Key);

            var sinnerData = GameDatabase.GetSinnersData()[item.Key];
            // Only sinners from the current temptation are queued for spawning right away.
            if (sinnerData.TempationId == GameManager.Instance.Storage.CurrentTempationId)
            {
                GameManager.Instance.Storage.SinnersToSpawn.Add(item.Key);
            }
            AchievementManager.TryUnlockBuyAllSinners();
        }
    }
}
