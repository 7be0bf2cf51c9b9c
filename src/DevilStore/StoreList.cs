/*
 * Base class for the store tabs. FillGrid empties the grid, lets a subclass add items through
 * LoadItem, then scrolls the grid into place. Each item's buy button runs TryBuying, which checks
 * coins, charges the cost and calls the subclass's BuyItem. It then saves the game and logs the
 * purchase to analytics.
 */
using System.Collections;
using DG.Tweening;
using QuickEngine.Extensions;
using UnityEngine;

namespace DevilStore
{
    public class StoreList : MonoBehaviour
    {
        public GameObject ShopGrid;


        public void FillGrid(float scrollToY = 0)
        {
            ClearGrid();
            LoadItems();
            StartCoroutine(RealignGrid(scrollToY));
        }

        protected virtual void LoadItems()
        {
            
        }

        /// <summary>
        /// Instantiates the StoreItem prefab under the grid; IsBought comes from the subclass's
        /// IsItemBought, and the base class answers true for every key.
        /// </summary>
        protected StoreItem LoadItem(string key)
        {
            GameObject itemObject = Instantiate(Resources.Load<GameObject>("Store/StoreItem"));
            StoreItem shopItem = itemObject.GetComponent<StoreItem>();
            itemObject.transform.SetParent(ShopGrid.transform, false);

            shopItem.Key = key;
            shopItem.IsBought = IsItemBought(key);
            shopItem.BuyButton.onClick.AddListener(() => TryBuying(shopItem));
            return shopItem;
        }

        protected void ClearGrid()
        {
            foreach (Transform child in ShopGrid.transform)
            {
                Destroy(child.gameObject);
            }
        }

        private IEnumerator RealignGrid(float scrollToY)
        {   
            RectTransform rt = ShopGrid.GetComponent<RectTransform>();
            // Waits one frame so the layout can size the grid with its new children before its
            // height is read.
            yield return null; 
            Vector2 p = rt.anchoredPosition; 
            p.y = -rt.GetHeight()/2; // a child gets set towards top edge of parent. 
            // A nonzero target, such as the position saved before a refill, is set at once;
            // otherwise the grid animates over half a second to minus half its height.
            if (Mathf.Abs(scrollToY) > .1f)
                rt.anchoredPosition = rt.anchoredPosition.SetY(scrollToY);
            else
                rt.DOAnchorPosY(p.y, .5f);
            
        }
        
        protected void TryBuying(StoreItem item)
        {
            // A cost of -1 always passes, since subtracting it adds one coin; such items are
            // neither charged nor marked bought but still reach BuyItem. With 50 coins and cost 80
            // the result is -30, so the purchase fails.
            var isEnoughMoney = GameManager.Instance.Storage.Coins - item.Cost >= 0;
            if (!isEnoughMoney)
            {
                SoundManager.Instance.PlayBuyFailedSound();
                BuyFailedInformer();
                return;
            }
            
            if (item.Cost != -1)
            {
                SoundManager.Instance.PlayBuySound();
                BuySuccessedInformer();
                GameManager.Instance.ReduceCoins(item.Cost);
                item.SetBouht();
            }
            
            BuyItem(item);

            GameManager.Instance.Save();

            FirebaseManager.Instance.LogProductBuy(item.Title);
        }
        
        protected virtual bool IsItemBought(string key)
        {
            return true;
        }
        protected virtual void BuyItem(StoreItem item)
        {
            
        }
        
        protected void BuySuccessedInformer()
        {
            PopupManager.Alert(ShopGrid.transform.parent, Localization.Lang.T["limb_store_success_header"],  Localization.Lang.T["limb_store_success_text"],string.Empty);
        }
        protected void BuyFailedInformer()
        {
            PopupManager.Alert(ShopGrid.transform.parent, Localization.Lang.T["limb_store_fail_header"],  Localization.Lang.T["limb_store_fail_text"],string.Empty);
        }
    }
}
