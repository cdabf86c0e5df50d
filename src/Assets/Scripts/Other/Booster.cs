/*
 * Launches a collider tagged player entering this trigger by setting its vertical velocity to
 * boostAmt while keeping its horizontal speed.
 */
using UnityEngine;

public class Booster : MonoBehaviour
{
    public LayerMask WhatIsPlayer;
    public float boostAmt;
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "player")
        {
            col.attachedRigidbody.velocity = new Vector2(col.attachedRigidbody.velocity.x, boostAmt);
        }
    }
}
