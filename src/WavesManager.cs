/*
 * Runs each wave as a chain of coroutines. StartWave spawns tornadoes, raises the wave number and
 * gives player 1 a five-second tap turn; NextPlayerStart(2), (3) and (4) then run the following
 * turns, up to the chosen player count. Each turn highlights houses one stage behind that player,
 * starts the Timer countdown and enables PlayerController taps. After the last turn, WaveFinish
 * settles every house: fully repaired ones add to endScore, and the others are restored at a money
 * cost per missing stage. Update refreshes the house list every frame and refills taps once a
 * turn's countdown ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WavesManager : MonoBehaviour
{
    public static WavesManager instance;

    private Timer timer;
    private PlayerController player;

    /// <summary>
    /// Counts houses that WaveFinish found fully repaired; the game-over screen shows this number.
    /// </summary>
    public int endScore;

    public int waveNumber;
    public Text waveText;
    public Text playerText;

    /// <summary>
    /// Set by the last player's turn so that WaveFinish makes its pass; WaveFinish clears it again.
    /// </summary>
    public bool waveFinished;
    public GameObject[] houses;

    public GameObject goMessage;
    public GameObject givePhoneMessage;

    public GameObject continueButton;
    public GameObject continue3Button;
    public GameObject continue4Button;

    /// <summary>
    /// Whose turn it is, from 1 to 4; this is separate from PlayerNumber.instance.playerNumber,
    /// which holds the chosen player count.
    /// </summary>
    public int playerNumber = 1;
    /// <summary>
    /// True from the end of a turn's five-second wait until NextPlayerStart starts the next turn.
    /// </summary>
    public bool timerFinished;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Both are found with GetComponent, so Timer and PlayerController must sit on this same
        // GameObject.
        timer = GetComponent<Timer>();
        player = GetComponent<PlayerController>();
        waveText.text = "Start Wave: " + waveNumber;
        playerText.text = "" + playerNumber;
    }

    private void Update()
    {
        // Re-queried by tag every frame; only active objects tagged House are returned.
        houses = GameObject.FindGameObjectsWithTag("House");

        // The countdown value is 0 only from the 00:00 display until its final decrement to -1
        // about a second later, and this also waits for timerFinished.
        if (timer.currCountdownValue == 0 && timerFinished == true)
        {
            // Repeats every frame while the condition holds: taps stay locked, and every house
            // gets its repairTaps refilled from storedTapValue for the next turn.
            player.canTouch = false;

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].GetComponent<House>().destroyed == true)
                {
                    // Clearing the flag on houses still destroyed lets the next player tap them
                    // again.
                    houses[i].GetComponent<House>().repairedThisTurn = false;
                }

                houses[i].GetComponent<House>().repairTaps = houses[i].GetComponent<House>().storedTapValue;
            }
        }
    }

    /// <summary>
    /// The parameter is the last turn's number, equal to the player count, and it shadows the
    /// playerNumber field.
    /// </summary>
    public IEnumerator WaveFinish(int playerNumber)
    {
        // The pass clears waveFinished at its end, so the loop ends after one pass unless the flag
        // is set again before the next frame.
        while (waveFinished == true)
        {
            for (int i = 0; i < houses.Length; i++)
            {
                // A house at the last player's stage with repairedThisTurn set counts as a full
                // repair and scores one point. A house at that stage without the flag matches none
                // of these branches and is left as it is.
                if (houses[i].GetComponent<House>().stages == playerNumber && houses[i].GetComponent<House>().repairedThisTurn == true)
                {
                    houses[i].GetComponent<House>().repairedThisTurn = false;
                    houses[i].GetComponent<House>().destroyed = false;
                    houses[i].GetComponent<House>().rend.color = Color.white;
                    houses[i].GetComponent<House>().rend.sprite = houses[i].GetComponent<House>().sprites[0];
                    houses[i].GetComponent<House>().stages = playerNumber;
                    houses[i].GetComponent<House>().arrow.SetActive(false);
                    endScore++;
                }
                else if (houses[i].GetComponent<House>().stages == playerNumber - 1)
                {
                    // Houses left short are still restored but cost 10 money per missing stage:
                    // one stage short costs 10, and with 3 players a house still at stage 1 is two
                    // short and costs 20. Charges go through IncreaseMoney, so money at or below 0
                    // ends the game on CurrencyManager's next Update.
                    CurrencyManager.instance.IncreaseMoney(-10);
                    houses[i].GetComponent<House>().repairedThisTurn = false;
                    houses[i].GetComponent<House>().destroyed = false;
                    houses[i].GetComponent<House>().rend.color = Color.white;
                    houses[i].GetComponent<House>().rend.sprite = houses[i].GetComponent<House>().sprites[0];
                    houses[i].GetComponent<House>().stages = playerNumber;
                    houses[i].GetComponent<House>().arrow.SetActive(false);
                }
                else if (houses[i].GetComponent<House>().stages == playerNumber - 2)
                {
                    CurrencyManager.instance.IncreaseMoney(-20);
                    houses[i].GetComponent<House>().repairedThisTurn = false;
                    houses[i].GetComponent<House>().destroyed = false;
                    houses[i].GetComponent<House>().rend.color = Color.white;
                    houses[i].GetComponent<House>().rend.sprite = houses[i].GetComponent<House>().sprites[0];
                    houses[i].GetComponent<House>().stages = playerNumber;
                    houses[i].GetComponent<House>().arrow.SetActive(false);
                }
                else if (houses[i].GetComponent<House>().stages == playerNumber - 3)
                {
                    CurrencyManager.instance.IncreaseMoney(-30);
                    houses[i].GetComponent<House>().repairedThisTurn = false;
                    houses[i].GetComponent<House>().destroyed = false;
                    houses[i].GetComponent<House>().rend.color = Color.white;
                    houses[i].GetComponent<House>().rend.sprite = houses[i].GetComponent<House>().sprites[0];
                    houses[i].GetComponent<House>().stages = playerNumber;
                    houses[i].GetComponent<House>().arrow.SetActive(false);
                }
                else if (houses[i].GetComponent<House>().stages == playerNumber - 4)
                {
                    // With 4 players, this branch is a house still at stage 0.
                    CurrencyManager.instance.IncreaseMoney(-40);
                    houses[i].GetComponent<House>().repairedThisTurn = false;
                    houses[i].GetComponent<House>().destroyed = false;
                    houses[i].GetComponent<House>().rend.color = Color.white;
                    houses[i].GetComponent<House>().rend.sprite = houses[i].GetComponent<House>().sprites[0];
                    houses[i].GetComponent<House>().stages = playerNumber;
                    houses[i].GetComponent<House>().arrow.SetActive(false);
                }
            }

            waveFinished = false;

            yield return null;
        }
    }

    public void StartWave()
    {
        StartCoroutine(Tornado());
    }

    /// <summary>
    /// Spawn is called before waveNumber++, so SpawnTornado uses the wave number from before this
    /// press; for example, the second tornado first appears when the label moves from 4 to 5.
    /// </summary>
    public IEnumerator Tornado()
    {
        SpawnManager.instance.Spawn();

        waveNumber++;
        waveText.text = "Start Wave: " + waveNumber;

        playerNumber = 1;
        playerText.text = "" + playerNumber;

        yield return new WaitForSeconds(4f);

        goMessage.SetActive(true);

        // Blue arrows mark stage 0 houses for player 1; later turns use yellow for stage 1, red
        // for stage 2 and green for stage 3.
        for (int i = 0; i < houses.Length; i++)
        {
            if (houses[i].GetComponent<House>().stages == 0)
            {
                houses[i].GetComponent<House>().arrow.SetActive(true);
                houses[i].GetComponent<House>().arrow.GetComponent<SpriteRenderer>().color = Color.blue;
            }
        }

        yield return new WaitForSeconds(1f);

        goMessage.SetActive(false);

        // The countdown and the five-second wait start together, so timerFinished is set about
        // when the display reaches 00:00.
        StartCoroutine(timer.StartCountdown(5));
        player.canTouch = true;

        yield return new WaitForSeconds(5f);

        timerFinished = true;

        // Turn 1 ends here; turn 2 begins once NextPlayerStart(2) is called.
        givePhoneMessage.SetActive(true);
        continueButton.SetActive(true);
    }

    /// <summary>
    /// Starts the coroutine for turn 2, 3 or 4; any other value only clears timerFinished.
    /// </summary>
    public void NextPlayerStart(int playerNumber)
    {
        if (playerNumber == 2)
        {
            StartCoroutine(PassPhone());
        }
        else if (playerNumber == 3)
        {
            StartCoroutine(Pass3Phone());
        }
        else if (playerNumber == 4)
        {
            StartCoroutine(Pass4Phone());
        }

        // Cleared so that Update's end-of-turn reset does not apply during the new turn until that
        // turn's own wait sets the flag again.
        timerFinished = false;
    }

    /// <summary>
    /// Turn 2. With a count of 2 it is the last turn and ends the wave; with 3 or 4 it hands off to
    /// turn 3 by showing continue3Button.
    /// </summary>
    public IEnumerator PassPhone()
    {
        if (PlayerNumber.instance.playerNumber == 2)
        {
            playerNumber = 2;
            playerText.text = "" + playerNumber;

            continueButton.SetActive(false);
            givePhoneMessage.SetActive(false);

            goMessage.SetActive(true);

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].GetComponent<House>().stages == 1)
                {
                    houses[i].GetComponent<House>().arrow.SetActive(true);
                    houses[i].GetComponent<House>().arrow.GetComponent<SpriteRenderer>().color = Color.yellow;
                }
            }

            yield return new WaitForSeconds(1f);

            goMessage.SetActive(false);

            StartCoroutine(timer.StartCountdown(5));
            player.canTouch = true;

            yield return new WaitForSeconds(5f);

            // The last turn sets both flags and starts WaveFinish at once. Its first pass runs
            // inside StartCoroutine, before the next Update clears repairedThisTurn on houses
            // still destroyed.
            timerFinished = true;
            waveFinished = true;

            // Re-enables the spawn button that SpawnTornado disabled.
            SpawnManager.instance.spawnButton.interactable = true;

            StartCoroutine(WaveFinish(2));
        }
        else if (PlayerNumber.instance.playerNumber == 3 || PlayerNumber.instance.playerNumber == 4)
        {
            playerNumber = 2;
            playerText.text = "" + playerNumber;

            continueButton.SetActive(false);
            givePhoneMessage.SetActive(false);

            goMessage.SetActive(true);

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].GetComponent<House>().stages == 1)
                {
                    houses[i].GetComponent<House>().arrow.SetActive(true);
                    houses[i].GetComponent<House>().arrow.GetComponent<SpriteRenderer>().color = Color.yellow;
                }
            }

            yield return new WaitForSeconds(1f);

            goMessage.SetActive(false);

            StartCoroutine(timer.StartCountdown(5));
            player.canTouch = true;

            yield return new WaitForSeconds(5f);

            timerFinished = true;

            givePhoneMessage.SetActive(true);
            continue3Button.SetActive(true);
        }
    }

    /// <summary>
    /// Turn 3, reached from turn 2 when the count is 3 or 4; it ends the wave for 3 players or
    /// hands off to turn 4.
    /// </summary>
    public IEnumerator Pass3Phone()
    {
        if (PlayerNumber.instance.playerNumber == 3)
        {
            playerNumber = 3;
            playerText.text = "" + playerNumber;

            continue3Button.SetActive(false);
            givePhoneMessage.SetActive(false);

            goMessage.SetActive(true);

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].GetComponent<House>().stages == 2)
                {
                    houses[i].GetComponent<House>().arrow.SetActive(true);
                    houses[i].GetComponent<House>().arrow.GetComponent<SpriteRenderer>().color = Color.red;
                }
            }

            yield return new WaitForSeconds(1f);

            goMessage.SetActive(false);

            StartCoroutine(timer.StartCountdown(5));
            player.canTouch = true;

            yield return new WaitForSeconds(5f);

            timerFinished = true;
            waveFinished = true;

            SpawnManager.instance.spawnButton.interactable = true;

            StartCoroutine(WaveFinish(3));
        }
        else if (PlayerNumber.instance.playerNumber == 4)
        {
            playerNumber = 3;
            playerText.text = "" + playerNumber;

            continue3Button.SetActive(false);
            givePhoneMessage.SetActive(false);

            goMessage.SetActive(true);

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].GetComponent<House>().stages == 2)
                {
                    houses[i].GetComponent<House>().arrow.SetActive(true);
                    houses[i].GetComponent<House>().arrow.GetComponent<SpriteRenderer>().color = Color.red;
                }
            }

            yield return new WaitForSeconds(1f);

            goMessage.SetActive(false);

            StartCoroutine(timer.StartCountdown(5));
            player.canTouch = true;

            yield return new WaitForSeconds(5f);

            timerFinished = true;

            givePhoneMessage.SetActive(true);
            continue4Button.SetActive(true);
        }
    }

    /// <summary>
    /// Turn 4 acts only when the count is 4 and always ends the wave.
    /// </summary>
    public IEnumerator Pass4Phone()
    {
        if (PlayerNumber.instance.playerNumber == 4)
        {
            playerNumber = 4;
            playerText.text = "" + playerNumber;

            continue4Button.SetActive(false);
            givePhoneMessage.SetActive(false);

            goMessage.SetActive(true);

            for (int i = 0; i < houses.Length; i++)
            {
                if (houses[i].GetComponent<House>().stages == 3)
                {
                    houses[i].GetComponent<House>().arrow.SetActive(true);
                    houses[i].GetComponent<House>().arrow.GetComponent<SpriteRenderer>().color = Color.green;
                }
            }

            yield return new WaitForSeconds(1f);

            goMessage.SetActive(false);

            StartCoroutine(timer.StartCountdown(5));
            player.canTouch = true;

            yield return new WaitForSeconds(5f);

            timerFinished = true;
            waveFinished = true;

            SpawnManager.instance.spawnButton.interactable = true;

            StartCoroutine(WaveFinish(4));
        }
    }
}
