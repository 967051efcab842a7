// Stand-in for Unity IAP billing; it never charges, and every purchase is answered unpaid.
using System;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }
    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { AppNotKnown, PurchasingUnavailable, NoProductsAvailable }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class IDs { }

    public class ProductDefinition
    {
        public readonly string id;

        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class ConfigurationBuilder
    {
        public readonly HashSet<ProductDefinition> products = new HashSet<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.RemoveWhere(p => p.id == id);
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product item, PurchaseFailureReason r);
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        static Store store;

        /// <summary>
        /// Here the callbacks run before Initialize returns; in Unity IAP they arrive
        /// asynchronously after the store replies.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            store = new Store(listener, builder.products);
            listener.OnInitialized(store, store);
        }

        internal static PurchaseProcessingResult TestPay(string productId)
        {
            if (store == null) throw new InvalidOperationException("UnityPurchasing is not initialized");
            return store.Pay(productId);
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
            bool anyPaid;

            public Store(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
            {
                this.listener = listener;
                foreach (var d in definitions) products[d.id] = new Product(d);
            }

            /// <summary>
            /// Here known products are always declined and unknown ids are reported unavailable, at
            /// once. Unity IAP instead starts the store's payment flow and reports the result
            /// later.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                if (products.TryGetValue(productId ?? "", out var product))
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                else
                    listener.OnPurchaseFailed(new Product(new ProductDefinition(productId)), PurchaseFailureReason.ProductUnavailable);
            }

            public T GetExtension<T>() { return this is T extension ? extension : default; }

            /// <summary>
            /// The flag here only says whether Pay has run; in Unity's Apple extension it says
            /// whether the restore request succeeded.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { callback?.Invoke(anyPaid); }

            public PurchaseProcessingResult Pay(string productId)
            {
                if (!products.TryGetValue(productId ?? "", out var product))
                    throw new ArgumentException("Unknown product: " + productId);
                product.receipt = "stand-in-receipt:" + Guid.NewGuid().ToString("N");
                anyPaid = true;
                return listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
