// Stand-in for the engine's in-app purchasing (UnityEngine.Purchasing): no store is here, so every purchase is declined.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
    public interface IStoreExtension { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum FakeStoreUIMode { StandardUser }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class ProductMetadata { public string localizedPriceString = ""; }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
        public Product(string id, ProductType type) { definition = new ProductDefinition { id = id, storeSpecificId = id }; }
    }

    public class ProductCollection
    {
        readonly List<Product> list;
        internal ProductCollection(List<Product> list) { this.list = list; }
        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static StandardPurchasingModule instance;
        public FakeStoreUIMode useFakeStoreUIMode;
        public static StandardPurchasingModule Instance() { return instance ?? (instance = new StandardPurchasingModule()); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (products.Find(p => p.definition.id == id) == null) products.Add(new Product(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            DecliningStore store = new DecliningStore(listener, new ProductCollection(new List<Product>(builder.products)));
            // OnInitialized is called synchronously inside Initialize here, before it returns,
            // while Unity IAP reports initialization later and asynchronously.
            listener.OnInitialized(store, store);
        }
    }

    class DecliningStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }
        public DecliningStore(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("store: purchase of " + product.definition.id + " declined (no store here)");
            // Every purchase fails at once with PaymentDeclined, and ProcessPurchase is never
            // called; the real controller hands the purchase to a store.
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }
        /// <summary>
        /// Always reports false without contacting any store, unlike Unity IAP, which asks the App
        /// Store to restore past purchases.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) { Debug.Log("store: restore found nothing (no store here)"); callback?.Invoke(false); }
    }
}
