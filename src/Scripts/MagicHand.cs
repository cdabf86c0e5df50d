/*
 * The player's weapon. Each frame it rotates to point at the mouse. While Fire1 is held and it is
 * off cooldown, it spawns attackAmountOnce bullets from FirePoint, and ReadyToShoot clears the
 * cooldown AttackSpeed seconds later.
 */
using UnityEngine;

public class MagicHand : MonoBehaviour
{
    public GameObject bullet;
    public Transform FirePoint;

    private bool HasShot;
    public float AttackSpeed;

    public int attackAmountOnce;
    
    public Animator animator;

    public bool IsShooter = true;

    public PlayerController PlayerScript;
    // Start is called before the first frame update
    void Start()
    {
        PlayerScript = Object.FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 difference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        difference.Normalize();

        float rotation = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        // Atan2 gives the angle from +x, and subtracting 90 points the local up axis at the mouse;
        // with the mouse straight above, 90 becomes 0.
        transform.rotation = Quaternion.Euler(0f, 0f, rotation - 90);

        if (Input.GetButton("Fire1") && !HasShot)
        {
            // All bullets share one position and rotation. Each pass schedules another
            // ReadyToShoot, and all of them fire at the same moment.
            for (int i = 0; i < attackAmountOnce; i++)
            {
            Instantiate(bullet, FirePoint.position, FirePoint.rotation);
            HasShot = true;
            Waiting();
            }
        }
    }
    void Waiting()
    {
            Invoke("ReadyToShoot", AttackSpeed);
    }
    void ReadyToShoot()
    {
        HasShot = false;
    }
}
