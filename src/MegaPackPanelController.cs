/*
 * Shows one bundle product with the same loading, then products or error, sequence as the coin
 * shop. The bundle carries a coin amount and three power-up counts. A sale swaps the plain buy
 * button for one that shows both the original and the current price.
 */
using UnityEngine;
using UnityEngine.UI;

public class MegaPackPanelController : MonoBehaviour
{
    public GameObject buyPanel;
    public Text errorMessage;
    public GameObject loading;

    [Space(10)]
    public Text coinsText;

    [Header("Power-ups")]
    public Text bombText;
    public Text comboText;
    public Text slowText;

    [Header("Buttons")]
    public GameObject buyButton;
    public Text priceText;

    [Space(10)]
    public GameObject buySaleButton;
    public Text salePriceText;
    public Text originalPriceText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Hides the whole buy panel and the error text, so neither an old offer nor an old error shows
    /// while loading.
    /// </summary>
    public void ShowLoading()
    {
        buyPanel.SetActive(false);
        errorMessage.gameObject.SetActive(false);
        loading.SetActive(true);
    }

    public void CloseLoading()
    {
        loading.SetActive(false);
    }

    private void ShowProductButton()
    {
        buyPanel.SetActive(true);
    }

    public void ShowProducts(InAppProduct mountainOfCoins)
    {
        // Text
        coinsText.text = mountainOfCoins.Money.ToString();
        // Each power-up count is shown after an "x" prefix; for example, a BombBonus of 3 displays
        // as "x3".
        bombText.text = "x" + mountainOfCoins.BombBonus;
        comboText.text = "x" + mountainOfCoins.ComboPowerBonus;
        slowText.text = "x" + mountainOfCoins.SlowPowerBonus;

        // Only the button matching the sale state is active. The non-sale path leaves the sale
        // price texts unchanged.
        if (mountainOfCoins.IsSale())
        {
            buyButton.SetActive(false);
            buySaleButton.SetActive(true);

            salePriceText.text = mountainOfCoins.GetPriceString();
            originalPriceText.text = mountainOfCoins.GetFullPriceString();
        }
        else
        {
            buyButton.SetActive(true);
            buySaleButton.SetActive(false);

            priceText.text = mountainOfCoins.GetPriceString();
        }

        CloseLoading();
        ShowProductButton();
    }

    /// <summary>
    /// Unlike the coin shop, the error message is a Text field itself, and it is enabled before its
    /// text is set.
    /// </summary>
    public void ShowError(string message)
    {
        CloseLoading();
        errorMessage.gameObject.SetActive(true);
        errorMessage.text = message;
    }
}
