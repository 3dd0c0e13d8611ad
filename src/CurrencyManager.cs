/*
 * Tracks money and keeps its "$" label current. Once money is zero or less, it shows the game-over
 * panel and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyManager : MonoBehaviour
{
    public static CurrencyManager instance;
    public float money;
    public Text moneyText;
    public GameObject gameOverPanel;

    private void Awake()
    {
        // Reset here because timeScale persists across scene loads and GameOver leaves it at 0.
        Time.timeScale = 1;
        instance = this;
    }

    void Start()
    {
        moneyText.text = "$" + money;
    }

    public void IncreaseMoney(float amount)
    {
        money += amount;
        moneyText.text = "$" + money;
    }

    private void Update()
    {
        if (money <= 0)
        {
            GameOver();
        }
    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
        Time.timeScale = 0;
    }
}
