using UnityEngine;

/// <summary>
/// A house that tornadoes wreck; turns the taps that PlayerController counts down into repair
/// stages.
/// </summary>
public class House : MonoBehaviour
{
    public bool destroyed;
    public bool repairedThisTurn;
    /// <summary>
    /// 0 is wrecked this wave; the player count is the final stage, where an intact house stands.
    /// </summary>
    public int stages;
    public int repairTaps;
    public int storedTapValue;

    /// <summary>
    /// Index 0 is the intact look and index 4 the wrecked one.
    /// </summary>
    public Sprite[] sprites;
    public SpriteRenderer rend;
    public GameObject arrow;

    void Start()
    {
        stages = PlayerNumber.instance.playerNumber;
        repairTaps = storedTapValue;
    }

    void Update()
    {
        // repairedThisTurn holds the house at one stage a turn, until the turn's end clears it.
        if (destroyed == true && repairedThisTurn == false && repairTaps <= 0)
        {
            stages++;
            repairedThisTurn = true;
            // Tinted until WaveFinish settles the wave and turns it back to white.
            rend.color = Color.green;
        }
    }
}
