/*
 * Fills in the six power-up pack offers, a small and a big pack for each of bomb, slow power and
 * combo power. UpdatePowerUpsCoins writes pack sizes and prices read from PriceModel.
 * UpdatePowerUpsStatus shows either the enabled or the disabled buy button for each pack,
 * depending on the player's coins. The two calls are independent: one only sets text, the other
 * only toggles which button object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpsPanelController : MonoBehaviour
{
    /// <summary>
    /// Each pack has a size label plus an enabled and a disabled button object, each with its own
    /// price label; exactly one of the two buttons is active after UpdatePowerUpsStatus.
    /// </summary>
    [Header("Power Ups panel")]
    public Text bombSmallSizeText;
    public GameObject bombSmallButtonEnabledGO;
    public Text bombSmallPriceEnabledText;
    public GameObject bombSmallButtonDisabledGO;
    public Text bombSmallPriceDisabledText;

    [Space(10)]
    public Text slowPowerSmallSizeText;
    public GameObject slowPowerSmallButtonEnabledGO;
    public Text slowPowerSmallPriceEnabledText;
    public GameObject slowPowerSmallButtonDisabledGO;
    public Text slowPowerSmallPriceDisabledText;

    [Space(10)]
    public Text comboPowerSmallSizeText;
    public GameObject comboPowerSmallButtonEnabledGO;
    public Text comboPowerSmallPriceEnabledText;
    public GameObject comboPowerSmallButtonDisabledGO;
    public Text comboPowerSmallPriceDisabledText;

    [Space(10)]
    public Text bombBigSizeText;
    public GameObject bombBigButtonEnabledGO;
    public Text bombBigPriceEnabledText;
    public GameObject bombBigButtonDisabledGO;
    public Text bombBigPriceDisabledText;

    [Space(10)]
    public Text slowPowerBigSizeText;
    public GameObject slowPowerBigButtonEnabledGO;
    public Text slowPowerBigPriceEnabledText;
    public GameObject slowPowerBigButtonDisabledGO;
    public Text slowPowerBigPriceDisabledText;

    [Space(10)]
    public Text comboPowerBigSizeText;
    public GameObject comboPowerBigButtonEnabledGO;
    public Text comboPowerBigPriceEnabledText;
    public GameObject comboPowerBigButtonDisabledGO;
    public Text comboPowerBigPriceDisabledText;

    public void UpdatePowerUpsCoins()
    {
        // The size label is the pack size prefixed with x, e.g. a pack size of 3 shows "x3".
        bombSmallSizeText.text = "x" + PriceModel.bombSmallPackSize;
        // The price goes into both the enabled and the disabled label, so the figure stays visible
        // whichever button UpdatePowerUpsStatus leaves active.
        bombSmallPriceEnabledText.text = PriceModel.bombSmallPrice.ToString();
        bombSmallPriceDisabledText.text = PriceModel.bombSmallPrice.ToString();

        bombBigSizeText.text = "x" + PriceModel.bombBigPackSize;
        bombBigPriceEnabledText.text = PriceModel.bombBigPrice.ToString();
        bombBigPriceDisabledText.text = PriceModel.bombBigPrice.ToString();

        slowPowerSmallSizeText.text = "x" + PriceModel.slowPowerSmallPackSize;
        slowPowerSmallPriceEnabledText.text = PriceModel.slowPowerSmallPrice.ToString();
        slowPowerSmallPriceDisabledText.text = PriceModel.slowPowerSmallPrice.ToString();

        slowPowerBigSizeText.text = "x" + PriceModel.slowPowerBigPackSize;
        slowPowerBigPriceEnabledText.text = PriceModel.slowPowerBigPrice.ToString();
        slowPowerBigPriceDisabledText.text = PriceModel.slowPowerBigPrice.ToString();

        comboPowerSmallSizeText.text = "x" + PriceModel.comboPowerSmallPackSize;
        comboPowerSmallPriceEnabledText.text = PriceModel.comboPowerSmallPrice.ToString();
        comboPowerSmallPriceDisabledText.text = PriceModel.comboPowerSmallPrice.ToString();

        comboPowerBigSizeText.text = "x" + PriceModel.comboPowerBigPackSize;
        comboPowerBigPriceEnabledText.text = PriceModel.comboPowerBigPrice.ToString();
        comboPowerBigPriceDisabledText.text = PriceModel.comboPowerBigPrice.ToString();
    }

    /// <summary>
    /// Only visibility changes here; the labels must already have been filled by
    /// UpdatePowerUpsCoins for the buttons to show prices.
    /// </summary>
    public void UpdatePowerUpsStatus(int playerCoins)
    {
        // Each pack is checked on its own against its PriceModel price, with equality counting as
        // affordable: with 150 coins, a pack priced 150 is enabled while one priced 300 is
        // disabled.
        if (playerCoins >= PriceModel.bombSmallPrice)
        {
            bombSmallButtonEnabledGO.SetActive(true);
            bombSmallButtonDisabledGO.SetActive(false);
        }
        else
        {
            bombSmallButtonEnabledGO.SetActive(false);
            bombSmallButtonDisabledGO.SetActive(true);
        }

        // Combo is checked before slow power here, while UpdatePowerUpsCoins goes bomb, slow,
        // combo; the order has no effect since each block touches only its own pack.
        if (playerCoins >= PriceModel.comboPowerSmallPrice)
        {
            comboPowerSmallButtonEnabledGO.SetActive(true);
            comboPowerSmallButtonDisabledGO.SetActive(false);
        }
        else
        {
            comboPowerSmallButtonEnabledGO.SetActive(false);
            comboPowerSmallButtonDisabledGO.SetActive(true);
        }

        if (playerCoins >= PriceModel.slowPowerSmallPrice)
        {
            slowPowerSmallButtonEnabledGO.SetActive(true);
            slowPowerSmallButtonDisabledGO.SetActive(false);
        }
        else
        {
            slowPowerSmallButtonEnabledGO.SetActive(false);
            slowPowerSmallButtonDisabledGO.SetActive(true);
        }

        // The big packs follow the same rule against their own prices, so a player can afford the
        // small pack of a kind but not the big one.
        if (playerCoins >= PriceModel.bombBigPrice)
        {
            bombBigButtonEnabledGO.SetActive(true);
            bombBigButtonDisabledGO.SetActive(false);
        }
        else
        {
            bombBigButtonEnabledGO.SetActive(false);
            bombBigButtonDisabledGO.SetActive(true);
        }

        if (playerCoins >= PriceModel.comboPowerBigPrice)
        {
            comboPowerBigButtonEnabledGO.SetActive(true);
            comboPowerBigButtonDisabledGO.SetActive(false);
        }
        else
        {
            comboPowerBigButtonEnabledGO.SetActive(false);
            comboPowerBigButtonDisabledGO.SetActive(true);
        }

        if (playerCoins >= PriceModel.slowPowerBigPrice)
        {
            slowPowerBigButtonEnabledGO.SetActive(true);
            slowPowerBigButtonDisabledGO.SetActive(false);
        }
        else
        {
            slowPowerBigButtonEnabledGO.SetActive(false);
            slowPowerBigButtonDisabledGO.SetActive(true);
        }
    }
}
