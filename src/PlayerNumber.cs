using UnityEngine;

/// <summary>
/// Carries the player count chosen in the menu into the game; kept across scene loads, so the copy
/// that the menu makes when it loads again removes itself.
/// </summary>
public class PlayerNumber : MonoBehaviour
{
    public static PlayerNumber instance;
    public int playerNumber;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
