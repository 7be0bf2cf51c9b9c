/*
 * Sets up Unity IAP with one consumable product per coin pack in GameDatabase and turns each
 * completed purchase into coins. Start begins initialization; Unity IAP then calls OnInitialized,
 * which stores the controller and extension provider in static fields. Prices can be read and
 * purchases started only after that. ProcessPurchase adds the pack's coins, reports them to the
 * leaderboard, saves and refreshes every CoinsText shown.
 */
using System.Collections.Generic;
using Inherits;
using Limb;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a PurchaseManager in a later scene finds the store already initialized and skips
    /// a second Initialize.
    /// </summary>
    private static IStoreController _mStoreController;
    private static IExtensionProvider _mStoreExtensionProvider;

    void Start()
    {
        if (_mStoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        var coinsData = GameDatabase.GetCoinsData();

        foreach (KeyValuePair<string, CoinData> coinData in coinsData)
        {
            // Store product ids come from each pack's IapId; the dictionary keys are not used.
            builder.AddProduct(coinData.Value.IapId, ProductType.Consumable);
        }
        
        UnityPurchasing.Initialize (this, builder);
    }

    private bool IsInitialized()
    {
        return _mStoreController != null && _mStoreExtensionProvider != null;
    }

    public void BuyConsumable(string productId)
    {
        BuyProductId(productId);
    }

    /// <summary>
    /// Returns the store's localized price text, or "n/a" before initialization or for an id the
    /// store does not know.
    /// </summary>
    public string GetPriceMeta(string productId)
    {
        if (!IsInitialized())
        {
            return "n/a";
        }

        Product product = _mStoreController.products.WithID(productId);

        if (product == null)
        {
            return "n/a";
        }

        return product.metadata.localizedPriceString;
    }

    void FillCoinsText()
    {
        var elements = FindObjectsOfType<CoinsText>();

        foreach (var element in elements)
        {
            element.FillText();
        }
    }

    /// <summary>
    /// Failures here are only logged; the result of a started purchase arrives later through
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductId(string productId)
    {
        if (IsInitialized())
        {
            Product product = _mStoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                _mStoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        
        Debug.Log("RestorePurchases started ...");

        // Restoring is attempted only on iOS and macOS players, through the Apple extension; other
        // platforms just log.
        if (
            Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer
        )
        {
            Debug.Log("RestorePurchases started ...");

            IAppleExtensions apple = _mStoreExtensionProvider.GetExtension<IAppleExtensions> ();

            apple.RestoreTransactions ((result) => {

                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        _mStoreController = controller;
        _mStoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Matches the purchased id exactly, with ordinal comparison, against the coin packs and
    /// credits the first match. It returns Complete in every case, including when nothing matches,
    /// so the store treats the transaction as finished.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
    {
        var coinsData = GameDatabase.GetCoinsData();

        foreach (KeyValuePair<string, CoinData> coinData in coinsData)
        {
            if (string.Equals(args.purchasedProduct.definition.id, coinData.Value.IapId, System.StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                GameManager.Instance.AddCoins(coinData.Value.Coins);

                LeaderBoardsManager.SendCoins();
                AchievementManager.TryUnlockCoins();

                GameManager.Instance.Save();
                // Coin labels are refreshed by searching for every active CoinsText, since this
                // manager keeps no reference to them.
                FillCoinsText();
                break;
            }
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
