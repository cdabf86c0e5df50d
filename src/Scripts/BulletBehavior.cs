/*
 * A player projectile that moves along its local right axis. It disappears on hitting a monster,
 * and it spawns a particle before disappearing on hitting ground or an enemy bullet.
 */
using UnityEngine;

public class BulletBehavior : MonoBehaviour
{    
    private Rigidbody2D rb;
    public float speed;

    public GameObject particle;
    public Vector2 knockback;

    public float knockbackDuration;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        // The velocity is set again on every physics step, so speed and direction stay constant.
        rb.velocity = transform.right * speed;
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if(col.tag == "monster")
        {Destroy();}

        if(col.tag == "ground" || col.tag == "enemybullet")
        {Instantiate(particle, transform.position, transform.rotation);Destroy();}
    }
    void Destroy()
    {Destroy(gameObject);}
}
