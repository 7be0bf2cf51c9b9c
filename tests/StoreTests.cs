/*
 * Drives the store: buying tools, sinners, seats, temptation abilities and coin packs, the alerts
 * on success and failure, and how each tab marks items as locked, buy or bought. Item finds an
 * entry by key, Buy taps its buy button by its 1-based position in Session.Buttons(), and States
 * turns each entry into one of those three words. Restarting with Start shows whether the results
 * were saved.
 */
using System;
using System.Linq;
using DevilStore;
using Firebase.Analytics;
using Host;
using Popups;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class StoreTests : GameTest
    {
        private static StoreItem Item(string key)
        {
            // Single throws if no entry or more than one entry has the key, so a missing or
            // duplicated key fails here.
            return UnityEngine.Object.FindObjectsOfType<StoreItem>().Single(i => i.Key == key);
        }

        private static void Buy(string key)
        {
            Do("tap " + (Array.IndexOf(Session.Buttons(), Item(key).BuyButton) + 1));
        }

        private static string[] States(params string[] keys)
        {
            // The lock icon is checked first, so a locked item reads locked even with a buy
            // button; an open item with no button reads bought.
            return keys.Select(Item).Select(i => i.LockIcon.gameObject.activeSelf ? "locked" : i.BuyButton == null ? "bought" : "buy").ToArray();
        }

        [Fact]
        public void StoreSellsForCoinsOrShowsTheFailAlert()
        {
            Start();
            Storage.Coins = 2000;
            var events = FirebaseAnalytics.Events.Count;
            Do("tap CastleButton");

            // Axes takes 1500 of the 2000 coins, shows the Done alert and logs an
            // ecommerce_purchase named Axes.
            Buy("Tool-Axes");
            Assert.Contains("HeaderLabel: Done!", Texts());
            Assert.Equal(500, Storage.Coins);
            Assert.Equal(new[] {"bought"}, States("Tool-Axes"));
            Assert.Contains(FirebaseAnalytics.Events.Skip(events), e => e.Name == "ecommerce_purchase" && (string) e.ParameterValue == "Axes");

            // The 500 left cannot pay for the skeletons, so exactly one Not enough coins alert
            // opens, and OK closes it.
            Buy("Tool-Skeletons");
            Assert.Contains("HeaderLabel: Not enough coins", Texts());
            Assert.Single(UnityEngine.Object.FindObjectsOfType<AlertPopup>());
            Do("tap OkButton");
            Assert.Null(Find<AlertPopup>());

            // After a restart the coins and the axes remain, and the failed item stays closed.
            Start();
            Assert.Equal(500, Storage.Coins);
            Assert.Contains("Tool-Axes", Storage.OpenedTools);
            Assert.DoesNotContain("Tool-Skeletons", Storage.OpenedTools);
        }

        [Fact]
        public void CoinPacksShowPricesAndOnlyAPaymentAddsCoins()
        {
            Start();
            Do("tap CastleButton");
            Do("tap CoinsTab");
            // All four packs show the store's $0.99 price text.
            Assert.Equal(4, Texts().Count(t => t == "CostText: $0.99"));

            // Tapping a pack adds nothing; the 5000 coins arrive when the payment completes, and
            // they are saved.
            Buy("pack_5000");
            Assert.Equal(400, Storage.Coins);
            UnityPurchasing.CompletePaymentForTest("com.example.devils.coins_5000");
            Assert.Contains("CoinsText: 5400", Texts());
            Start();
            Assert.Equal(5400, Storage.Coins);

            Do("tap CastleButton");
            // Restore logs that it is unsupported here; with the platform set to iPhone,
            // RestorePurchases runs and logs its result.
            Assert.Contains("Not supported on this platform", Log(() => Do("tap RestoreButton")));
            var store = Find<PurchaseManager>();
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.Contains("RestorePurchases continuing: False", Log(store.RestorePurchases));
        }

        [Fact]
        public void EachTabLocksAndMarksBoughtItemsByTheProgress()
        {
            Start();
            Storage.OpenedTempations.Add(2);
            Storage.OpenedTools.Add("Tool-Axes");
            Storage.OpenedSinners.Add("Sinner-Odysseus");
            Storage.JailSeats = 15;
            // Ability keys read "Ability-<seconds>|<temptation>", and the stored value is the
            // seconds already bought for that temptation.
            Storage.OpenedTempAbilites[1] = 25;
            Storage.OpenedTempAbilites[2] = 35;
            Do("tap CastleButton");
            Do("tap ToolsTab");
            Assert.Equal(new[] {"bought", "buy", "locked", "locked"}, States("Tool-Axes", "Tool-Skeletons", "Tool-Grater", "Tool-Two-Axes"));
            Assert.Equal("Level 10", Item("Tool-Grater").LockIcon.GetComponentInChildren<UnityEngine.UI.Text>().text);

            Do("tap SinnersTab");
            Assert.Equal(new[] {"bought", "buy", "buy", "locked"}, States("Sinner-Odysseus", "Sinner-Inquisitor", "Sinner-Nikolo", "Sinner-Dmitry"));

            Do("tap JailSeatsTab");
            Assert.Equal(new[] {"bought", "buy", "locked"}, States("Seat-15", "Seat-20", "Seat-25"));

            Do("tap TempationsTab");
            // With 25 bought for temptation 1, 15 is for sale and 5 is locked behind it;
            // temptation 2 stands at 35, so its 25 is for sale; temptation 3 is not open.
            Assert.Equal(new[] {"bought", "buy", "locked", "buy", "locked", "locked"},
                States("Ability-25|1", "Ability-15|1", "Ability-5|1", "Ability-25|2", "Ability-15|2", "Ability-25|3"));

            Do("tap CoinsTab");
            Assert.Equal(new[] {"buy", "buy"}, States("pack_5000", "pack_120000"));
        }

        [Fact]
        public void TemptationTimeIsKeyedByAbilityAndTemptationAndCostsHalfTheProductPerTemptation()
        {
            Start();
            Storage.Coins = 1500;
            Storage.OpenedTempAbilites[1] = 25;
            Storage.OpenedTempAbilites[2] = 35;
            Do("tap CastleButton");
            Do("tap TempationsTab");
            // Ability cost x temptation id / 2: 500 x 1, 1000 x 2, 1500 x 3.
            Assert.Equal(new[] {"250", "1000", "2250"}, new[] {"Ability-25|1", "Ability-15|2", "Ability-5|3"}.Select(k => Item(k).CostText.text));

            Buy("Ability-15|1");
            Assert.Equal(1000, Storage.Coins);
            // 15 for temptation 1 costs 1000 x 1 / 2 = 500, leaving 1000; it also sets the current
            // jail time, and 25 now reads bought.
            Assert.Equal(15, Storage.OpenedTempAbilites[1]);
            Assert.Equal(15, Storage.JailAddTime);
            Assert.Equal(new[] {"bought", "bought", "buy"}, States("Ability-25|1", "Ability-15|1", "Ability-5|1"));

            // Bought for another temptation: the current one's jail time stays.
            Buy("Ability-25|2");
            Assert.Equal(25, Storage.OpenedTempAbilites[2]);
            Assert.Equal(15, Storage.JailAddTime);
        }

        [Fact]
        public void AnUnpaidPurchaseLeavesEverythingAsItWas()
        {
            Start();
            Do("tap CastleButton");
            Do("tap CoinsTab");
            var tools = Storage.OpenedTools.Count;
            var sinners = Storage.OpenedSinners.Count;
            // Each pack tap starts a purchase that is never paid.
            foreach (var pack in new[] {"pack_5000", "pack_15000", "pack_40000", "pack_120000"}) Buy(pack);

            // Nothing changes, no alert opens and every pack stays for sale, even after a restart.
            Assert.Equal(400, Storage.Coins);
            Assert.Equal(tools, Storage.OpenedTools.Count);
            Assert.Equal(sinners, Storage.OpenedSinners.Count);
            Assert.Null(Find<AlertPopup>());
            Assert.Equal(new[] {"buy", "buy", "buy", "buy"}, States("pack_5000", "pack_15000", "pack_40000", "pack_120000"));
            Start();
            Assert.Equal(400, Storage.Coins);
        }
    }
}
