/*
 * Builds a fixed catalogue of in-app products once, in the constructor: four consumable coin packs
 * and one non-consumable full version. Each product gets a generic id and Android and iOS ids, its
 * rewards and flags, and a price for each of three currency codes. The static id fields feed the
 * constructor. The read-only properties hand out each product object, and Products gathers them
 * into a list for code that needs the whole catalogue. The same instances are returned every time,
 * so a change made to one product through any property is seen by every caller.
 */
using System.Collections.Generic;

public class InAppPurchaseRepository {

    #region Products
    /// <summary>
    /// Each product has a generic id plus Android and iOS variants, all three holding the same
    /// string here. The constructor passes them as separate arguments, so one platform's id can be
    /// changed without touching the others.
    /// </summary>
    public static string PRODUCT_FULL_VERSION_ID = "monstereggs_invasion_full_version";
    public static string PRODUCT_FULL_VERSION_ID_ANDROID = "monstereggs_invasion_full_version";
    public static string PRODUCT_FULL_VERSION_ID_IOS = "monstereggs_invasion_full_version";

    public static string PRODUCT_POUCH_OF_COINS_ID = "monstereggs_invasion_pouch_of_coins";
    public static string PRODUCT_POUCH_OF_COINS_ID_ANDROID = "monstereggs_invasion_pouch_of_coins";
    public static string PRODUCT_POUCH_OF_COINS_ID_IOS = "monstereggs_invasion_pouch_of_coins";

    public static string PRODUCT_BAG_OF_COINS_ID = "monstereggs_invasion_bag_of_coins";
    public static string PRODUCT_BAG_OF_COINS_ID_ANDROID = "monstereggs_invasion_bag_of_coins";
    public static string PRODUCT_BAG_OF_COINS_ID_IOS = "monstereggs_invasion_bag_of_coins";

    public static string PRODUCT_CHEST_OF_COINS_ID = "monstereggs_invasion_chest_of_coins";
    public static string PRODUCT_CHEST_OF_COINS_ID_ANDROID = "monstereggs_invasion_chest_of_coins";
    public static string PRODUCT_CHEST_OF_COINS_ID_IOS = "monstereggs_invasion_chest_of_coins";

    public static string PRODUCT_MOUNTAIN_OF_COINS_ID = "monstereggs_invasion_mountain_of_coins";
    public static string PRODUCT_MOUNTAIN_OF_COINS_ID_ANDROID = "monstereggs_invasion_mountain_of_coins";
    public static string PRODUCT_MOUNTAIN_OF_COINS_ID_IOS = "monstereggs_invasion_mountain_of_coins";

    #endregion

    /// <summary>
    /// Each product is built once in the constructor, and that same instance is returned both by
    /// its property and inside Products.
    /// </summary>
    private InAppProduct pouchOfCoins;
    private InAppProduct bagOfCoins;
    private InAppProduct chestOfCoins;
    private InAppProduct mountainOfCoins;
    private InAppProduct fullVersion;
    private InAppProduct unlockAll;

