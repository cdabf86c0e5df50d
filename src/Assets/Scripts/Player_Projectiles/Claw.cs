/*
 * Fades the sprite's material alpha by transparencyDecrease per second and destroys the object at
 * zero; a rate of 2 empties it in half a second.
 */
using UnityEngine;

public class Claw : MonoBehaviour
{
    public SpriteRenderer sr;
    public float transparencyDecrease;
    private float transparency = 1;
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        transparency -= transparencyDecrease * Time.deltaTime;
        
        sr.material.color = new Color (1,1,1,transparency);

        if (transparency <= 0)
        {
            Destroy(gameObject);
        }
    }
}
