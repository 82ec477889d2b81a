/*
 * Registers each key in m_Products with Unity IAP as a non-consumable product, and answers price
 * and buy requests once the store has initialized. OnInitialized keeps the controller and calls
 * Refresh, which restores unlocks from existing receipts. ProcessPurchase and OnPurchaseFailed
 * pass their outcome through Report to the one callback held from the last Buy. A second Buy
 * before the first has an answer replaces that callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the game's unlocks through Unity IAP. Every product the store reports as bought (on start or
/// after a purchase) is unlocked for good in GlobalLocksManager; the caller of Buy is told whether
/// the purchase went through.
/// </summary>
public class UnityPurchasingModule : AdvancedMonoBehaviour, IStoreListener
{
    /// <summary>
    /// The product ids are also the unlock keys that Refresh hands to GlobalLocksManager.
    /// </summary>
    [SerializeField]
    protected List<string> m_Products = new List<string>() { "unlock_all_floors" };

    protected IStoreController m_StoreController;
    protected IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// The callback of the Buy that is waiting for an answer; Report clears it.
    /// </summary>
    protected UnlockResultDelegate m_Result;

    public override void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string l_Key in m_Products)
        {
            builder.AddProduct(l_Key, ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        // Both are set only in OnInitialized, so before that call, or after a failed
        // initialization, prices are empty and buys fail.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public string GetPrice(string key)
    {
        if (!IsInitialized())
        {
            return string.Empty;
        }
        Product l_Product = m_StoreController.products.WithID(key);
        if (l_Product == null)
        {
            return string.Empty;
        }
        return l_Product.metadata.localizedPriceString;
    }

    public void Buy(string key, UnlockResultDelegate d)
    {
        // A store that is not ready, an unknown id and an unavailable product all fail at once,
        // without starting a purchase.
        Product l_Product = IsInitialized() ? m_StoreController.products.WithID(key) : null;
        if (l_Product == null || !l_Product.availableToPurchase)
        {
            if (d != null)
            {
                d(LockEffectType.UnlockUnsucc);
            }
            return;
        }
        // Kept before InitiatePurchase, so Report finds it however soon the store answers.
        m_Result = d;
        m_StoreController.InitiatePurchase(l_Product);
    }

    /// <summary>
    /// Unlocks every product that the store has a receipt for.
    /// </summary>
    public void Refresh()
    {
        if (!IsInitialized() || GlobalLocksManager.Instance == null)
        {
            return;
        }
        foreach (string l_Key in m_Products)
        {
            Product l_Product = m_StoreController.products.WithID(l_Key);
            if (l_Product != null && l_Product.hasReceipt)
            {
                GlobalLocksManager.Instance.Unlock(l_Key);
            }
        }
    }

    public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        // Products that the store already has receipts for are unlocked as soon as the controller
        // is known.
        Refresh();
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Purchasing initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (GlobalLocksManager.Instance != null)
        {
            // The id comes from the store's event, so it is unlocked even when it is not listed in
            // m_Products.
            GlobalLocksManager.Instance.Unlock(args.purchasedProduct.definition.id);
        }
        Report(LockEffectType.UnlockSucc);
        // Complete tells Unity IAP that the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase failed: " + failureReason);
        Report(LockEffectType.UnlockUnsucc);
    }

    protected void Report(LockEffectType result)
    {
        // The callback is taken and cleared before it is called. A callback that starts another
        // Buy therefore keeps the new callback, and a purchase event with no Buy waiting reports
        // to nobody.
        UnlockResultDelegate l_Result = m_Result;
        m_Result = null;
        if (l_Result != null)
        {
            l_Result(result);
        }
    }
}
