/*
 * A turret-style enemy that turns its right axis toward the player every frame. It fires
 * bulletPref from firePoint whenever it is off cooldown, and each shot is rotated by a random
 * spread.
 */
using UnityEngine;

public class GunEnemy : MonoBehaviour
{
    public Transform firePoint;
    private Rigidbody2D rb;
    public Vector2 playerDetection;
    public float attackSpeed;
    public float lackofAccuracy;

    private bool HasShot;

    private Transform player;

    public GameObject bulletPref;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Finds the player by the tag "player", not by name as the other enemies do.
        player = GameObject.FindWithTag("player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        MoveBehavior();
        OffensiveBehavior();
    }
    void MoveBehavior()
    {
    transform.right = player.position - transform.position;
    
    }
    void OffensiveBehavior()
    {
        if (!HasShot)
        {Shoot();}
    }
    void Shoot()
    {
        // Spread is set relative to the aimed body; lackofAccuracy 10 gives an angle between -10°
        // and 10°.
        firePoint.localRotation = Quaternion.Euler(0, 0, Random.Range(-lackofAccuracy, lackofAccuracy));
        Instantiate(bulletPref, firePoint.position, firePoint.rotation);
        HasShot = true;
        // HasShot blocks shooting until ReadyToAttack runs attackSpeed seconds later.
        Invoke("ReadyToAttack", attackSpeed);
    }
    void ReadyToAttack()
    {
        HasShot = false;
    }
}
