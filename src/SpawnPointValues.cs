/*
 * Per-spawn-point direction that TornadoMovement copies into its own axes.
 */
using UnityEngine;

public class SpawnPointValues : MonoBehaviour
{
    public int xPos;
    public int yPos;
}
