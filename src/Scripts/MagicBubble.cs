/*
 * A mage projectile that moves horizontally along its facing at Stats speed. Its vertical velocity
 * flips between up and down every floatDuration seconds, so it travels in a zigzag. It damages the
 * player on contact, and it pops with a particle on ground or on a player bullet.
 */
using UnityEngine;

public class MagicBubble : MonoBehaviour
{
    private Rigidbody2D rb;
    public float horizontalSpeed;

    //stats
    public int damage;

    //floaty
    private bool HasRisen;
    public float floatDuration;

    public float verticalSpeed;

    private float floatTimer;

    public Vector2 knockback;

    public GameObject bubbleParticle;

    //monster stats
    public ProjectileStats Stats;

    public float knockbackMultiplier;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        damage = Stats.damage;
        // Stats speed sets only the horizontal part; the vertical part comes from verticalSpeed.
        horizontalSpeed = Stats.speed;
        knockbackMultiplier = Stats.knockbackMultiplier;
    }

    // Update is called once per frame
    void Update()
    {
        Maintain();
    }
    void Maintain()
    {
        Vector2 vel = rb.velocity;
        vel.x = transform.right.x * horizontalSpeed;

        floatTimer += Time.deltaTime;

        // Example: floatDuration 0.5 means rising for 0–0.5 s, falling for 0.5–1 s, and so on.
        if (floatTimer >= floatDuration)
        {
            HasRisen = !HasRisen;
            floatTimer = 0f;
        }

        if (!HasRisen)
        {
        // A y-rotation does not change transform.up, so this is +verticalSpeed whichever way the
        // bubble faces.
        vel.y = transform.up.y * verticalSpeed;
        }

        else if (HasRisen)
        {
        vel.y =-transform.up.y * verticalSpeed;

        }
        rb.velocity = vel;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "player")
        {col.gameObject.GetComponentInParent<PlayerController>().ReceiveBulletDamage(damage, rb.velocity); Destroy();}

        // Ground and player bullets both pop the bubble, and only these hits spawn the particle.
        if(col.tag == "ground" || col.tag == "bullet")
        {Instantiate(bubbleParticle, transform.position, transform.rotation); Destroy();}
    }
    void Destroy()
    {Destroy(gameObject);}
}
