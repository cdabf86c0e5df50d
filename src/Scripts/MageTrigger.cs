/*
 * A child trigger on a Mage that passes hits to its parent MageController: a player bullet
 * subtracts the player's damage from its health, and touching the player deals the mage's damage
 * and knockback, with the parent transform as the source.
 */
using UnityEngine;

public class MageTrigger : MonoBehaviour
{
    private PlayerController playerReference;
    private MageController enemyReference;
    // Start is called before the first frame update
    void Start()
    {
        playerReference = GameObject.Find("Player").GetComponent<PlayerController>();
        enemyReference = GetComponentInParent<MageController>();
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
