/*
 * Store list of jail capacity tiers. A tier counts as bought when its seat count is at most the
 * player's JailSeats. Buying sets JailSeats to that tier's count, redraws the grid, and unlocks an
 * achievement at 30 seats.
 */
using Characters;
using Inherits;
using UnityEngine;
using Localization;

namespace DevilStore
{
    public class JailSeatsList : StoreList
    {
        protected override void LoadItems()
        {
            var jailSeats = GameDatabase.GetJailSeats();
            var playerSeats = GameManager.Instance.Storage.JailSeats;

            foreach (var data in jailSeats)
            {
                var storeItem = LoadItem(data.Key);

                storeItem.Cost = data.Value.Cost;
                storeItem.Title = Lang.T[data.Value.StoreName];
                storeItem.Sprite = Resources.Load<Sprite>("Sprites/JailSeats/" + data.Value.StoreName);
                // Locks tiers more than 5 seats above the current capacity. With 10 seats, a
                // 20-seat tier locks (10 > 5) but a 15-seat tier does not.
                if (GameDatabase.GetJailSeats()[data.Key].Seats - playerSeats > 5)
                {
                    storeItem.IsLocked = true;
                }
            }
        }
        protected override bool IsItemBought(string key)
        {
            return GameDatabase.GetJailSeats()[key].Seats <= GameManager.Instance.Storage.JailSeats;
        }
        protected override void BuyItem(StoreItem item)
        {
            JailSeatsData jailSeatsData = GameDatabase.GetJailSeats()[item.Key];
            // Assigns rather than adds, so the bought tier becomes the capacity.
            GameManager.Instance.Storage.JailSeats = jailSeatsData.Seats;
            FindObjectOfType<JailSeatsList>().FillGrid(0);
            if (jailSeatsData.Seats == 30)
            {
                AchievementManager.UnlockCageOn30();
            }
        }
    }
}
