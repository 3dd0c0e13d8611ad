/*
 * Turns a tap on a destroyed house into one repair tap. While canTouch is on, a press of mouse
 * button 0 is raycast at its world point. A destroyed house whose repairedThisTurn is false then
 * loses one repairTaps and plays a sound for its current stage. The set of sounds depends on the
 * chosen player count. WavesManager turns canTouch on for each player's countdown and off once
 * that countdown ends.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool canTouch;

    public AudioClip water;
    public AudioClip sweep;
    public AudioClip hammer;

    void Update()
    {
        if (canTouch && Input.GetMouseButtonDown(0))
        {
            Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A ray with zero direction only hits colliders lying under the tapped point itself.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousepos.x, mousepos.y), Vector2.zero);

            if (hit.collider != null && hit.collider.gameObject.GetComponent<House>().destroyed == true && hit.collider.gameObject.GetComponent<House>().repairedThisTurn == false)
            {
                // Sounds by player count: with 2, stage 0 plays water and stage 1 hammer; with 3,
                // water, sweep, hammer; with 4, water, sweep, hammer, hammer.
                if (PlayerNumber.instance.playerNumber == 2)
                {
                    if (hit.collider.gameObject.GetComponent<House>().stages == 0)
                    {
                        SoundManager.instance.PlaySingle(water);
                    }
                    else if (hit.collider.gameObject.GetComponent<House>().stages == 1)
                    {
                        SoundManager.instance.PlaySingle(hammer);
                    }

                    // The tap is counted whether or not the stage matched a sound branch; for
                    // example, stage 2 with two players decrements without playing anything.
                    hit.collider.gameObject.GetComponent<House>().repairTaps--;
                }
                else if (PlayerNumber.instance.playerNumber == 3)
                {
                    if (hit.collider.gameObject.GetComponent<House>().stages == 0)
                    {
                        SoundManager.instance.PlaySingle(water);
                    }
                    else if (hit.collider.gameObject.GetComponent<House>().stages == 1)
                    {
                        SoundManager.instance.PlaySingle(sweep);
                    }
                    else if (hit.collider.gameObject.GetComponent<House>().stages == 2)
                    {
                        SoundManager.instance.PlaySingle(hammer);
                    }

                    hit.collider.gameObject.GetComponent<House>().repairTaps--;
                }
                else if (PlayerNumber.instance.playerNumber == 4)
                {
                    if (hit.collider.gameObject.GetComponent<House>().stages == 0)
                    {
                        SoundManager.instance.PlaySingle(water);
                    }
                    else if (hit.collider.gameObject.GetComponent<House>().stages == 1)
                    {
                        SoundManager.instance.PlaySingle(sweep);
                    }
                    else if (hit.collider.gameObject.GetComponent<House>().stages == 2)
                    {
                        SoundManager.instance.PlaySingle(hammer);
                    }
                    else if (hit.collider.gameObject.GetComponent<House>().stages == 3)
                    {
                        SoundManager.instance.PlaySingle(hammer);
                    }

                    hit.collider.gameObject.GetComponent<House>().repairTaps--;
                }
            }
        }
    }
}
