/*
 * Lists one store item for each pairing of a tempation with a tempation ability, keyed as the
 * ability key, a bar, then the tempation key. How each item shows depends on the added time stored
 * for its tempation in OpenedTempAbilites. Buying stores the ability's added time there and
 * updates the jail time for the current tempation. It then rebuilds the list at the same scroll
 * position.
 */
using System.Linq;
using Limb;
using QuickEngine.Extensions;
using Tutorials;
using UnityEngine;

namespace DevilStore
{
    public class TempationsList : StoreList
    {
        

        protected override void LoadItems()
        {
            var tempationAbilities = GameDatabase.GetTempationAbilities();
            var tempationsData = GameDatabase.GetTempationsData();
            
            var openedAbilities = GameManager.Instance.Storage.OpenedTempAbilites;

            foreach (var tempation in tempationsData)
            {
                foreach (var ability in tempationAbilities)
                {
                    StoreItem storeItem = LoadItem(ability.Key + "|" + tempation.Key);
                    // Integer arithmetic: ability cost 300 on tempation 3 gives 450, and cost 5 on
                    // tempation 1 gives 2.
                    storeItem.Cost = ability.Value.Cost * tempation.Key / 2;
                    storeItem.Title = Localization.Lang.T[ability.Value.StoreName];
                    storeItem.Sprite = Resources.Load<Sprite>("Sprites/TempAbilities/" + ability.Value.StoreName + "_" + tempation.Value.StoreName);

                    // During the tutorial, the buy button of Ability-25 on tempation 1 is handed
                    // to the tutorial manager.
                    if (storeItem.Key == "Ability-25|1" && GameManager.Instance.Storage.NeedTutorial)
                    {
                        FindObjectOfType<Tutorials.LimbManager>().TemptaionTimeButton = storeItem.BuyButton;
                    }
                    
                    int openedAddedTime;
                    
                    if (openedAbilities.TryGetValue(tempation.Key, out openedAddedTime))
                    {
                        // Locked when the stored time exceeds this ability's time by more than 10:
                        // a stored 40 locks an ability of 25 (difference 15) but not one of 30
                        // (difference 10). A tempation with no stored time locks all of its
                        // abilities.
                        if(openedAddedTime - ability.Value.AddedTime > 10)
                          storeItem.IsLocked = true;
                    }
                    else
                    {
                        storeItem.IsLocked = true;
                    }
                        
                }
            }
        }

        protected override bool IsItemBought(string key)
        {
            var openedAbilities = GameManager.Instance.Storage.OpenedTempAbilites;
            
            int tepmationId = GetTempationIdFromKey(key);
            string abilityNameKey = GetAbilityFromKey(key);
            int openedAmount;
                        
            if (openedAbilities.TryGetValue(tepmationId, out openedAmount))
            {
                var abilityMaxTime = GameDatabase.GetTempationAbilities()[abilityNameKey].AddedTime;
                // Every ability whose time is at or above the stored time counts as bought.
                return abilityMaxTime >= openedAmount;
            }
            
            return false;        }

        protected override void BuyItem(StoreItem item)
        {
            int tepmationId = GetTempationIdFromKey(item.Key);
            string abilityNameKey = GetAbilityFromKey(item.Key);
            
            var addedTime = GameDatabase.GetTempationAbilities()[abilityNameKey].AddedTime;
            
            GameManager.Instance.Storage.OpenedTempAbilites[tepmationId] = addedTime;
            // Reads the current tempation's entry with the indexer, so that entry must exist.
            GameManager.Instance.Storage.JailAddTime = GameManager.Instance.Storage.OpenedTempAbilites[GameManager.Instance.Storage.CurrentTempationId];
            
            
            var currentScroll = ShopGrid.GetComponent<RectTransform>().anchoredPosition.y;
            FindObjectOfType<TempationsList>().FillGrid(currentScroll);
        }

        private int GetTempationIdFromKey(string key)
        {
            return int.Parse(key.Split('|').Last());
        }

        private string GetAbilityFromKey(string key)
        {
            return key.Split('|').First();
        }
    }
}
