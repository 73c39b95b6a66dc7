/*
 * Presents the store scene: it reads the player's coins, power-ups and lives from
 * PlayerRepository, pushes them to the view, and handles coin-priced power-up and life purchases
 * as well as real-money products through InAppPurchaseUseCase. Power-up buying is two-step: a
 * Buy*Pack method stores type, price and size in fields and opens a confirm dialog, then
 * BuyPowerUps spends those stored values. Each branch that changes the player's stock or
 * full-version flag ends by calling UpdatePlayFabData, which forces a cloud sync. Start must run
 * first, since it creates both use cases the purchase methods rely on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PlayFab.ClientModels;

/// <summary>
/// Presenter for the Store Scene
/// </summary>
public class StorePresenter : MvpPresenter<StoreView>, InAppPurchaseListener, PlayerCloudUseCaseListener
{
    /// <summary>
    /// Caps life purchases in BuyLife and is passed to the life panel for display.
    /// </summary>
    private const int MAX_LIFE = ApplicationRepository.MaxLife;

    /// <summary>
    /// Cached balance used by the affordability checks; it is set in Start and re-read from the
    /// repository after every purchase that spends or grants coins.
    /// </summary>
    private int userCoins;
    private InAppPurchaseUseCase inAppUseCase;
    /// <summary>
    /// Pending power-up selection written by the Buy*Pack methods and consumed by BuyPowerUps when
    /// the player confirms the dialog.
    /// </summary>
    private PowerUp.Type powerUpsType;
    private int powerUpsPrice;
    private int powerUpsSize;
    private PlayerCloudUseCase playerCloudUseCase;

    private InAppPurchaseRepository inAppRepo = new InAppPurchaseRepository();
    private PlayerRepository playerRepository = new PlayerRepository();

    /// <summary>
    /// Load Player informations and set configuration
    /// </summary>
    public override void Start()
    {
        base.Start();

        Debug.Log("Store presenter Start");

        // Must be created before any purchase handler runs, because UpdatePlayFabData calls
        // ForceSync on it.
        playerCloudUseCase = new PlayerCloudUseCase(this);

        userCoins = playerRepository.GetCoins();

        getView().UpdateTopBarPanel(userCoins, playerRepository.GetNumBomb(), playerRepository.GetNumComboPower(), playerRepository.GetNumSlowPower(), playerRepository.GetLife());
        getView().UpdatePowerUpsCoins();
        getView().UpdatePowerUpsStatus(playerRepository.GetCoins());

        int lifePointer = playerRepository.GetLife();
        // The price depends on how many lives the player already has: with 2 lives the cost is
        // lifePrice[2].
        int lifePrice = PriceModel.lifePrice[lifePointer];
        getView().UpdateLifePanel(playerRepository.GetLife(), playerRepository.GetCoins(), MAX_LIFE, lifePrice);

        // The loading state stays up until the in-app initialization callbacks replace it with
        // products or a failure message.
        getView().ShowPurchaseLoading();
        if (ApplicationRepository.IsFullVersion())
        {
            getView().ShowFullVersionCompleted();
            getView().HideRestorePurchase();
        } else {
            getView().ShowFullVersionLoading();
            // Restore is offered only on iPhone and only while the full version is not yet owned.
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                getView().ShowRestorePurchase();
            } else {
                getView().HideRestorePurchase();
            }
        }
        // This is created last and receives this presenter as its listener, so the initialization
        // and purchase callbacks below arrive here.
        inAppUseCase = new InAppPurchaseUseCase(inAppRepo.Products, this);
    }

    /// <summary>
    /// Re-reads every value from the repository instead of using userCoins, so the top bar,
    /// power-up buttons and life panel all reflect the stored state.
    /// </summary>
    private void UpdateCoinsUI()
    {
        getView().UpdateTopBarPanel(playerRepository.GetCoins(), playerRepository.GetNumBomb(), playerRepository.GetNumComboPower(), playerRepository.GetNumSlowPower(), playerRepository.GetLife());
        getView().UpdatePowerUpsStatus(playerRepository.GetCoins());

        int lifePointer = playerRepository.GetLife();
        int lifePrice = PriceModel.lifePrice[lifePointer];
        getView().UpdateLifePanel(playerRepository.GetLife(), playerRepository.GetCoins(), MAX_LIFE, lifePrice);
    }

    /// <summary>
    /// Nothing is spent here; the pack is only recorded and the confirm dialog opened, or the
    /// no-money dialog if the balance is short.
    /// </summary>
    public void BuyBombSmallPack()
    {
        this.powerUpsType = PowerUp.Type.Bomb;
        this.powerUpsPrice = PriceModel.bombSmallPrice;
        this.powerUpsSize = PriceModel.bombSmallPackSize;

        PerformPowerUpsPurchase();
    }

    public void BuyBombBigPack()
    {
        this.powerUpsType = PowerUp.Type.Bomb;
        this.powerUpsSize = PriceModel.bombBigPackSize;
        this.powerUpsPrice = PriceModel.bombBigPrice;

        PerformPowerUpsPurchase();
    }

    public void BuyComboPowerSmallPack()
    {
        this.powerUpsType = PowerUp.Type.ComboPower;
        this.powerUpsPrice = PriceModel.comboPowerSmallPrice;
        this.powerUpsSize = PriceModel.comboPowerSmallPackSize;


        PerformPowerUpsPurchase();
    }

    public void BuyComboPowerBigPack()
    {
        this.powerUpsType = PowerUp.Type.ComboPower;
        this.powerUpsPrice = PriceModel.comboPowerBigPrice;
        this.powerUpsSize = PriceModel.comboPowerBigPackSize;

        PerformPowerUpsPurchase();
    }

    public void BuySlowPowerSmallPack()
    {
        this.powerUpsType = PowerUp.Type.SlowPower;
        this.powerUpsPrice = PriceModel.slowPowerSmallPrice;
        this.powerUpsSize = PriceModel.slowPowerSmallPackSize;


        PerformPowerUpsPurchase();
    }

    public void BuySlowPowerBigPack()
    {
        this.powerUpsType = PowerUp.Type.SlowPower;
        this.powerUpsPrice = PriceModel.slowPowerBigPrice;
        this.powerUpsSize = PriceModel.slowPowerBigPackSize;

        PerformPowerUpsPurchase();
    }

    /// <summary>
    /// Runs on confirmation and applies the pack recorded by the last Buy*Pack call, so it must
    /// follow one of those methods.
    /// </summary>
    public void BuyPowerUps()
    {
        Debug.Log("Acquisto " + this.powerUpsType + " count = " + this.powerUpsSize + " prezzo= " + this.powerUpsPrice);
        // Coins are deducted first and the power-ups added after; for example, a small bomb pack
        // removes bombSmallPrice coins and adds bombSmallPackSize bombs.
        playerRepository.RemoveCoins(this.powerUpsPrice);

        switch (this.powerUpsType)
        {
            case PowerUp.Type.Bomb:
                playerRepository.AddBomb(this.powerUpsSize);
                break;
            case PowerUp.Type.SlowPower:
                playerRepository.AddSlowPower(this.powerUpsSize);
                break;
            case PowerUp.Type.ComboPower:
                playerRepository.AddComboPower(this.powerUpsSize);
                break;
        }
            


        // Refreshing the cache keeps the next affordability check in step with the new balance.
        userCoins = playerRepository.GetCoins();
        UpdateCoinsUI();

        getView().CloseBuyPowerUpsDialog();

        UpdatePlayFabData();
    }

    private void PerformPowerUpsPurchase () {
        // An equal balance is enough: 100 coins can buy a 100-coin pack.
        if (this.userCoins >= this.powerUpsPrice)
        {
            getView().ShowBuyPowerUpsDialog(this.powerUpsType, this.powerUpsSize, this.powerUpsPrice);
        }
        else
        {
            getView().OpenNoMoneyDialog();
        }
    }

    /// <summary>
    /// This is the confirm step before BuyLife; it prices the next life by the current life count
    /// and compares that price with the cached balance.
    /// </summary>
    public void BuyLifeCheck()
    {
        int lifePointer = playerRepository.GetLife();
        int lifePrice = PriceModel.lifePrice[lifePointer];
        
        if (this.userCoins >= lifePrice)
        {
            
            getView().ShowBuyLifeDialog(lifePrice);
        }
        else
        {
            getView().OpenNoMoneyDialog();
        }
    }

    public void BuyLife()
    {
        int lifePointer = playerRepository.GetLife();
        
        // Below the cap one life is bought at the current-count price; at the cap nothing is
        // spent, but the dialog is still closed.
        if (lifePointer < MAX_LIFE)
        {
            int lifePrice = PriceModel.lifePrice[lifePointer];
            playerRepository.RemoveCoins(lifePrice);
            playerRepository.AddLife(1);
            userCoins = playerRepository.GetCoins();
            UpdateCoinsUI();

            UpdatePlayFabData();
        }

        getView().CloseBuyLifeDialog();
    }

    /// <summary>
    /// Real-money coin packs are handed to the in-app use case, and the listener methods below
    /// handle the outcome.
    /// </summary>
    public void BuyPouchOfCoins()
    {
        inAppUseCase.PurchaseProduct(InAppPurchaseRepository.PRODUCT_POUCH_OF_COINS_ID);
    }
    public void BuyBagOfCoins()
    {
        inAppUseCase.PurchaseProduct(InAppPurchaseRepository.PRODUCT_BAG_OF_COINS_ID);
    }
    public void BuyChestOfCoins()
    {
        inAppUseCase.PurchaseProduct(InAppPurchaseRepository.PRODUCT_CHEST_OF_COINS_ID);
    }
    public void BuyMoutainOfCoins()
    {
        inAppUseCase.PurchaseProduct(InAppPurchaseRepository.PRODUCT_MOUNTAIN_OF_COINS_ID);
    }

    public void BuyFullVersion()
    {
        inAppUseCase.PurchaseProduct(InAppPurchaseRepository.PRODUCT_FULL_VERSION_ID);
    }

    public void RestorePurchase()
    {
        inAppUseCase.RestorePurchases();
    }

    /// <summary>
    /// Looks each product up by ID in the map; the full-version offer is shown only while it is not
    /// already owned.
    /// </summary>
    public void OnInAppPurchaseInizializedSuccess(Dictionary<string, InAppBaseProduct> productsMap)
    {
        getView().ShowPurchaseProduct(
            productsMap[InAppPurchaseRepository.PRODUCT_POUCH_OF_COINS_ID] as InAppProduct,
            productsMap[InAppPurchaseRepository.PRODUCT_BAG_OF_COINS_ID] as InAppProduct,
            productsMap[InAppPurchaseRepository.PRODUCT_CHEST_OF_COINS_ID] as InAppProduct,
            productsMap[InAppPurchaseRepository.PRODUCT_MOUNTAIN_OF_COINS_ID] as InAppProduct);
        if (!ApplicationRepository.IsFullVersion())
        {
            getView().CloseFullVersionLoading();
            getView().ShowFullVersionProduct(
                productsMap[InAppPurchaseRepository.PRODUCT_FULL_VERSION_ID] as InAppProduct);
        }
    }

    public void OnInAppPurchaseInizializedFailure()
    {
        getView().ShowPurchaseInitedFailed();
    }

    /// <summary>
    /// Grants every field of the bought product, coins plus the three power-up bonuses, and a
    /// product with RemoveADV also switches on the full version.
    /// </summary>
    public void OnInAppPurchaseSuccess(InAppBaseProduct product)
    {
        Debug.Log("Purchase success: " + product.ProductId);
        InAppProduct inAppProduct = product as InAppProduct;

        playerRepository.AddCoins(inAppProduct.Money);
        playerRepository.AddBomb(inAppProduct.BombBonus);
        playerRepository.AddSlowPower(inAppProduct.SlowPowerBonus);
        playerRepository.AddComboPower(inAppProduct.ComboPowerBonus);
        if (inAppProduct.RemoveADV)
        {
            ApplicationRepository.SetFullVersion(true);
            getView().ShowFullVersionCompleted();
            getView().HideRestorePurchase();
        }

        userCoins = playerRepository.GetCoins();
        UpdateCoinsUI();
        
        getView().PurchaseSuccess(inAppProduct.Money, inAppProduct.BombBonus,
            inAppProduct.ComboPowerBonus, inAppProduct.SlowPowerBonus, inAppProduct.RemoveADV);

        UpdatePlayFabData();
    }

    public void OnInAppPurchaseFailed(InAppBaseProduct product)
    {
        Debug.Log("Purchase FAILED!");
        getView().PurchaseFailed();
    }

    /// <summary>
    /// Only a restored full-version product changes state; any other restored ID is just logged.
    /// </summary>
    public void OnInAppPurchaseRestored(InAppBaseProduct product)
    {
        Debug.Log("Purchase restored!!");
        if (product.ProductId == InAppPurchaseRepository.PRODUCT_FULL_VERSION_ID)
        {
            ApplicationRepository.SetFullVersion(true);
            getView().ShowFullVersionCompleted();
            getView().HideRestorePurchase();
            UpdatePlayFabData();
        }
    }

    /// <summary>
    /// Pushes local purchase changes to the cloud through ForceSync.
    /// </summary>
    private void UpdatePlayFabData()
    {
        playerCloudUseCase.ForceSync();
    }

    /// <summary>
    /// The cloud listener callbacks exist to satisfy PlayerCloudUseCaseListener and take no action
    /// in the store.
    /// </summary>
    public void OnPlayerCloudSyncCompleted(bool success)
    {

    }

    public void OnPlayerCloudConnected(bool autoLogin, string name)
    {

    }

    public void OnPlayerCloudConnectionFailure()
    {

    }

    public void OnPlayerCloudDisconnect()
    {

    }

    public void OnGetFriendsListCompleted(GetFriendsListResult friends)
    {

    }

    public void OnGetFriendsListFailure()
    {

    }
}
