/*
 * The hitbox on a FlyingSkull. A player bullet subtracts the player's damage and starts a
 * knockback using the bullet's velocity. Touching the player damages them and destroys the skull.
 */
using UnityEngine;

public class enemyTrigger : MonoBehaviour
{
    private PlayerController playerReference;
    private FlyingSkull enemyReference;
    // Start is called before the first frame update
    void Start()
    {
        playerReference = GameObject.Find("Player").GetComponent<PlayerController>();
        enemyReference = GetComponentInParent<FlyingSkull>();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet")
        {
            enemyReference.health -= playerReference.damage;

            // FlyingSkull pushes itself with a third of this velocity while knocked.
            enemyReference.playerKnockback = col.attachedRigidbody.velocity;
            enemyReference.IsKnocked = true;
        }

        if (col.tag == "player")
        {
            playerReference.ReceiveDamage(enemyReference.damage, transform.parent, enemyReference.knockback);
            // Calls Death directly, skipping the health check in FlyingSkull.Update that spawns
            // coins.
            enemyReference.Death();
        }
    }
}
