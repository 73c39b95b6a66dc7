/*
 * Drives a three-product coin shop screen through a loading, then products or error, sequence.
 * ShowLoading hides every product panel and the error panel and shows the loading object. The
 * caller then passes three InAppProduct values to ShowProducts, which writes each coin amount and
 * price, closes the loader and reveals the panels. ShowError is the alternative ending, replacing
 * the loader with a message. The three products get identical treatment; each one switches between
 * a plain buy button and a sale button according to IsSale.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class CoinsPanelController : MonoBehaviour
{
    [Header("Panel")]
    public GameObject loading;
    public GameObject buyPanel;
    public GameObject errorPanel;
    public GameObject errorMessageText;

    [Header("Pouch Of Coins")]
    public GameObject pouchOfCoinsPanel;
    public Text pouchOfCoinsAmount;

    [Space(10)]
    public GameObject pouchOfCoinsButton;
    public Text pouchOfCoinsPrice;

    [Space(10)]
    public GameObject pouchOfCoinsSaleButton;
    public Text pouchOfCoinsSalePrice;
    public Text pouchOfCoinsOriginalPrice;

    [Header("Bag Of Coins")]
    public GameObject bagOfCoinsPanel;
    public Text bagOfCoinsAmount;

    [Space(10)]
    public GameObject bagOfCoinsButton;
    public Text bagOfCoinsPrice;

    [Space(10)]
    public GameObject bagOfCoinsSaleButton;
    public Text bagOfCoinsSalePrice;
    public Text bagOfCoinsOriginalPrice;

    [Header("Chest Of Coins")]
    public GameObject chestOfCoinsPanel;
    public Text chestOfCoinsAmount;

    [Space(10)]
    public GameObject chestOfCoinsButton;
    public Text chestOfCoinsPrice;

    [Space(10)]
    public GameObject chestOfCoinsSaleButton;
    public Text chestOfCoinsSalePrice;
    public Text chestOfCoinsOriginalPrice;

    // Start is called before the first frame update
    void Start()
    {    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Call before requesting products so that panels or an error message from an earlier attempt
    /// are not visible alongside the loading object.
    /// </summary>
    public void ShowLoading()
    {
        pouchOfCoinsPanel.SetActive(false);
        bagOfCoinsPanel.SetActive(false);
        chestOfCoinsPanel.SetActive(false);
        errorPanel.SetActive(false);

        loading.SetActive(true);
    }

    public void CloseLoading()
    {
        loading.SetActive(false);
    }

    /// <summary>
    /// Called only at the end of ShowProducts, after every text field is written, so a panel never
    /// appears showing older values.
    /// </summary>
    private void ShowProductButton()
    {
        pouchOfCoinsPanel.SetActive(true);
        bagOfCoinsPanel.SetActive(true);
        chestOfCoinsPanel.SetActive(true);
    }

    public void ShowProducts(InAppProduct pouchOfCoins, InAppProduct bagOfCoins, InAppProduct chestOfCoins)
    {
        // Pouch
        pouchOfCoinsAmount.text = pouchOfCoins.Money.ToString();

        // On sale, the plain button is hidden and the sale button shows two prices,
        // GetFullPriceString as the original and GetPriceString as the current one. Otherwise only
        // the plain price text is written, and the sale texts keep whatever they held before.
        if (pouchOfCoins.IsSale())
        {
            pouchOfCoinsButton.SetActive(false);
            pouchOfCoinsSaleButton.SetActive(true);

            pouchOfCoinsOriginalPrice.text = pouchOfCoins.GetFullPriceString();
            pouchOfCoinsSalePrice.text = pouchOfCoins.GetPriceString();
        } 
        else
        {
            pouchOfCoinsButton.SetActive(true);
            pouchOfCoinsSaleButton.SetActive(false);

            pouchOfCoinsPrice.text = pouchOfCoins.GetPriceString();
        }

        // Bag
        bagOfCoinsAmount.text = bagOfCoins.Money.ToString();

        if (bagOfCoins.IsSale())
        {
            bagOfCoinsButton.SetActive(false);
            bagOfCoinsSaleButton.SetActive(true);

            bagOfCoinsOriginalPrice.text = bagOfCoins.GetFullPriceString();
            bagOfCoinsSalePrice.text = bagOfCoins.GetPriceString();
        }
        else
        {
            bagOfCoinsButton.SetActive(true);
            bagOfCoinsSaleButton.SetActive(false);

            bagOfCoinsPrice.text = bagOfCoins.GetPriceString();
        }

        // Chest
        chestOfCoinsAmount.text = chestOfCoins.Money.ToString();

        if (chestOfCoins.IsSale())
        {
            chestOfCoinsButton.SetActive(false);
            chestOfCoinsSaleButton.SetActive(true);

            chestOfCoinsOriginalPrice.text = chestOfCoins.GetFullPriceString();
            chestOfCoinsSalePrice.text = chestOfCoins.GetPriceString();
        }
        else
        {
            chestOfCoinsButton.SetActive(true);
            chestOfCoinsSaleButton.SetActive(false);

            chestOfCoinsPrice.text = chestOfCoins.GetPriceString();
        }

        // The loader closes and all panels open together, only after the last of the three
        // products has been written.
        CloseLoading();
        ShowProductButton();
    }

    /// <summary>
    /// The product panels stay hidden as ShowLoading left them, so only the error panel replaces
    /// the loader.
    /// </summary>
    public void ShowError(string message)
    {
        CloseLoading();
        errorPanel.SetActive(true);
        // errorMessageText is a GameObject, so its Text component is looked up on every call; if
        // none is attached, GetComponent returns null and this line throws.
        errorMessageText.GetComponent<Text>().text = message;
    }
}
