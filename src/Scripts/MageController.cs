/*
 * A ground enemy that walks along its facing. It turns around when the ray below groundDetector
 * finds no ground, and it turns toward the player when a horizontal ray hits them. While it sees
 * the player, it launches bubbles on a cooldown. Health is lowered by MageTrigger, and at zero the
 * mage drops a coinSpreader and destroys itself.
 */
using UnityEngine;

public class MageController : MonoBehaviour
{
    private Rigidbody2D rb;
    //monster stats
    public MonsterStats Stats;
    //stats
    public int health;
    public int damage;
    public float speed;
    public int reward;

    public LayerMask whatIsGround;
    public LayerMask whatIsPlayer;
    public Transform groundDetector;
    public float distance = 0.2f;
    //facing right
    public bool IsFacingRight;

    //attack
    private bool HasAttacked;
    public float attackSpeed;
    public GameObject bubblePrefab;
    public Transform firePoint;

    //detection
    public float playerDetectionDistance;
    public bool playerDetected;

    public float randAttackHeight;

    public GameObject coinSpreader;
    
    public Vector2 knockback;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        health = Stats.health;
        damage = Stats.damage;
        speed = Stats.speed;
        reward = Stats.reward;
        knockback = Stats.knockback;
    }

    // Update is called once per frame
    void Update()
    {
        Move();

        // The facing chosen by PlayerDetection is only applied by next frame's Flip.
        Flip();

        PlayerDetection();

        OffensiveBehavior();

        DeathCheck();
    }

    void Move()
    {
        // transform.right is horizontal here, so the vertical velocity is reset to zero each
        // frame.
        rb.velocity = transform.right * speed;
    }
    void Flip()
    {
        RaycastHit2D groundInfo = Physics2D.Raycast(groundDetector.position, Vector2.down, distance, whatIsGround);

        // Implicit Unity conversion: a missing collider means no ground within distance, so the
        // mage reverses.
        if (groundInfo.collider == false)
        {
            IsFacingRight = !IsFacingRight;
        }

        if (IsFacingRight)
        {transform.eulerAngles = new Vector2(0,0);}

        // Turning 180° about y makes transform.right point left, which reverses Move.
        if (!IsFacingRight)
        {transform.eulerAngles = new Vector2(0,180);}
    }
    void PlayerDetection()
    {
        RaycastHit2D playerInfoR = Physics2D.Raycast(transform.position, Vector2.right, playerDetectionDistance, whatIsPlayer);
        RaycastHit2D playerInfoL = Physics2D.Raycast(transform.position, Vector2.left, playerDetectionDistance, whatIsPlayer);

        // If the player is on both sides, the right ray wins.
        if(playerInfoR == true)
        {IsFacingRight = true;
        playerDetected = true;
        }
        else if(playerInfoL == true)
        {IsFacingRight = false;
        playerDetected = true;
        }
        // Detection clears only when neither ray hits.
        if(playerInfoR == false && playerInfoL == false)
        {playerDetected = false;}
    }
    void OffensiveBehavior()
    {
        if(!HasAttacked && playerDetected)
        {
            Attack();
        }
    }
    void Attack()
    {
        // Example: with firePoint y 2 and randAttackHeight 1, the bubble spawns between y 2 and 3.
        Vector2 randAttackPosition = new Vector2(firePoint.position.x, firePoint.position.y + Random.Range(0f, randAttackHeight));

        // The bubble takes the mage's rotation, so its right axis matches the mage's facing.
        Instantiate(bubblePrefab, randAttackPosition, transform.rotation);

        HasAttacked = true;
        Invoke("ReadyToAttack", attackSpeed);
    }
    void ReadyToAttack()
    {
        HasAttacked = false;
    }

    void DeathCheck()
    {
        if(health <= 0)
        {
            Instantiate(coinSpreader, transform.position, Quaternion.identity);
            Death();
        }
    }
    public void Death()
    {
        Destroy(gameObject);
    }
}
