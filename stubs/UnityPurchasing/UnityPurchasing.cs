// Stand-in for Unity IAP (UnityEngine.Purchasing): the configuration builder, the standard module
// and UnityPurchasing.Initialize, which answers OnInitialized at once with a controller holding
// the builder's products. This is a billing stand-in: InitiatePurchase always answers unpaid
// (OnPurchaseFailed with PaymentDeclined); only a test's own call to
// UnityPurchasing.CompletePaymentForTest completes a payment. Restoring finds nothing.

using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule Module = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return Module;
        }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        internal IEnumerable<ProductDefinition> Products
        {
            get { return _products; }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private const string PlaceholderPrice = "$0.99";

        private static StoreController _lastController;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new ProductCollection(builder.Products, PlaceholderPrice);
            if (products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            _lastController = new StoreController(listener, products);
            listener.OnInitialized(_lastController, new ExtensionProvider());
        }

        /// <summary>
        /// FOR TESTS ONLY: stands in for a payment the store has taken. Runs the listener's
        /// ProcessPurchase for the product of the last initialized controller. Nothing in the game
        /// or in the stand-ins calls this.
        /// </summary>
        public static PurchaseProcessingResult CompletePaymentForTest(string productId)
        {
            Product product = _lastController == null ? null : _lastController.products.WithID(productId);
            if (product == null)
            {
                throw new InvalidOperationException("No initialized store product with id " + productId);
            }

            Debug.Log("[Unity IAP] test payment completed: " + productId);
            return _lastController.Listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        private class StoreController : IStoreController
        {
            public StoreController(IStoreListener listener, ProductCollection products)
            {
                Listener = listener;
                this.products = products;
            }

            public IStoreListener Listener { get; private set; }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                Debug.Log("[Unity IAP] purchase declined: " + product.definition.id);
                Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        private class ExtensionProvider : IExtensionProvider
        {
            private readonly IAppleExtensions _apple = new AppleExtensions();

            public T GetExtension<T>() where T : IStoreExtension
            {
                return _apple is T extension ? extension : default(T);
            }
        }

        private class AppleExtensions : IAppleExtensions
        {
            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("[Unity IAP] restore: nothing to restore");
                callback(false);
            }
        }
    }
}
