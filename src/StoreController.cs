/*
 * Store scene view that implements StoreView, with the presenter field coming from the
 * MvpMonoBehaviour base. Button handlers play a click sound and call the matching presenter
 * method. The Update and Show methods reachable through StoreView mostly hand off to the section
 * controllers and dialogs. On start the scene fades in and then scrolls to the section named by
 * StoreScene.ActivePanel; closing fades out and loads StoreScene.BackScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class StoreController : MvpMonoBehaviour<StorePresenter, StoreView>, StoreView
{
    [Header("General")]
    public FadeController fadeController;
    public ScrollViewController scrollViewController;
    public UIFXController uifxController;

    [Header("TopBar")]
    public GameObject playerMoneyTextGO;
    public GameObject playerBombTextGO;
    public GameObject playerComboTextGO;
    public GameObject playerSlowTextGO;
    public GameObject playerLivesTextGO;
    
    [Header("Panel")]
    public PowerUpsPanelController powerUpsPanelController;
    public CoinsPanelController coinsPanelController;
    public MegaPackPanelController megaPackPanelController;
    public LivesPanelController livesPanelController;
    public FullVersionPanelController fullVersionPanelController;

    [Header("Dialog")]
    public BuyLifeDialog buyLifeDialog;
    public NoCoinsDialog noCoinsDialog;
    public BuyPowerUpsDialog buyPowerUpsDialog;
    public PurchaseErrorDialog purchaseErrorDialog;

    [Header("UI")]
    public GameObject restorePurchaseButton;
    public RectTransform scrollviewContent;



    public override void Awake()
    {
        base.Awake();

    }

    /// <summary>
    /// Calls the base Start first, then registers the fade-in callback before starting the fade, so
    /// the scroll to the active section runs only after the fade-in completes.
    /// </summary>
    public override void Start()
    {
        base.Start();

        fadeController.SetOnFadeInCompleteAction((obj) =>
        {
            ScrollToActiveSection();
        }).In();
    }

    public override void Update()
    {
        base.Update();

        // The Escape key, which Unity also reports for the Android back button, closes the store
        // the same way as the close button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseShop();
        }
    }

    public override MonoBehaviour MonoBehaviour()
    {
        return this;
    }

    public void CloseShop()
    {
        uifxController.ButtonClick();

        // The scene is changed only in the fade-out completion callback, so the fade finishes
        // before BackScene loads.
        fadeController.SetOnFadeOutCompleteAction((obj) =>
        {
            SceneManager.LoadScene(StoreScene.BackScene);
        }).Out();
    }

    public void ScrollToActiveSection()
    {
        // Only Life, Coins and FullVersion scroll, each over 1f; any other ActivePanel value
        // leaves the scroll position as is.
        if (StoreScene.ActivePanel == StoreScene.StoreScenePanel.Life)
        {
            scrollViewController.ScrollToAnimate(livesPanelController.gameObject.GetComponent<RectTransform>(), 1f);
        }
        else if (StoreScene.ActivePanel == StoreScene.StoreScenePanel.Coins)
        {
            scrollViewController.ScrollToAnimate(coinsPanelController.gameObject.GetComponent<RectTransform>(), 1f);
        }
        else if (StoreScene.ActivePanel == StoreScene.StoreScenePanel.FullVersion)
        {
            scrollViewController.ScrollToAnimate(fullVersionPanelController.gameObject.GetComponent<RectTransform>(), 1f);
        }
    }

    #region Updates
    public void UpdatePowerUpsCoins()
    {
        // Prices come from PriceModel inside the panel, so this call takes no arguments, while the
        // status update needs the player's coins.
        powerUpsPanelController.UpdatePowerUpsCoins();
    }

    public void UpdatePowerUpsStatus(int playerCoins)
    {
        powerUpsPanelController.UpdatePowerUpsStatus(playerCoins);
    }

    /// <summary>
    /// Looks up the Text component on each top-bar object on every call and writes the five counts
    /// as plain numbers.
    /// </summary>
    public void UpdateTopBarPanel(int money, int bomb, int combo, int slow, int lifes)
    {
        playerMoneyTextGO.GetComponent<Text>().text = money.ToString();
        playerBombTextGO.GetComponent<Text>().text = bomb.ToString();
        playerComboTextGO.GetComponent<Text>().text = combo.ToString();
        playerSlowTextGO.GetComponent<Text>().text = slow.ToString();
        playerLivesTextGO.GetComponent<Text>().text = lifes.ToString();

    }

    public void UpdateLifePanel(int playerLife, int playerCoins, int maxLives, int price)
    {
        livesPanelController.UpdatePanel(playerLife, playerCoins, maxLives, price);
    }

    public void ShowFullVersionCompleted()
    {
        fullVersionPanelController.ShowFullVersionCompleted();
    }

    public void ShowFullVersionProduct(InAppProduct fullVersion)
    {
        fullVersionPanelController.ShowFullVersionProduct(fullVersion);
    }

    public void ShowFullVersionLoading()
    {
        fullVersionPanelController.ShowLoading();
    }

    public void CloseFullVersionLoading()
    {
        fullVersionPanelController.CloseLoading();
    }

    public void ShowFullVersionError(string message)
    {
        fullVersionPanelController.ShowError(message);
    }

    #endregion

    #region Power Ups

    public void ShowBuyPowerUpsDialog(PowerUp.Type type, int count, int price)
    {
        buyPowerUpsDialog.ShowDialog(type, count, price);
    }

    public void CloseBuyPowerUpsDialog()
    {
        // The close handlers play the click sound and use the animated hide, unlike the Show
        // methods, which play no sound.
        uifxController.ButtonClick();
        buyPowerUpsDialog.HideDialog(true);
    }

    /// <summary>
    /// Every buy handler below follows one pattern: click sound, then one presenter call, with no
    /// coin or state check done in the view.
    /// </summary>
    public void BuyPowerUpsAction()
    {
        uifxController.ButtonClick();

        presenter.BuyPowerUps();
    }

    public void BuyBombSmallAction()
    {
        uifxController.ButtonClick();

        presenter.BuyBombSmallPack();
    }

    public void BuyBombBigAction()
    {
        uifxController.ButtonClick();

        presenter.BuyBombBigPack();
    }

    public void BuyComboPowerSmallAction()
    {
        uifxController.ButtonClick();

        presenter.BuyComboPowerSmallPack();
    }

    public void BuyComboPowerBigAction()
    {
        uifxController.ButtonClick();

        presenter.BuyComboPowerBigPack();
    }

    public void BuySlowPowerSmallAction()
    {
        uifxController.ButtonClick();

        presenter.BuySlowPowerSmallPack();
    }

    public void BuySlowPowerBigAction()
    {
        uifxController.ButtonClick();

        presenter.BuySlowPowerBigPack();
    }

    #endregion

    #region Life

    public void BuyLifeCheckAction()
    {
        uifxController.ButtonClick();
        presenter.BuyLifeCheck();
    }

    public void BuyLifeAction()
    {
        uifxController.ButtonClick();
        presenter.BuyLife();
    }

    public void ShowBuyLifeDialog(int price)
    {
        buyLifeDialog.ShowDialog(price);
    }

    public void CloseBuyLifeDialog()
    {
        uifxController.ButtonClick();
        buyLifeDialog.HideDialog(true);
    }

    #endregion

    #region In App Purchase

    public void ShowPurchaseProduct(InAppProduct pouchOfCoins, InAppProduct bagOfCoins, InAppProduct chestOfCoins, InAppProduct mountainOfCoins)
    {
        // The first three products go to the coins panel and the fourth to the mega pack panel.
        coinsPanelController.ShowProducts(pouchOfCoins, bagOfCoins, chestOfCoins);
        megaPackPanelController.ShowProducts(mountainOfCoins);
    }

    public void ShowPurchaseInitedFailed()
    {
        // The same message goes to both coin panels, and to the full-version section only while
        // ApplicationRepository.IsFullVersion() is false, so that section is left alone once the
        // check reports true.
        String message = "In App purchase not enabled\nCheck you internet connection";
        coinsPanelController.ShowError(message);
        megaPackPanelController.ShowError(message);

        if (ApplicationRepository.IsFullVersion() == false)
        {
            ShowFullVersionError(message);
        }
    }

    public void ShowPurchaseLoading()
    {
        coinsPanelController.ShowLoading();
        megaPackPanelController.ShowLoading();
    }

    public void BuyPouchOfCoinsAction()
    {
        uifxController.ButtonClick();

        presenter.BuyPouchOfCoins();
    }

    public void BuyBagOfCoinsAction()
    {
        uifxController.ButtonClick();

        presenter.BuyBagOfCoins();
    }

    public void BuyChestOfCoinsAction()
    {
        uifxController.ButtonClick();

        presenter.BuyChestOfCoins();
    }

    public void BuyMountainOfCoinsAction()
    {
        uifxController.ButtonClick();

        presenter.BuyMoutainOfCoins();
    }

    public void BuyFullVersionAction()
    {
        uifxController.ButtonClick();

        presenter.BuyFullVersion();
    }

    public void PurchaseFailed()
    {
        purchaseErrorDialog.ShowDialog();
    }

    public void ClosePurchaseDialog()
    {
        // Hides at once, without the click sound or animation, unlike the other close handlers.
        purchaseErrorDialog.HideDialog();
    }

    public void PurchaseSuccess(int coinsPurchased, int bombPurchased, int comboPurchased, int slowPurchased, bool fullVersionPurchased)
    {
        // Only writes a log line; nothing in the view is changed here.
        Debug.Log("Purchase success");
    }

    #endregion

    #region Restore Purchae

    public void ActionRestorePurchase()
    {
        // No click sound is played here, unlike the buy handlers.
        presenter.RestorePurchase();
    }

    public void ShowRestorePurchase()
    {
        restorePurchaseButton.SetActive(true);
        // The content height switches between two fixed values together with the restore button,
        // the taller one while it is shown, so the scroll range follows the button's visibility.
        scrollviewContent.sizeDelta = new Vector2(scrollviewContent.sizeDelta.x, 5696.3f);

    }

    public void HideRestorePurchase()
    {
        restorePurchaseButton.SetActive(false);
        scrollviewContent.sizeDelta = new Vector2(scrollviewContent.sizeDelta.x, 5332f);

    }
    #endregion

    #region Nomoney Dialog
    /// <summary>
    /// Opened without the click sound; CloseNoMoneyDialog plays it and uses the animated hide.
    /// </summary>
    public void OpenNoMoneyDialog()
    {
        noCoinsDialog.ShowDialog();
    }

    public void CloseNoMoneyDialog()
    {
        uifxController.ButtonClick();
        noCoinsDialog.HideDialog(true);
    }

    #endregion
}
