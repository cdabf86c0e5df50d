/*
 * A key-driven shop that spends the player's gold. Key 1 heals, key 2 lowers MagicHand's cooldown,
 * and key 3 grants an extra jump. Each purchase needs enough gold and subtracts the cost.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    
    private PlayerController playerScript;
    private MagicHand gunScript;

    public int healCost;
    public int healAmount;
    public int attackSpeedCost;
    public float attackSpeedAmount;
    public int extraJumpCost;
    // Start is called before the first frame update
    void Start()
    {
        playerScript = Object.FindObjectOfType<PlayerController>();

        gunScript = Object.FindObjectOfType<MagicHand>();

    }

    // Update is called once per frame
    void Update()
    {
        // Having exactly the cost is enough to buy.
        if (Input.GetKeyDown("1") && playerScript.gold >= healCost)
        {
            playerScript.health += healAmount;
            playerScript.gold -= healCost;
        }
        
        if (Input.GetKeyDown("2") && playerScript.gold >= attackSpeedCost)
        {
            // Lowers the delay MagicHand waits between volleys.
            gunScript.AttackSpeed -= attackSpeedAmount;
            playerScript.gold -= attackSpeedCost;
        }

        // Cannot be bought once extraJumpsValue is 1 or more.
        if (Input.GetKeyDown("3") && playerScript.gold >= extraJumpCost && playerScript.extraJumpsValue < 1)
        {
            playerScript.extraJumpsValue += 1;
            playerScript.gold -= extraJumpCost;
        }
    }
}
