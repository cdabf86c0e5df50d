using UnityEngine;

/// <summary>
/// Projectile that flies along its own +X and is removed on hitting the player, ground or a player
/// bullet.
/// </summary>
public class BrainSpit : MonoBehaviour
{
    private Rigidbody2D rb;
    //STATS
    private int damage;
    private float speed;
    private float knockbackMultiplier;

    public Vector2 knockback;

    //ANOTHER THING IF CHANGING STATS
    public ProjectileStats Stats;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        damage = Stats.damage;
        speed = Stats.speed;
        knockbackMultiplier = Stats.knockbackMultiplier;
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is overwritten every frame, so gravity and collisions never bend its path.
        rb.velocity = speed * transform.right;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "player")
        {col.GetComponentInParent<PlayerController>().ReceiveBulletDamage(damage, rb.velocity * knockbackMultiplier); Destroy();}

        if(col.tag == "ground" || col.tag == "bullet")
        {Destroy();}
    }
    void Destroy()
    {Destroy(gameObject);}
}
