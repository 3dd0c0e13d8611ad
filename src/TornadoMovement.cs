/*
 * Moves a spawned tornado in a fixed direction taken from its spawn point. It wrecks any House it
 * touches and destroys itself on reaching a Border.
 */
using UnityEngine;

public class TornadoMovement : MonoBehaviour
{
    public float movementSpeed;
    public int xAxis;
    public int yAxis;

    public AudioClip houseCrash;

    public void OnEnable()
    {
        // Reads the spawn point that SpawnManager stored just before instantiating this tornado.
        xAxis = SpawnManager.instance.spawnValueCollector.GetComponent<SpawnPointValues>().xPos;
        yAxis = SpawnManager.instance.spawnValueCollector.GetComponent<SpawnPointValues>().yPos;
    }

    public void Update()
    {
        // Speed is per second, scaled by deltaTime, so tornadoes cross at any frame rate and stop
        // while time is frozen.
        transform.Translate(new Vector2(xAxis, yAxis) * movementSpeed * Time.deltaTime);
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("House"))
        {
            SoundManager.instance.PlaySingle(houseCrash);
            // Any house that is hit goes back to stage 0 with sprite 4, whatever stage it had
            // reached.
            other.gameObject.GetComponent<SpriteRenderer>().sprite = other.gameObject.GetComponent<House>().sprites[4];
            other.gameObject.GetComponent<House>().destroyed = true;
            other.gameObject.GetComponent<House>().stages = 0;
        }

        if (other.gameObject.CompareTag("Border"))
        {
            Destroy(gameObject);
        }
    }
}
