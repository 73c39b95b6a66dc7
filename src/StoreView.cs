/// <summary>
/// What StorePresenter asks of the store screen; StoreController implements it.
/// </summary>
public interface StoreView
{
    /// <summary>
    /// All five top-bar counts arrive together in one call.
    /// </summary>
    void UpdateTopBarPanel(int money, int bomb, int combo, int slow, int lifes);

    void UpdatePowerUpsCoins();

    void UpdatePowerUpsStatus(int playerCoins);

    void UpdateLifePanel(int playerLife, int playerCoins, int maxLives, int price);

    /// <summary>
    /// Takes the power-up type together with its count and price.
    /// </summary>
    void ShowBuyPowerUpsDialog(PowerUp.Type type, int count, int price);

    void CloseBuyPowerUpsDialog();

    void ShowBuyLifeDialog(int price);

    void CloseBuyLifeDialog();

    void OpenNoMoneyDialog();

    void ShowPurchaseLoading();

    /// <summary>
    /// The four coin products arrive together in one call.
    /// </summary>
    void ShowPurchaseProduct(InAppProduct pouchOfCoins, InAppProduct bagOfCoins, InAppProduct chestOfCoins, InAppProduct mountainOfCoins);

    void ShowPurchaseInitedFailed();

    /// <summary>
    /// One call carries the coins and each power-up bought, and whether the full version was among
    /// them.
    /// </summary>
    void PurchaseSuccess(int coinsPurchased, int bombPurchased, int comboPurchased, int slowPurchased, bool fullVersionPurchased);

    void PurchaseFailed();

    void ShowFullVersionLoading();

    void CloseFullVersionLoading();

    void ShowFullVersionProduct(InAppProduct fullVersion);

    void ShowFullVersionCompleted();

    /// <summary>
    /// Paired with HideRestorePurchase below.
    /// </summary>
    void ShowRestorePurchase();

    void HideRestorePurchase();
}
