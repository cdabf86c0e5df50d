/*
 * When the player touches this trigger, it gives the player gold and destroys the parent coin.
 */
using UnityEngine;

public class GoldTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "player")
        {col.gameObject.GetComponentInParent<PlayerController>().CollectGold();

        GetComponentInParent<GoldCoin>().Destroy();
        }
    }
}
