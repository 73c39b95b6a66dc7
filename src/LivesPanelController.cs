/*
 * Sets the lives section to a completed view when lives are full, or to a buy view whose button is
 * live only if the player can afford a life.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesPanelController : MonoBehaviour
{
    [Header("Buy panel")]
    public GameObject buyPanel;
    public Text livesStatusText;

    [Space(10)]
    public GameObject buyButton;
    public Text priceText;

    [Space(10)]
    public GameObject buyUnavailableButton;
    public Text priceUnavailableText;

    [Header("Completed panel")]
    public GameObject completedPanel;
    public Text completedLivesStatusText;

    public void UpdatePanel(int playerLife, int playerCoins, int maxLives, int price)
    {
        // Exact equality: with maxLives 5, playerLife 5 shows "5/5" in the completed panel, while
        // any other value takes the buy path.
        if (playerLife == maxLives)
        {
            buyPanel.SetActive(false);
            completedPanel.SetActive(true);

            completedLivesStatusText.text = maxLives + "/" + maxLives;
            return;
        }

        buyPanel.SetActive(true);
        completedPanel.SetActive(false);

        livesStatusText.text = playerLife + "/" + maxLives;

        // Equality counts as affordable: 50 coins and price 50 show the active buy button.
        if (playerCoins >= price)
        {
            buyButton.SetActive(true);
            buyUnavailableButton.SetActive(false);

            priceText.text = price.ToString();
        }
        else
        {
            buyButton.SetActive(false);
            buyUnavailableButton.SetActive(true);

            priceUnavailableText.text = price.ToString();
        }
    }
}
