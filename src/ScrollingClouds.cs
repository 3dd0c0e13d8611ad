/*
 * Slides the object right from its start position, wrapping the offset back to 0 after 21.13 units
 * so the motion loops.
 */
using UnityEngine;

public class ScrollingClouds : MonoBehaviour
{
    public float scrollSpeed;

    private Vector2 startPos;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        float newPos = Mathf.Repeat(Time.time * scrollSpeed, 21.13f);
        transform.position = startPos + Vector2.right * newPos;
    }
}
