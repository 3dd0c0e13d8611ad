/*
 * Spawns a wave's tornadoes at random spawn points. There is always one; a second goes at a
 * different point when the wave number read at spawn is at least 4, and a third at yet another
 * point above 9. At 15 and 30 it also raises every house's storedTapValue by one. Before each
 * Instantiate it stores the chosen point in spawnValueCollector, which the new tornado reads for
 * its direction. The spawn button stays disabled until the last player's turn in WavesManager
 * re-enables it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnManager : MonoBehaviour
{
    public static SpawnManager instance;

    public GameObject tornado;
    public GameObject[] spawnPoints;
    public GameObject spawnValueCollector;
    public Button spawnButton;

    public AudioClip tornadoSound;

    private void Awake()
    {
        instance = this;
    }

    public void Spawn()
    {
        StartCoroutine(SpawnTornado());
    }

    public IEnumerator SpawnTornado()
    {
        // Random.Range with ints excludes the upper bound, so the result is always a valid index
        // into spawnPoints.
        int location = Random.Range(0, spawnPoints.Length);
        // Read before the first yield, as Tornado() raises the wave number while this waits.
        int waveNumber = WavesManager.instance.waveNumber;

        spawnButton.interactable = false;

        if (WavesManager.instance.waveNumber >= 0)
        {
            // Set before Instantiate because the new tornado's OnEnable runs inside that call and
            // reads this field.
            spawnValueCollector = spawnPoints[location];
            Instantiate(tornado, spawnPoints[location].transform.position, spawnPoints[location].transform.rotation);
            SoundManager.instance.PlaySecondarySingle(tornadoSound);

            if (WavesManager.instance.waveNumber >= 4)
            {
                int newLocation = Random.Range(0, spawnPoints.Length);

                // Rerolls until the two points differ, which needs at least two spawn points to
                // finish; the third pick needs at least three.
                while (location == newLocation)
                {
                    newLocation = Random.Range(0, spawnPoints.Length);
                }

                // Each extra tornado appears one frame after the previous one.
                yield return null;

                spawnValueCollector = spawnPoints[newLocation];
                Instantiate(tornado, spawnPoints[newLocation].transform.position, spawnPoints[newLocation].transform.rotation);

                if (waveNumber > 9)
                {
                    int lastLocation = Random.Range(0, spawnPoints.Length);

                    while (lastLocation == newLocation || lastLocation == location)
                    {
                        lastLocation = Random.Range(0, spawnPoints.Length);
                    }

                    yield return null;

                    spawnValueCollector = spawnPoints[lastLocation];
                    Instantiate(tornado, spawnPoints[lastLocation].transform.position, spawnPoints[lastLocation].transform.rotation);

                    if (waveNumber == 15)
                    {
                        for (int i = 0; i < WavesManager.instance.houses.Length; i++)
                        {
                            WavesManager.instance.houses[i].GetComponent<House>().storedTapValue = WavesManager.instance.houses[i].GetComponent<House>().storedTapValue + 1;
                        }
                    }
                    else if (waveNumber == 30)
                    {
                        for (int i = 0; i < WavesManager.instance.houses.Length; i++)
                        {
                            WavesManager.instance.houses[i].GetComponent<House>().storedTapValue = WavesManager.instance.houses[i].GetComponent<House>().storedTapValue + 1;
                        }
                    }
                }
            }
        }
    }
}
