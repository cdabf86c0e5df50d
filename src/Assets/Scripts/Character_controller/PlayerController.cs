/*
 * Drives the player from input. Start copies health, damage, speed and gold from the scene's
 * PlayerStats. Update handles jumping, death and the knockback timer. FixedUpdate sets horizontal
 * velocity, refreshes the ground check and turns the player toward the side of the camera the
 * mouse is on. The damage methods lower health and set a knockback velocity, and the IsKnocked
 * flag they raise stops FixedUpdate from overwriting that velocity until Knocked has counted
 * knockbackDuration seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public Transform thePlayerItself;
    private Rigidbody2D rb;
    private float moveInput;
    public int health;
    public int damage;
    public float speed;
    public float jumpForce;
    public int gold;
    public Animator animator;
    private float horizontalMove;
    public bool facingRight = true;
    public Transform cam;
    private PlayerStats playerStats;
    public bool IsDead = false;
    public bool isGrounded;
    public Transform groundCheck;
    public float checkRadius;
    public LayerMask WhatIsGround;
    public int extraJumps;
    /// <summary>
    /// Jumps left for this airborne stretch, refilled from extraJumpsValue on every frame
    /// isGrounded is true.
    /// </summary>
    public int extraJumpsValue;
    
    public float knockbackDuration;
    public bool IsKnocked = false;
    private float knockbackTimer;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        playerStats = FindObjectOfType<PlayerStats>();
        health = playerStats.health;
        damage = playerStats.damage;
        speed = playerStats.speed;
        gold = playerStats.gold;
    }

    void Update()
    {
        // Health at or below zero reloads the active scene through Dead.
        if (health <= 0)
        {
            Dead();
        }
        
        // isGrounded is written in FixedUpdate, so this reads the last physics step's result.
        if (isGrounded == true)
        {
            extraJumps = extraJumpsValue;
            animator.SetBool("IsGrounded", true);
        }
        else
        {
            animator.SetBool("IsGrounded", false);

        }


        // Each Space press while extraJumps is above zero sets an upward velocity of jumpForce and
        // spends one; because the ground refill runs first, a grounded press always lands here
        // unless extraJumpsValue is 0.
        if (Input.GetKeyDown(KeyCode.Space) && extraJumps > 0)
        {
            rb.velocity = Vector2.up * jumpForce;
            extraJumps--;
        }

        else if (Input.GetKeyDown(KeyCode.Space) && extraJumps == 0 && isGrounded == true)
        {
            rb.velocity = Vector2.up * jumpForce;
        }

        Knocked();
    }
    
    void FixedUpdate()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        moveInput = Input.GetAxis("Horizontal");

        // Skipped during knockback so the velocity set by a damage method is not replaced by
        // input.
        if (!IsKnocked)
        {
            rb.velocity = new Vector2(moveInput * speed, rb.velocity.y);
        }
        
        // The raw axis feeds only the animator, kept non-negative by Mathf.Abs.
        horizontalMove = Input.GetAxisRaw("Horizontal") * speed;
        animator.SetFloat("Speed", Mathf.Abs(horizontalMove));
        
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, WhatIsGround);

        
        // Facing follows the mouse's world x against the camera's x: at or right of it faces
        // right, left of it faces left.
        if (!facingRight && (mousePos.x - cam.position.x >= 0))
        {
            Flip();
        }
        else if (facingRight && (mousePos.x - cam.position.x < 0))
        {
            Flip();
        }
    }

    /// <summary>
    /// Pushes the player away from the enemy: when right of it Knockback is used as given,
    /// otherwise x is mirrored, so (5, 3) becomes (-5, 3).
    /// </summary>
    public void ReceiveDamage(int DamageToPlayer, Transform EnemyPos, Vector2 Knockback)
    {
        GameObject.FindWithTag("MainCamera").GetComponent<ScreenShake>().MustShake = true;
        
        health -= DamageToPlayer;
        if (this.transform.position.x > EnemyPos.position.x)
        {
            rb.velocity = Knockback;
            IsKnocked = true;
        }
        else
        {
            rb.velocity = new Vector2(-Knockback.x,Knockback.y);
            IsKnocked = true;
        }
        
    }
    
    /// <summary>
    /// The bullet's velocity becomes the player's velocity as is, with no side check.
    /// </summary>
    public void ReceiveBulletDamage(int DamageToPlayer, Vector2 BulletVelocity)
    {
        GameObject.FindWithTag("MainCamera").GetComponent<ScreenShake>().MustShake = true;

        health -= DamageToPlayer;
        rb.velocity = BulletVelocity;
        IsKnocked = true;
    }

    public void CollectGold()
    {
        gold += 1;
    }
    
    private void Flip()    
    {
        // A 180-degree turn about Y mirrors the body and its children.
        transform.Rotate(0f, 180f, 0f);
        facingRight = !facingRight;
    }
    private void Knocked()
    {
        if (IsKnocked)
        {
            // The timer only returns to 0 when knockback ends, so a hit during knockback keeps the
            // time already counted.
            if (knockbackTimer >= knockbackDuration)
            {
                IsKnocked = false;
                knockbackTimer = 0;
            }
            else
            {
                knockbackTimer += Time.deltaTime;
            }
        }
    }

    private void Dead()
    {
        IsDead = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
