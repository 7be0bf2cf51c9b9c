/*
 * Lists purchasable tools and shows each one's damage multiplier. A tool is locked when its cave
 * opens on a later tempation than the player has reached. Buying records the tool, checks the
 * all-tools achievement and flags the angel dialog.
 */
using System.Linq;
using DevilStore;
using Limb;
using UnityEngine;

namespace DevilStore
{
    public class ToolsList : StoreList
    {
        protected override void LoadItems()
        {
            var tools = GameDatabase.GetTools();
            foreach (var tool in tools)
            {
                // Tools costing exactly 10 are never listed.
                if(tool.Value.Cost == 10) continue;
            
                StoreItem storeItem = LoadItem(tool.Key);
                storeItem.Cost = tool.Value.Cost;
                storeItem.Title = Localization.Lang.T[tool.Value.StoreName];
                storeItem.Sprite = Resources.Load<Sprite>("Sprites/Tools/" + tool.Value.StoreName);
            
                storeItem.CoefTag.gameObject.SetActive(true);
                storeItem.CoefTag.text = "x" + tool.Value.DamageCoeficent;
            
                int openOnTempationId = GameDatabase.GetCaves()[tool.Value.CaveId].OpenedOnTempation;
                // Compared with the last entry of OpenedTempations; the lock text names the player
                // level that the cave's tempation requires.
                if (openOnTempationId > GameManager.Instance.Storage.OpenedTempations.Last())
                {
                    storeItem.IsLocked = true;
                    storeItem.LockText = Localization.Lang.T["limb_level"] + " " +
                                         GameDatabase.GetTempationsData()[openOnTempationId].AllowedPlayerLevel;
                }
            }
        }

        protected override bool IsItemBought(string key)
        {
            // A tool counts as bought when its key is in OpenedTools; BuyItem adds it there.
            return GameManager.Instance.Storage.OpenedTools.Contains(key);
        }
        
        protected override void BuyItem(StoreItem item)
        {
            GameManager.Instance.Storage.OpenedTools.Add(item.Key);
            AchievementManager.TryUnlockBuyAllTools();
            
           // Needs an AngelDialog in the scene.
           var angelDialog = FindObjectOfType<AngelDialog>();
            angelDialog.NewTool = true;
        }
    }
}
