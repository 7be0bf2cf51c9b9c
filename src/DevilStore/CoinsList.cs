/*
 * Store list of coin packs built from GetCoinsData. Prices come from PurchaseManager's store
 * metadata, and buying passes the pack's IAP id to BuyConsumable.
 */
using Characters;
using Inherits;
using UnityEngine;

namespace DevilStore
{
    public class CoinsList : StoreList
    {
        private PurchaseManager _purchaseManager;

        private void Start()
        {
            _purchaseManager = FindObjectOfType<PurchaseManager>();
        }

        protected override void LoadItems()
        {
            var coinsData = GameDatabase.GetCoinsData();

            foreach (var data in coinsData)
            {
                var storeItem = LoadItem(data.Key);
                // Cost -1 and AlwaysSale, with the coin icon hidden, because the price shown is
                // real money text from PurchaseManager.
                storeItem.Cost = -1;
                storeItem.AlwaysSale = true;
                storeItem.Title = Localization.Lang.T[data.Value.StoreName];
                storeItem.Sprite = Resources.Load<Sprite>("Sprites/Coins/" + data.Value.StoreName);
                storeItem.CoinsIcon.gameObject.SetActive(false);
                storeItem.CostText.text = _purchaseManager.GetPriceMeta(data.Value.IapId);
            }
        }
        protected override bool IsItemBought(string key)
        {
            // Consumable packs never count as bought.
            return false;
        }
        protected override void BuyItem(StoreItem item)
        {
            var iapid = GameDatabase.GetCoinsData()[item.Key].IapId;
            _purchaseManager.BuyConsumable(iapid);
        }
    }
}
