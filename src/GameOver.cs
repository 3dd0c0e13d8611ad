/*
 * Game-over screen actions: when enabled it shows WavesManager's endScore as the repaired-house
 * count, Retry reloads the current scene, and ReturnToMenu loads build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public Text repairText;

    private void OnEnable()
    {
        repairText.text = "Houses Repaired: " + WavesManager.instance.endScore;
    }

    public void Retry()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
