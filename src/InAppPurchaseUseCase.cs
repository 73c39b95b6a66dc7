using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Talks to Unity IAP for the given products and reports every result to the listener.
/// Initialization starts in the constructor, so the listener may be called before it returns.
/// </summary>
public class InAppPurchaseUseCase : IStoreListener
{
    private InAppPurchaseListener listener;

    /// <summary>
    /// The use case's products keyed by ProductId, in the order they were given.
    /// </summary>
    private Dictionary<string, InAppBaseProduct> products = new Dictionary<string, InAppBaseProduct>();

    /// <summary>
    /// Both are null until the store has initialized.
    /// </summary>
    private IStoreController controller;
    private IExtensionProvider extensions;

    /// <summary>
    /// Set while a restore is running: purchases the store hands back meanwhile are restored ones,
    /// not new ones.
    /// </summary>
    private bool restoring = false;

    public InAppPurchaseUseCase(List<InAppBaseProduct> products, InAppPurchaseListener listener)
    {
        this.listener = listener;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (InAppBaseProduct product in products)
        {
            this.products[product.ProductId] = product;
            builder.AddProduct(product.ProductId, product.ProductType, new IDs
            {
                { product.AndroidProductId, GooglePlay.Name },
                { product.IosProductId, AppleAppStore.Name }
            });
        }

        Debug.Log("InAppPurchaseUseCase - Initialize " + this.products.Count + " products");
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return controller != null && extensions != null;
    }

    /// <summary>
    /// The answer is OnInAppPurchaseSuccess or OnInAppPurchaseFailed; it fails at once when the
    /// store is not initialized or the id is not one of the products.
    /// </summary>
    public void PurchaseProduct(string productId)
    {
        InAppBaseProduct product = null;
        if (!products.TryGetValue(productId ?? "", out product))
        {
            Debug.Log("InAppPurchaseUseCase - Purchase " + productId + " FAILED: unknown product");
            NotifyFailed(null);
            return;
        }

        if (!IsInitialized())
        {
            Debug.Log("InAppPurchaseUseCase - Purchase " + productId + " FAILED: not initialized");
            NotifyFailed(product);
            return;
        }

        Product storeProduct = controller.products.WithID(productId);
        if (storeProduct == null || !storeProduct.availableToPurchase)
        {
            Debug.Log("InAppPurchaseUseCase - Purchase " + productId + " FAILED: product not available");
            NotifyFailed(product);
            return;
        }

        Debug.Log("InAppPurchaseUseCase - Purchase " + productId);
        controller.InitiatePurchase(storeProduct);
    }

    /// <summary>
    /// Asks the store for the purchases the player already owns; each one comes back as
    /// OnInAppPurchaseRestored.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("InAppPurchaseUseCase - RestorePurchases FAILED: not initialized");
            return;
        }

        IAppleExtensions apple = extensions.GetExtension<IAppleExtensions>();
        if (apple == null)
        {
            Debug.Log("InAppPurchaseUseCase - RestorePurchases FAILED: not supported");
            return;
        }

        Debug.Log("InAppPurchaseUseCase - RestorePurchases");
        restoring = true;
        apple.RestoreTransactions(result =>
        {
            restoring = false;
            Debug.Log("InAppPurchaseUseCase - RestorePurchases finished: " + result);
        });
    }

    #region IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("InAppPurchaseUseCase - OnInitialized");
        this.controller = controller;
        this.extensions = extensions;

        foreach (InAppBaseProduct product in products.Values)
        {
            Product storeProduct = controller.products.WithID(product.ProductId);
            if (storeProduct != null && storeProduct.availableToPurchase)
            {
                product.SetStorePrice(storeProduct.metadata.localizedPrice,
                    storeProduct.metadata.isoCurrencyCode, storeProduct.metadata.localizedPriceString);
            }
            else
            {
                Debug.Log("InAppPurchaseUseCase - Product not available: " + product.ProductId);
            }
        }

        if (listener != null)
        {
            listener.OnInAppPurchaseInizializedSuccess(new Dictionary<string, InAppBaseProduct>(products));
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("InAppPurchaseUseCase - OnInitializeFailed: " + error);
        if (listener != null)
        {
            listener.OnInAppPurchaseInizializedFailure();
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string productId = e.purchasedProduct.definition.id;
        InAppBaseProduct product = null;
        if (!products.TryGetValue(productId, out product))
        {
            Debug.Log("InAppPurchaseUseCase - ProcessPurchase: unknown product " + productId);
            return PurchaseProcessingResult.Complete;
        }

        if (listener != null)
        {
            if (restoring)
            {
                Debug.Log("InAppPurchaseUseCase - Restored " + productId);
                listener.OnInAppPurchaseRestored(product);
            }
            else
            {
                Debug.Log("InAppPurchaseUseCase - Purchased " + productId);
                listener.OnInAppPurchaseSuccess(product);
            }
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        string productId = product != null ? product.definition.id : "";
        Debug.Log("InAppPurchaseUseCase - OnPurchaseFailed " + productId + ": " + failureReason);

        InAppBaseProduct failed = null;
        products.TryGetValue(productId, out failed);
        NotifyFailed(failed);
    }

    #endregion

    private void NotifyFailed(InAppBaseProduct product)
    {
        if (listener != null)
        {
            listener.OnInAppPurchaseFailed(product);
        }
    }
}
