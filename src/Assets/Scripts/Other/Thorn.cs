/*
 * Sets an upward velocity of verticalSpeed when entering a trigger tagged ground and stops all
 * motion when leaving one.
 */
using UnityEngine;

public class Thorn : MonoBehaviour
{
    public float verticalSpeed;
    public Transform groundDetection;

    public float distance;

    private Rigidbody2D rb;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ground")
        {
            // Replaces the whole velocity, so any horizontal motion is dropped.
            rb.velocity = Vector2.up * verticalSpeed;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "ground")
        {
            Stop();
        }
    }

    private void Stop()
    {
        // Zeroes both axes at once.
        rb.velocity = new Vector2(0,0);
    }
}
