/*
 * A flying enemy that orbits a small circle while the player is out of range, then chases the
 * player and spits projectiles at them. Update runs its steps in a fixed order each frame: orbit,
 * face the player, detect the player, chase, check attack range, spit, check death.
 * PlayerDetection keeps moving Center to the current position while the player is near, so the
 * orbit resumes where the chase stopped. Spit uses HasSpat and a delayed ReadyToSpit call as its
 * cooldown. Health is lowered from outside by BrainTrigger, and at zero the brain drops a
 * goldSpreader and destroys itself.
 */
using UnityEngine;

public class BrainBehavior : MonoBehaviour
{
    private Rigidbody2D rb;
    /// <summary>
    /// Orbit rate in radians per second; at 5, a full turn of 2π takes about 1.26 seconds.
    /// </summary>
    private float RotateSpeed = 5f;
    private float Radius = 0.1f;
    private Transform player;

    //monsterStats
    public MonsterStats Stats;

    //detect player
    public bool playerDetected;
    public LayerMask playerLayer;
    public float detectRadius;

    //facingright
    private bool facingRight;


    //STATS

    public int health;
    public int damage;
    public float speed;
    public int reward;
    public Vector2 knockback;

    //offense
    public float attackSpeed;
    private bool HasSpat;
    public float attackRadius;
    public bool IsInAttackRange;
    public GameObject brainLiquid;

    //1fm -1bm -2bm
    private Vector2 Center;
    /// <summary>
    /// Orbit angle in radians; it keeps its value while chasing, so the orbit picks up at the same
    /// phase afterwards.
    /// </summary>
    private float Angle;
    //2fm
    private Vector2 Speed;

    //2bm
    private Transform firePoint;

    //gold drop on death
    public GameObject goldSpreader;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Needs a scene object named exactly "Player"; Find returns null otherwise, and reading
        // .transform then throws.
        player = GameObject.Find("Player").transform;
        health = Stats.health;
        damage = Stats.damage;
        speed = Stats.speed;
        reward = Stats.reward;
        knockback = Stats.knockback;
        //1fm -1bm - 2bm
        Center = transform.position;
        //2fm
        Speed = new Vector2(speed, speed);

        //2bm
        firePoint = transform.GetChild(0);
    }

    // Update is called once per frame
    void Update()
    {
        Movement();
        Rotate();
        // Runs after Movement, so Movement acts on last frame's detection result.
        PlayerDetection();
        Maintain();
        // Runs after Maintain, so Maintain uses last frame's IsInAttackRange.
        DesiredPosCheck();
        Offense();
        DeathCheck();
    }

    void Movement()
    {
        // True only when the player is not detected.
        if(!playerDetected == true)
        {   
            // Follow a circle
            Angle += RotateSpeed * Time.deltaTime;
            // At Angle 0 the offset is (0, 0.1), directly above Center.
            Vector2 offset = new Vector2(Mathf.Sin(Angle), Mathf.Cos(Angle)) * Radius;
            transform.position = Center + offset;
        }
    }
    void Rotate()
    {
        // Equal x counts as facing right.
        if (player.position.x >= transform.position.x)
        {facingRight = true;

        
        }

        if (player.position.x < transform.position.x)
        {facingRight = false;
        
        }


        // A 180° turn about y mirrors the sprite to face right.
        if (facingRight)
        {transform.eulerAngles = new Vector2(0,180);}

        if (!facingRight)
        {transform.eulerAngles = new Vector2(0,0);}
    }
    void PlayerDetection()
    {
        if(Physics2D.OverlapCircle(transform.position, detectRadius, playerLayer) != null)
        {playerDetected = true;
        // Moving the orbit center along with the chase keeps the enemy from snapping back to its
        // spawn point when the player escapes.
        Center = transform.position;}

        if(Physics2D.OverlapCircle(transform.position, detectRadius, playerLayer) == null)
        {playerDetected = false;}
    }

    void Maintain()
    {
        if (playerDetected == true && IsInAttackRange == false)
        {
            // MoveTowards never overshoots the player, and the chase stops once the player is
            // within attackRadius.
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
    }
    void DesiredPosCheck()
    {
        if(Physics2D.OverlapCircle(transform.position, attackRadius, playerLayer) != null)
        {
            IsInAttackRange = true;
        }
        
        if(Physics2D.OverlapCircle(transform.position, attackRadius, playerLayer) == null)
        {
            IsInAttackRange = false;
        }
    }
    void Offense()
    {
        if(IsInAttackRange == true && !HasSpat)
        {
            Spit();
        }
    }
    void Spit()
    {
        Instantiate(brainLiquid, firePoint.position, firePoint.rotation);

        HasSpat = true;

        // Invoke finds the method by its name string, so renaming ReadyToSpit silently ends the
        // cooldown reset.
        Invoke("ReadyToSpit", attackSpeed);
    }
    void ReadyToSpit()
    {
        HasSpat = false;
    }

    void DeathCheck()
    {
        // Health is an int; with health 3 and a hit of 5 it becomes -2, which still counts as
        // dead.
        if(health <= 0)
        {
            Instantiate(goldSpreader, transform.position, Quaternion.identity);
            Death();
        }
    }
    void Death()
    {
        Destroy(gameObject);
    }
}
