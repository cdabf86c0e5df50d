/*
 * A flying enemy that moves straight at the player in FixedUpdate. When enemyTrigger flags a
 * bullet hit, Update takes over for 0.15 s: it pushes the skull with a third of the bullet's
 * velocity and spins it, then the chase resumes with velocity zeroed and rotation reset. At zero
 * health it spawns a coinSpreader and destroys itself.
 */
using UnityEngine;

public class FlyingSkull : MonoBehaviour
{
    private Rigidbody2D rb;
    private PlayerController playerScript;
    private ScreenShake shakeScript;

    //monster stats
    public MonsterStats Stats;

    //stats
    public int health;
    public int damage;
    public float speed;
    public int reward;

    //death
    private bool IsDead;
    public GameObject coinSpreader;

    //move
    public bool IsKnocked;
    private float knockbackTimer;
    public Vector2 knockback;
    public Vector2 playerKnockback;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        playerScript = Object.FindObjectOfType<PlayerController>();
        shakeScript = Object.FindObjectOfType<ScreenShake>();

        health = Stats.health;
        damage = Stats.damage;
        speed = Stats.speed;
        reward = Stats.reward;
        knockback = Stats.knockback;

    }

    // Update is called once per frame
    void Update()
    {
        // IsDead stops the coins from spawning twice before the destroy takes effect at the end of
        // the frame.
        if (health <= 0 && !IsDead)
        { 
            
            Instantiate(coinSpreader, transform.position, Quaternion.identity);
            Death();
        }

        if (IsKnocked )
        { 
        knockbackTimer += Time.deltaTime;

        // Example: a bullet velocity of (12, 0) pushes the skull at (4, 0).
        rb.velocity = playerKnockback/3f;

        transform.Rotate(0,0,15f);

        }
        // The timer only runs while knocked. A second hit during a knockback does not reset it, so
        // the knockback still ends at the first 0.15 s mark.
        if (knockbackTimer >= 0.15f)
        {
            IsKnocked = false;
            knockbackTimer = 0f;
        }
    }

    void FixedUpdate()
    {
        if (IsKnocked == false)
        {
            transform.position = Vector2.MoveTowards(transform.position, playerScript.thePlayerItself.position, Time.deltaTime*speed);
            // Clearing velocity and rotation here removes any leftover push and spin from the
            // knockback.
            rb.velocity = new Vector2(0f,0f);
            transform.rotation = Quaternion.identity;

            
        }
    }

    public void Death()
    {
        IsDead = true;
        Destroy(gameObject);
    }
}
