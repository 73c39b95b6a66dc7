using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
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

    /// <summary>
    /// The number inside a store price string, group and decimal separators included.
    /// </summary>
    private static readonly Regex PriceNumber = new Regex(@"\d(?:[\d.,'\u00A0\u202F ]*\d)?");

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
    /// The listed full price in the store's currency, written like the store's price string (same
    /// currency sign, position and separators). Without a listed price in that currency it is the
    /// store's price string.
    /// </summary>
    public string GetFullPriceString()
    {
        decimal fullPrice;
        if (!TryGetFullPrice(out fullPrice))
        {
            return GetPriceString();
        }

        string pattern = storePriceString ?? "";
        Match number = PriceNumber.Match(pattern);
        if (!number.Success)
        {
            return fullPrice.ToString("0.00", CultureInfo.InvariantCulture) + " " + storeCurrencyCode;
        }

        string formatted = FormatLike(number.Value, fullPrice);
        return pattern.Substring(0, number.Index) + formatted + pattern.Substring(number.Index + number.Length);
    }

    private bool TryGetFullPrice(out decimal fullPrice)
    {
        fullPrice = 0m;
        IsoCurrencyCode currency;
        if (!hasStorePrice || !TryParseCurrency(storeCurrencyCode, out currency))
        {
            return false;
        }
        return prices.TryGetValue(currency, out fullPrice);
    }

    private static bool TryParseCurrency(string isoCode, out IsoCurrencyCode currency)
    {
        switch ((isoCode ?? "").Trim().ToUpperInvariant())
        {
            case "EUR":
                currency = IsoCurrencyCode.Europe;
                return true;
            case "USD":
                currency = IsoCurrencyCode.UnitedStates;
                return true;
            case "GBP":
                currency = IsoCurrencyCode.UnitedKingdom;
                return true;
            default:
                currency = IsoCurrencyCode.Europe;
                return false;
        }
    }

    /// <summary>
    /// Writes price with the separators and number of decimals of sample (a number such as "1.99",
    /// "1,99" or "1.299,00"). A last separator followed by exactly three digits is taken as a
    /// group separator.
    /// </summary>
    private static string FormatLike(string sample, decimal price)
    {
        int decimalIndex = sample.LastIndexOfAny(new char[] { '.', ',' });
        int decimals = 0;
        string decimalSeparator = "";
        if (decimalIndex >= 0)
        {
            int digitsAfter = sample.Length - decimalIndex - 1;
            if (digitsAfter != 3)
            {
                decimals = digitsAfter;
                decimalSeparator = sample[decimalIndex].ToString();
            }
            else
            {
                decimalIndex = -1;
            }
        }

        string groupSeparator = "";
        string integerSample = decimalIndex >= 0 ? sample.Substring(0, decimalIndex) : sample;
        foreach (char c in integerSample)
        {
            if (!char.IsDigit(c))
            {
                groupSeparator = c.ToString();
                break;
            }
        }

        decimal rounded = decimal.Round(price, decimals, System.MidpointRounding.AwayFromZero);
        string plain = rounded.ToString("F" + decimals, CultureInfo.InvariantCulture);
        string integerPart = decimals > 0 ? plain.Substring(0, plain.IndexOf('.')) : plain;
        string fractionPart = decimals > 0 ? plain.Substring(plain.IndexOf('.') + 1) : "";

        StringBuilder result = new StringBuilder();
        for (int i = 0; i < integerPart.Length; i++)
        {
            if (groupSeparator.Length > 0 && i > 0 && (integerPart.Length - i) % 3 == 0)
            {
                result.Append(groupSeparator);
            }
            result.Append(integerPart[i]);
        }
        if (decimals > 0)
        {
            result.Append(decimalSeparator).Append(fractionPart);
        }
        return result.ToString();
    }
}
