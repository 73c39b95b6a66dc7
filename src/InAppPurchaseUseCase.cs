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
    /// The use case's products keyed by ProductId.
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

    /// <summary>
    /// The answer is OnInAppPurchaseSuccess or OnInAppPurchaseFailed; it fails at once when the
    /// store is not initialized.
    /// </summary>
    public void PurchaseProduct(string productId)
    {
        Debug.Log("InAppPurchaseUseCase - Purchase " + productId);
        if (controller == null)
        {
            listener.OnInAppPurchaseFailed(products[productId]);
            return;
        }
        controller.InitiatePurchase(controller.products.WithID(productId));
    }

    /// <summary>
    /// Asks the store for the purchases the player already owns; each one comes back as
    /// OnInAppPurchaseRestored.
    /// </summary>
    public void RestorePurchases()
    {
        if (extensions == null)
        {
            Debug.Log("InAppPurchaseUseCase - RestorePurchases FAILED: not initialized");
            return;
        }

        restoring = true;
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            restoring = false;
            Debug.Log("InAppPurchaseUseCase - RestorePurchases finished: " + result);
        });
    }

    #region IStoreListener

    /// <summary>
    /// Each product takes the store's price; a product the store does not sell keeps none.
    /// </summary>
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
        }

        listener.OnInAppPurchaseInizializedSuccess(new Dictionary<string, InAppBaseProduct>(products));
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("InAppPurchaseUseCase - OnInitializeFailed: " + error);
        listener.OnInAppPurchaseInizializedFailure();
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        InAppBaseProduct product = products[e.purchasedProduct.definition.id];
        if (restoring)
        {
            Debug.Log("InAppPurchaseUseCase - Restored " + product.ProductId);
            listener.OnInAppPurchaseRestored(product);
        }
        else
        {
            Debug.Log("InAppPurchaseUseCase - Purchased " + product.ProductId);
            listener.OnInAppPurchaseSuccess(product);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("InAppPurchaseUseCase - OnPurchaseFailed " + product.definition.id + ": " + failureReason);
        listener.OnInAppPurchaseFailed(products[product.definition.id]);
    }

    #endregion
}
