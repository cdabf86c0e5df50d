using UnityEngine;

/// <summary>
/// Straight-flying enemy projectile with damage and knockback set in the inspector.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    public int damage;
    public bool IsAbleToPenetrate;

    public Vector2 knockback;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = transform.right * speed; 
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "player")
        {col.gameObject.GetComponentInParent<PlayerController>().ReceiveDamage(damage, transform, knockback);
        // A penetrating bullet keeps flying after a hit and damages again on each new trigger
        // entry.
        if (!IsAbleToPenetrate)
            {Destroy();}
        }
    }
    void Destroy()
    {Destroy(gameObject);}
}
