/*
 * A child trigger of a Brain that passes hits to its parent BrainBehavior: a player bullet
 * subtracts the player's damage from its health, and touching the player deals the brain's damage
 * and knockback, with the parent transform as the source.
 */
using UnityEngine;

public class BrainTrigger : MonoBehaviour
{
    private PlayerController playerReference;
    private BrainBehavior enemyReference;
    // Start is called before the first frame update
    void Start()
    {
        playerReference = GameObject.Find("Player").GetComponent<PlayerController>();
        enemyReference = GetComponentInParent<BrainBehavior>();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "bullet")
        {
            enemyReference.health -= playerReference.damage;
        }

        if (col.tag == "player")
        {
            playerReference.ReceiveDamage(enemyReference.damage, transform.parent, enemyReference.knockback);
        }
    }
}
