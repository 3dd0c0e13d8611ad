/*
 * Menu actions that show or hide the how-to-play panel, and that start scene 1 with a player count
 * of 2, 3 or 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    public GameObject howToPlayPanel;

    public void OpenHowToPlay()
    {
        howToPlayPanel.SetActive(true);
    }

    public void CloseHowToPlay()
    {
        howToPlayPanel.SetActive(false);
    }

    public void Player2()
    {
        // LoadScene completes on a later frame, so the count set on the next line is still written
        // before the scene switches.
        SceneManager.LoadScene(1);
        PlayerNumber.instance.playerNumber = 2;
    }

    public void Player3()
    {
        SceneManager.LoadScene(1);
        PlayerNumber.instance.playerNumber = 3;
    }

    public void Player4()
    {
        SceneManager.LoadScene(1);
        PlayerNumber.instance.playerNumber = 4;
    }
}
