using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Purchasing;

/// <summary>
/// Store product with its ids, the full prices listed by the game per currency and, once the store
/// has answered, the store's own price.
/// </summary>
public class InAppBaseProduct
{
    protected string productId;
    protected ProductType productType;
    protected string androidProductId;
    protected string iosProductId;

    /// <summary>
    /// Full (not discounted) price per currency, as listed by the game.
    /// </summary>
    protected Dictionary<IsoCurrencyCode, decimal> prices = new Dictionary<IsoCurrencyCode, decimal>();

    /// <summary>
    /// The store's answer; hasStorePrice stays false until SetStorePrice is called.
    /// </summary>
    protected bool hasStorePrice;
    protected decimal storePrice;
    protected string storeCurrencyCode;
    protected string storePriceString;

    public InAppBaseProduct(string productId, ProductType productType, string androidProductId, string iosProductId)
    {
        this.productId = productId;
        this.productType = productType;
        this.androidProductId = androidProductId;
        this.iosProductId = iosProductId;
    }

    public string ProductId
    {
        get { return productId; }
    }

    public ProductType ProductType
    {
        get { return productType; }
    }

    public string AndroidProductId
    {
        get { return androidProductId; }
    }

    public string IosProductId
    {
        get { return iosProductId; }
    }

    /// <summary>
    /// Lists the full price in one currency; adding the same currency again replaces it.
    /// </summary>
    public void AddPrice(IsoCurrencyCode currency, decimal price)
    {
        prices[currency] = price;
    }

    /// <summary>
    /// Keeps the store's localized price, its ISO 4217 code (e.g. "EUR") and its price string.
    /// </summary>
    public void SetStorePrice(decimal price, string isoCurrencyCode, string priceString)
    {
        hasStorePrice = true;
        storePrice = price;
        storeCurrencyCode = isoCurrencyCode;
        storePriceString = priceString;
    }

    /// <summary>
    /// True when the game lists a full price in the store's currency and it is above the store's
    /// price. Always false before the store has answered.
    /// </summary>
    public bool IsSale()
    {
        decimal fullPrice;
        return TryGetFullPrice(out fullPrice) && fullPrice > storePrice;
    }

    /// <summary>
    /// The store's price string, e.g. "€1.99"; empty before the store has answered.
    /// </summary>
    public string GetPriceString()
    {
        return storePriceString ?? "";
    }

    /// <summary>
    /// The listed full price in the store's currency, e.g. "€2.99". Without a listed price in that
    /// currency it is the store's price string.
    /// </summary>
    public string GetFullPriceString()
    {
        decimal fullPrice;
        if (!TryGetFullPrice(out fullPrice))
        {
            return GetPriceString();
        }
        return Currencies[storeCurrencyCode].Value + fullPrice.ToString("0.00", CultureInfo.InvariantCulture);
    }

    private bool TryGetFullPrice(out decimal fullPrice)
    {
        fullPrice = 0m;
        return hasStorePrice && Currencies.ContainsKey(storeCurrencyCode ?? "")
            && prices.TryGetValue(Currencies[storeCurrencyCode].Key, out fullPrice);
    }

    /// <summary>
    /// The game's currencies by ISO 4217 code, with their signs.
    /// </summary>
    private static readonly Dictionary<string, KeyValuePair<IsoCurrencyCode, string>> Currencies = new Dictionary<string, KeyValuePair<IsoCurrencyCode, string>>()
    {
        { "EUR", new KeyValuePair<IsoCurrencyCode, string>(IsoCurrencyCode.Europe, "€") },
        { "USD", new KeyValuePair<IsoCurrencyCode, string>(IsoCurrencyCode.UnitedStates, "$") },
        { "GBP", new KeyValuePair<IsoCurrencyCode, string>(IsoCurrencyCode.UnitedKingdom, "£") },
    };
}