    public InAppPurchaseRepository()
    {

        // Coin packs use the Unity IAP Consumable type, so they can be bought repeatedly. The
        // pouch, bag and chest packs differ only in Money and prices.
        pouchOfCoins = new InAppProduct(PRODUCT_POUCH_OF_COINS_ID, UnityEngine.Purchasing.ProductType.Consumable, PRODUCT_POUCH_OF_COINS_ID_ANDROID, PRODUCT_POUCH_OF_COINS_ID_IOS);
        pouchOfCoins.Money = 300;
        pouchOfCoins.BombBonus = 0;
        pouchOfCoins.SlowPowerBonus = 0;
        pouchOfCoins.ComboPowerBonus = 0;
        pouchOfCoins.RemoveADV = false;
        pouchOfCoins.UnlockAll = false;
        // AddPrice is called once per currency code, and every product here registers the same
        // three codes. The Europe entry is higher than the United States and United Kingdom
        // entries for every product except the full version.
        pouchOfCoins.AddPrice(IsoCurrencyCode.Europe, 2.99m);
        pouchOfCoins.AddPrice(IsoCurrencyCode.UnitedStates, 1.99m);
        pouchOfCoins.AddPrice(IsoCurrencyCode.UnitedKingdom, 1.99m);

        bagOfCoins = new InAppProduct(PRODUCT_BAG_OF_COINS_ID, UnityEngine.Purchasing.ProductType.Consumable, PRODUCT_BAG_OF_COINS_ID_ANDROID, PRODUCT_BAG_OF_COINS_ID_IOS);
        bagOfCoins.Money = 600;
        bagOfCoins.BombBonus = 0;
        bagOfCoins.SlowPowerBonus = 0;
        bagOfCoins.ComboPowerBonus = 0;
        bagOfCoins.RemoveADV = false;
        bagOfCoins.UnlockAll = false;
        bagOfCoins.AddPrice(IsoCurrencyCode.Europe, 6.99m);
        bagOfCoins.AddPrice(IsoCurrencyCode.UnitedStates, 5.99m);
        bagOfCoins.AddPrice(IsoCurrencyCode.UnitedKingdom, 5.99m);

        chestOfCoins = new InAppProduct(PRODUCT_CHEST_OF_COINS_ID, UnityEngine.Purchasing.ProductType.Consumable, PRODUCT_CHEST_OF_COINS_ID_ANDROID, PRODUCT_CHEST_OF_COINS_ID_IOS);
        chestOfCoins.Money = 1200;
        chestOfCoins.BombBonus = 0;
        chestOfCoins.SlowPowerBonus = 0;
        chestOfCoins.ComboPowerBonus = 0;
        chestOfCoins.RemoveADV = false;
        chestOfCoins.UnlockAll = false;
        chestOfCoins.AddPrice(IsoCurrencyCode.Europe, 10.99m);
        chestOfCoins.AddPrice(IsoCurrencyCode.UnitedStates, 9.99m);
        chestOfCoins.AddPrice(IsoCurrencyCode.UnitedKingdom, 9.99m);

        mountainOfCoins = new InAppProduct(PRODUCT_MOUNTAIN_OF_COINS_ID, UnityEngine.Purchasing.ProductType.Consumable, PRODUCT_MOUNTAIN_OF_COINS_ID_ANDROID, PRODUCT_MOUNTAIN_OF_COINS_ID_IOS);
        // Coins per US dollar rise unevenly across the packs: pouch 300/1.99 ≈ 151, bag 600/5.99 ≈
        // 100, chest 1200/9.99 ≈ 120, mountain 4000/14.99 ≈ 267.
        mountainOfCoins.Money = 4000;
        // This is the only coin pack that also grants 30 of each power-up and sets RemoveADV.
        mountainOfCoins.BombBonus = 30;
        mountainOfCoins.SlowPowerBonus = 30;
        mountainOfCoins.ComboPowerBonus = 30;
        mountainOfCoins.RemoveADV = true;
        mountainOfCoins.UnlockAll = false;
        mountainOfCoins.AddPrice(IsoCurrencyCode.Europe, 15.99m);
        mountainOfCoins.AddPrice(IsoCurrencyCode.UnitedStates, 14.99m);
        mountainOfCoins.AddPrice(IsoCurrencyCode.UnitedKingdom, 14.99m);

        // NonConsumable means the store treats this as a one-time purchase. It grants no coins or
        // power-ups and only sets RemoveADV, with UnlockAll left false.
        fullVersion = new InAppProduct(PRODUCT_FULL_VERSION_ID, UnityEngine.Purchasing.ProductType.NonConsumable, PRODUCT_FULL_VERSION_ID_ANDROID, PRODUCT_FULL_VERSION_ID_IOS);
        fullVersion.Money = 0;
        fullVersion.BombBonus = 0;
        fullVersion.SlowPowerBonus = 0;
        fullVersion.ComboPowerBonus = 0;
        fullVersion.RemoveADV = true;
        fullVersion.UnlockAll = false;
        fullVersion.AddPrice(IsoCurrencyCode.Europe, 2.99m);
        fullVersion.AddPrice(IsoCurrencyCode.UnitedStates, 2.99m);
        fullVersion.AddPrice(IsoCurrencyCode.UnitedKingdom, 2.99m);
    }

    public InAppProduct PouchOfCoins
    {
        get { return pouchOfCoins; }
    }

    public InAppProduct BagOfCoins
    {
        get { return bagOfCoins; }
    }

    public InAppProduct ChestOfCoins
    {
        get { return chestOfCoins; }
    }

    public InAppProduct MountainOfCoins
    {
        get { return mountainOfCoins; }
    }

    public InAppProduct FullVersion
    {
        get { return fullVersion; }
    }

    public List<InAppBaseProduct> Products
    {
        // A new list is built on every read, in the order pouch, bag, chest, mountain, full
        // version. Adding to or removing from it leaves the repository unchanged, but the products
        // inside are the shared instances.
        get { return new List<InAppBaseProduct>() { pouchOfCoins, bagOfCoins, chestOfCoins, mountainOfCoins, fullVersion }; }
    }
}
