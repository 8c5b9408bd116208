/*
 * Wraps Unity IAP as a scene singleton: Start builds the product catalog from the UnityIapKey
 * lists plus one fixed id and initializes purchasing, and the store reports back through the
 * IStoreListener methods. BuyConsumable or BuyNonConsumable stores the caller's callbacks, sets
 * IsRequesting and starts a purchase. ProcessPurchase or OnPurchaseFailed later runs those
 * callbacks, logs analytics and clears the flag. The store controller and extensions are static,
 * so they outlive this instance.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class UnityIap : MonoBehaviour, IStoreListener
{
    public static UnityIap Instance;
    /// <summary>
    /// Static, so a later instance after a scene change finds it set and Start skips
    /// initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    private string _curProductId;
    /// <summary>
    /// While true, both Buy methods return without doing anything.
    /// </summary>
    public bool IsRequesting = false;

    public Action OnBuyFailed;
    public Action OnBuyCompleted;
    public Action<string> OnPurchasingComplete;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            this.InitializePurchasing(); 
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var module = StandardPurchasingModule.Instance();
        // Applies only to Unity IAP's fake store, used where no real store is present.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        // Soul entries are registered as consumable; entries with an empty Key are skipped.
        foreach (var keyValues in UnityIapKey.Soul)
        {
            if (keyValues.Key != string.Empty)
            {
                builder.AddProduct(keyValues.Key, ProductType.Consumable);
            }
        }
        
        // Sale, Weapons and Armors entries are all registered as non-consumable.
        foreach (var keyValues in UnityIapKey.Sale)
        {
            if (keyValues.Key != string.Empty)
            {
                builder.AddProduct(keyValues.Key, ProductType.NonConsumable);
            }
        }
        
        foreach (var keyValues in UnityIapKey.Weapons)
        {
            if (keyValues.Key != string.Empty)
            {
                builder.AddProduct(keyValues.Key, ProductType.NonConsumable);
            }
        }
        
        foreach (var keyValues in UnityIapKey.Armors)
        {
            if (keyValues.Key != string.Empty)
            {
                builder.AddProduct(keyValues.Key, ProductType.NonConsumable);
            }
        }

        // Always registered, independent of the lists.
        builder.AddProduct("overdrive.removeads", ProductType.NonConsumable);

        // Initialization completes asynchronously through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Product type comes from the catalog built at initialization, so this method and
    /// BuyNonConsumable behave the same; each request replaces the callbacks of the previous one.
    /// </summary>
    public void BuyConsumable(string id,Action onBuyCompleted = null,Action onBuyFailed = null)
    {
        if (IsRequesting == true)
            return;
        OnBuyCompleted = onBuyCompleted;
        OnBuyFailed = onBuyFailed;
        
        IsRequesting = true;
        BuyProductID(id);
    }

    public void BuyNonConsumable(string id,Action onBuyCompleted = null,Action onBuyFailed = null)
    {
        if (IsRequesting == true)
            return;
        OnBuyCompleted = onBuyCompleted;
        OnBuyFailed = onBuyFailed;
        
        IsRequesting = true;
        BuyProductID(id);
    }

    public void BuySubscription()
    {
    }

    void BuyProductID(string productId)
    {
        _curProductId = productId;
        // The iap event is logged before the initialization and availability checks, so it is
        // logged even when no purchase starts.
        FirebaseAnalytiaManager.Instance.LogEvent("iap",productId, 1);

        
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                // InitiatePurchase below answers later through ProcessPurchase or
                // OnPurchaseFailed.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // asynchronously
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is attempted only in iPhone and macOS players through the Apple extension;
        // restored transactions arrive through ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
        // Reached on both platform branches, clearing IsRequesting without waiting for the restore
        // result.
        IsRequesting = false;
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public string GetLocalPrice(string id)
    {
        // Before initialization this returns an empty string; afterwards id must be in the
        // catalog, since WithID's result is used directly.
        if(m_StoreController!=null) 
            return m_StoreController.products.WithID(id).metadata.localizedPriceString;

        return string.Empty;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        IsRequesting = false;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // OnPurchasingComplete fires for every processed purchase; OnBuyCompleted and the purchase
        // analytics run only when a Buy method supplied a callback.
        OnPurchasingComplete?.Invoke(args.purchasedProduct.definition.id);
        if (OnBuyCompleted != null)
        {
            OnBuyCompleted();
            FirebaseAnalytiaManager.Instance.LogPurchase(args.purchasedProduct.definition.id);
            FirebaseAnalytiaManager.Instance.LogEvent("iap_complete", args.purchasedProduct.definition.id, 1);
        }
        IsRequesting = false;
        // Complete tells the store the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        
        if (OnBuyFailed != null)
        {
            OnBuyFailed();
            // Logs the last requested id, not the failed product's id.
            FirebaseAnalytiaManager.Instance.LogEvent("iap_fail", _curProductId, 1);

        }

        IsRequesting = false;
    }
}
