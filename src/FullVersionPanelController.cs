/*
 * Switches the full-version section between its buy, completed and loading states and shows error
 * text. ShowFullVersionProduct picks the sale or regular buy button from the product's sale flag.
 * ShowLoading hides both panels and the error, while CloseLoading only hides the loading panel, so
 * a caller shows the wanted panel or calls ShowError afterward.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullVersionPanelController : MonoBehaviour
{
    [Header("Buy panel")]
    public GameObject fullVersionPanel;

    [Space(10)]
    public GameObject buyButton;
    public Text priceText;

    [Space(10)]
    public GameObject buySaleButton;
    public Text salePriceText;
    public Text originalPriceText;

    [Header("Completed panel")]
    public GameObject fullVersionCompletedPanel;

    [Header("Loading panel")]
    public GameObject loadingPanel;

    [Header("Error")]
    public Text errorMessageText;

    public void ShowFullVersionCompleted()
    {
        fullVersionCompletedPanel.SetActive(true);
        fullVersionPanel.SetActive(false);
    }

    public void ShowFullVersionProduct(InAppProduct fullVersionProduct)
    {
        fullVersionCompletedPanel.SetActive(false);
        fullVersionPanel.SetActive(true);

        // On sale, the sale button shows the current price next to the full price; otherwise only
        // the regular button and the current price are shown.
        if (fullVersionProduct.IsSale())
        {
            buyButton.SetActive(false);
            buySaleButton.SetActive(true);

            salePriceText.text = fullVersionProduct.GetPriceString();
            originalPriceText.text = fullVersionProduct.GetFullPriceString();

        }
        else
        {
            buyButton.SetActive(true);
            buySaleButton.SetActive(false);

            priceText.text = fullVersionProduct.GetPriceString();

        }
    }

    public void ShowLoading()
    {
        fullVersionPanel.SetActive(false);
        fullVersionCompletedPanel.SetActive(false);
        errorMessageText.gameObject.SetActive(false);
        loadingPanel.SetActive(true);
    }

    public void CloseLoading()
    {
        loadingPanel.SetActive(false);
    }

    public void ShowError(string message)
    {
        // Hides the loading panel but does not reopen the buy or completed panel.
        CloseLoading();
        errorMessageText.gameObject.SetActive(true);
        errorMessageText.text = message;
    }
}
