/*
 * Drives the store scene through GameRun scripts and checks what it shows and saves: top bar
 * counts, power-up packs, life prices up to ten lives, in-app prices and sales, restore on iPhone,
 * purchases that pay out only when approved, and returning to the scene that opened the shop.
 * OpenStore seeds coins and lives before the game starts, presses a main-menu button and waits 2.5
 * s for the store. TestStore steers the in-app store: failed initialization, owned products, and
 * approval of the next purchase. The last test checks InAppBaseProduct on its own, without a
 * running game.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Path prefixes for the store root and its lives and coins panels. Widget names are appended
    /// to them.
    /// </summary>
    private const string Store = "StoreController/";
    private const string Lives = "StoreController/livesPanelController/";
    private const string Coins = "StoreController/coinsPanelController/";

    /// <summary>A run whose player has these coins and lives, with the Store open from Main by that button.</summary>
    private static GameRun OpenStore(int coins, int lives, string button = "ActionOpenShop", string platform = "Android")
    {
        // The seeding runs before the game starts, so the store opens with these values. The
        // platform defaults to Android.
        var run = new GameRun(() =>
        {
            PlayerPrefs.SetInt("player_coins", coins);
            PlayerPrefs.SetInt("player_life", lives);
        }, platform);
        // The button chooses the panel the store scrolls to. The caller owns the returned run and
        // disposes it with using.
        run.Run("call MainController." + button, "wait 2.5");
        return run;
    }

    [Fact]
    public void StoreShowsTheTopBarPacksAndLivesAndScrollsToTheAskedPanel()
    {
        using (var run = OpenStore(70, 3, "ActionOpenShopLifePanel"))
        {
            Assert.Equal("70", run.Text(Store + "playerMoneyTextGO"));
            // No bomb count is seeded, yet the top bar shows 10.
            Assert.Equal("10", run.Text(Store + "playerBombTextGO"));
            Assert.Equal("3", run.Text(Store + "playerLivesTextGO"));
            Assert.Equal("x30", run.Text(Store + "powerUpsPanelController/bombBigSizeText"));
            // With 70 coins the small bomb pack, which costs 50 in the next test, can be bought,
            // but the big pack cannot.
            Assert.True(run.Shown(Store + "powerUpsPanelController/bombSmallButtonEnabledGO"));
            Assert.True(run.Shown(Store + "powerUpsPanelController/bombBigButtonDisabledGO"));
            Assert.Equal("3/10", run.Text(Lives + "livesStatusText"));
            // The fourth life costs 2000, more than the 70 coins held, so the price shows as
            // unavailable and the buy button is hidden.
            Assert.Equal("2000", run.Text(Lives + "priceUnavailableText"));
            Assert.False(run.Shown(Lives + "buyButton"));
            // The lives panel sits 2200 down a 5332 tall content in a 1920 tall viewport.
            Assert.Equal(1 - 2200f / (5332 - 1920), run.Find<ScrollRect>().verticalNormalizedPosition, 2);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void BuyingPowerUpsSpendsCoinsAddsItemsAndSyncs()
    {
        // With 60 coins, the small bomb pack costs 50 for 10 bombs. That leaves 10 coins and 20
        // bombs.
        using (var run = OpenStore(60, 1))
        {
            run.Run("call StoreController.BuyBombSmallAction", "wait 1");
            Assert.Equal("50", run.Text(Store + "buyPowerUpsDialog/priceText"));
            Assert.Equal("x10", run.Text(Store + "buyPowerUpsDialog/bombImage/NumText"));
            run.Run("call StoreController.BuyPowerUpsAction", "wait 1");
            Assert.False(run.Shown(Store + "buyPowerUpsDialog"));
            Assert.Equal(10, PlayerPrefs.GetInt("player_coins"));
            Assert.Equal(20, PlayerPrefs.GetInt("player_bomb"));
            Assert.Equal("10", run.Text(Store + "playerMoneyTextGO"));
            Assert.Equal("20", run.Text(Store + "playerBombTextGO"));
            // With 10 coins left, the small slow-power pack shows as disabled.
            Assert.True(run.Shown(Store + "powerUpsPanelController/slowPowerSmallButtonDisabledGO"));
            // The "0" default is returned only if the key is absent. A stored time shows the
            // purchase was stamped for cloud sync.
            Assert.NotEqual("0", PlayerPrefs.GetString("playfab_last_update", "0"));

            run.Run("call StoreController.BuySlowPowerSmallAction", "wait 1");
            // The unaffordable pack opens the no-coins dialog instead of the buy dialog and
            // charges nothing.
            Assert.True(run.Shown(Store + "noCoinsDialog"));
            Assert.False(run.Shown(Store + "buyPowerUpsDialog"));
            Assert.Equal(10, PlayerPrefs.GetInt("player_coins"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void BuyingALifeChargesTheTablePriceAndAddsOne()
    {
        // With 3 lives the fourth costs 2000, so 2000 coins end at 0. The next life is then priced
        // at 2500.
        using (var run = OpenStore(2000, 3, "ActionOpenShopLifePanel"))
        {
            run.Run("call StoreController.BuyLifeCheckAction", "wait 1");
            Assert.Equal("2000", run.Text(Store + "buyLifeDialog/priceText"));
            run.Run("call StoreController.BuyLifeAction", "wait 1");
            Assert.False(run.Shown(Store + "buyLifeDialog"));
            Assert.Equal(0, PlayerPrefs.GetInt("player_coins"));
            Assert.Equal(4, PlayerPrefs.GetInt("player_life"));
            Assert.Equal("4/10", run.Text(Lives + "livesStatusText"));
            Assert.Equal("2500", run.Text(Lives + "priceUnavailableText"));
            Assert.Equal("4", run.Text(Store + "playerLivesTextGO"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void InAppCatalogueShowsStorePricesAndSalesOrTheInitializationError()
    {
        using (var run = OpenStore(20, 1, "ActionOpenShopCoinsPanel"))
        {
            Assert.Equal("300", run.Text(Coins + "pouchOfCoinsAmount"));
            // The pouch is on sale: a store price of €1.99 against a listed €2.99 shows the sale
            // button and hides the plain one. The bag is not on sale and shows its plain button.
            Assert.True(run.Shown(Coins + "pouchOfCoinsSaleButton"));
            Assert.False(run.Shown(Coins + "pouchOfCoinsButton"));
            Assert.Equal("€1.99", run.Text(Coins + "pouchOfCoinsSalePrice"));
            Assert.Equal("€2.99", run.Text(Coins + "pouchOfCoinsOriginalPrice"));
            Assert.True(run.Shown(Coins + "bagOfCoinsButton"));
            Assert.Equal("€6.99", run.Text(Coins + "bagOfCoinsPrice"));
            Assert.Equal("€15.99", run.Text(Store + "megaPackPanelController/priceText"));
            Assert.Equal("x30", run.Text(Store + "megaPackPanelController/bombText"));
            Assert.Equal("€2.99", run.Text(Store + "fullVersionPanelController/priceText"));
            Assert.False(run.Shown(Coins + "loading"));
            Assert.Empty(Engine.Exceptions);
        }
        // This run opens the store directly because the setup also sets TestStore to fail
        // initialization.
        using (var run = new GameRun(() => TestStore.FailInitialization = true))
        {
            run.Run("call MainController.ActionOpenShop", "wait 2.5");
            // Every in-app panel reports the same error, the pouch panel is hidden, and the
            // loading view closes.
            Assert.StartsWith("In App purchase not enabled", run.Text(Coins + "errorMessageText"));
            Assert.StartsWith("In App purchase not enabled", run.Text(Store + "megaPackPanelController/errorMessage"));
            Assert.StartsWith("In App purchase not enabled", run.Text(Store + "fullVersionPanelController/errorMessageText"));
            Assert.False(run.Shown(Coins + "pouchOfCoinsPanel"));
            Assert.False(run.Shown(Coins + "loading"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void RestoreOnIPhoneShowsTheOwnedFullVersion()
    {
        using (var run = OpenStore(20, 1, platform: "IPhonePlayer"))
        {
            // Ownership is marked after the store opened, so the full version appears only through
            // restore.
            TestStore.MarkOwned(InAppPurchaseRepository.PRODUCT_FULL_VERSION_ID);
            Assert.True(run.Shown(Store + "restorePurchaseButton"));
            run.Run("call StoreController.ActionRestorePurchase", "wait 0.5");
            Assert.True(run.Shown(Store + "fullVersionPanelController/fullVersionCompletedPanel"));
            Assert.False(run.Shown(Store + "fullVersionPanelController/fullVersionPanel"));
            // After restore, the completed panel replaces the full-version offer, the restore
            // button hides, and coins are untouched.
            Assert.False(run.Shown(Store + "restorePurchaseButton"));
            Assert.True(ApplicationRepository.IsFullVersion());
            Assert.Equal(20, PlayerPrefs.GetInt("player_coins"));
            Assert.Empty(Engine.Exceptions);
        }
        using (var run = OpenStore(20, 1))
        {
            // On Android the restore button is not shown.
            Assert.False(run.Shown(Store + "restorePurchaseButton"));
        }
    }

    [Fact]
    public void ClosingTheShopReturnsToTheSceneItWasOpenedFrom()
    {
        using (var run = OpenStore(20, 1))
        {
            // A shop opened from Main closes back to Main, as the returned log shows.
            Assert.Contains("[scene] Main", run.Run("call StoreController.CloseShop", "wait 1"));
            Assert.True(run.Shown("MainController"));
        }
        // The tutorial flag is set so that ActionPlay goes straight into the game, where the life
        // shortcut opens the store at the lives panel.
        using (var run = new GameRun(() => PlayerPrefs.SetInt("TUTORIAL_ALREADY_SHOWN", 1)))
        {
            run.Run("call MainController.ActionPlay", "wait 1", "call GameController.ShowShopLifeAction", "wait 2.5");
            Assert.True(run.Shown(Store + "livesPanelController"));
            // Escape also closes the shop and returns to the scene that opened it.
            Assert.Contains("[scene] Game", run.Run("key Escape", "wait 1"));
            Assert.True(run.Shown("GameController"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void LifePricesFollowTheTableUpToTheTenLifeCap()
    {
        // Too few coins for the next life: the no-coins dialog, nothing charged.
        using (var run = OpenStore(999, 1, "ActionOpenShopLifePanel"))
        {
            // With 1 life and 999 coins, the next life costs more than the coins held.
            run.Run("call StoreController.BuyLifeCheckAction", "wait 1");
            Assert.True(run.Shown(Store + "noCoinsDialog"));
            Assert.False(run.Shown(Store + "buyLifeDialog"));
            Assert.Equal(999, PlayerPrefs.GetInt("player_coins"));
        }
        // The tenth life costs 5000 and fills the lives: the completed panel.
        using (var run = OpenStore(5000, 9, "ActionOpenShopLifePanel"))
        {
            // With 9 lives, the tenth costs 5000. 5000 coins end at 0 and 10 lives, which fills
            // the cap.
            run.Run("call StoreController.BuyLifeCheckAction", "wait 1", "call StoreController.BuyLifeAction", "wait 1");
            Assert.Equal(0, PlayerPrefs.GetInt("player_coins"));
            Assert.Equal(10, PlayerPrefs.GetInt("player_life"));
            Assert.True(run.Shown(Lives + "completedPanel"));
            Assert.False(run.Shown(Lives + "buyPanel"));
            Assert.Equal("10/10", run.Text(Lives + "completedLivesStatusText"));
            Assert.Empty(Engine.Exceptions);
        }
        // At the cap a life is neither charged nor added.
        using (var run = OpenStore(9000, 10, "ActionOpenShopLifePanel"))
        {
            // With 10 lives, the check and buy steps leave both coins and lives as they were.
            run.Run("call StoreController.BuyLifeCheckAction", "wait 1", "call StoreController.BuyLifeAction", "wait 1");
            Assert.Equal(9000, PlayerPrefs.GetInt("player_coins"));
            Assert.Equal(10, PlayerPrefs.GetInt("player_life"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void PurchasesGrantOnlyWhenPaid()
    {
        using (var run = OpenStore(20, 1, "ActionOpenShopCoinsPanel"))
        {
            // Unpaid (the default): the error dialog, nothing granted.
            run.Run("call StoreController.BuyMountainOfCoinsAction", "wait 0.5");
            // Without approval the purchase fails, the error dialog opens, and neither coins nor
            // the full version are granted.
            Assert.True(run.Shown(Store + "purchaseErrorDialog"));
            Assert.Equal(20, PlayerPrefs.GetInt("player_coins"));
            Assert.False(ApplicationRepository.IsFullVersion());
            run.Run("call StoreController.ClosePurchaseDialog");
            Assert.False(run.Shown(Store + "purchaseErrorDialog"));

            // Paid coins only: coins and the top bar, no full version.
            TestStore.ApproveNextPurchase();
            // An approved pouch adds 300 coins: 20 becomes 320, and the top bar updates too.
            run.Run("call StoreController.BuyPouchOfCoinsAction", "wait 0.5");
            Assert.Equal(320, PlayerPrefs.GetInt("player_coins"));
            Assert.Equal("320", run.Text(Store + "playerMoneyTextGO"));
            Assert.False(ApplicationRepository.IsFullVersion());

            // Paid mountain: coins, every bonus and ad removal.
            TestStore.ApproveNextPurchase();
            // An approved mountain adds 4000 coins (320 becomes 4320), brings bombs, slow power
            // and combo power each to 40, and unlocks the full version.
            run.Run("call StoreController.BuyMountainOfCoinsAction", "wait 0.5");
            Assert.Equal(4320, PlayerPrefs.GetInt("player_coins"));
            Assert.Equal(40, PlayerPrefs.GetInt("player_bomb"));
            Assert.Equal(40, PlayerPrefs.GetInt("player_slow_power"));
            Assert.Equal(40, PlayerPrefs.GetInt("player_combo_power"));
            Assert.Equal("40", run.Text(Store + "playerComboTextGO"));
            Assert.True(ApplicationRepository.IsFullVersion());
            Assert.True(run.Shown(Store + "fullVersionPanelController/fullVersionCompletedPanel"));
            Assert.False(run.Shown(Store + "purchaseErrorDialog"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void SaleAndFullPriceFollowTheListedPriceInTheStoreCurrency()
    {
        // A sale is shown only when the store price is below the price listed in the store's own
        // currency. EUR 1.99 against 2.99 is a sale. 2.99 against 2.99 is not. USD 1099.00 against
        // 1299.50 is a sale. USD with only EUR listed, and JPY with nothing listed, are not.
        var cases = new[]
        {
            // store price, currency, price string, listed EUR, listed USD → sale, full price string
            ("1.99", "EUR", "€1.99", 2.99m, 0m, true, "€2.99"),
            ("2.99", "EUR", "€2.99", 2.99m, 0m, false, "€2.99"),
            ("1099.00", "USD", "$1,099.00", 0m, 1299.5m, true, "$1299.50"),
            ("1.99", "USD", "$1.99", 2.99m, 0m, false, "$1.99"),
            ("300", "JPY", "¥300", 2.99m, 1.99m, false, "¥300"),
        };
        foreach (var (price, currency, priceString, eur, usd, sale, full) in cases)
        {
            var product = new InAppBaseProduct("p", ProductType.Consumable, "p", "p");
            // Zero marks a currency as not listed, so no price is added for it.
            if (eur > 0)
            {
                product.AddPrice(IsoCurrencyCode.Europe, eur);
            }
            if (usd > 0)
            {
                product.AddPrice(IsoCurrencyCode.UnitedStates, usd);
            }
            // Before any store price is set, a product never reports a sale.
            Assert.False(product.IsSale());
            product.SetStorePrice(decimal.Parse(price, CultureInfo.InvariantCulture), currency, priceString);
            Assert.Equal(sale, product.IsSale());
            Assert.Equal(priceString, product.GetPriceString());
            // On a sale the full price is built from the listed price, with the symbol and two
            // decimals and no group separator ("$1299.50"). Otherwise it is the store's own price
            // string.
            Assert.Equal(full, product.GetFullPriceString());
        }
    }
}
