using System.Collections.Generic;

/// <summary>
/// Results of InAppPurchaseUseCase: store initialization, purchases and restored purchases.
/// </summary>
public interface InAppPurchaseListener
{
    /// <summary>
    /// productsMap holds every product of the use case, keyed by ProductId; the ones the store
    /// sells carry its price.
    /// </summary>
    void OnInAppPurchaseInizializedSuccess(Dictionary<string, InAppBaseProduct> productsMap);

    void OnInAppPurchaseInizializedFailure();

    void OnInAppPurchaseSuccess(InAppBaseProduct product);

    /// <summary>
    /// product is null when the requested id is not one of the use case's products.
    /// </summary>
    void OnInAppPurchaseFailed(InAppBaseProduct product);

    /// <summary>
    /// Called for each product the store hands back while restoring; no purchase success follows.
    /// </summary>
    void OnInAppPurchaseRestored(InAppBaseProduct product);
}
