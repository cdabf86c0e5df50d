/*
 * A dropped coin that homes toward the player once they come within closeDistance. GoldTrigger
 * collects it by calling Destroy.
 */
using UnityEngine;

public class GoldCoin : MonoBehaviour
{
    public GameObject particle;
    public float closeDistance;
    public float speed;

    private PlayerController playerScript;

    private Collider2D itsCollider;

    public MonsterStats monsterStat;
    // Start is called before the first frame update
    void Start()
    {
       playerScript = Object.FindObjectOfType<PlayerController>();
       
       itsCollider = GetComponent<Collider2D>();

       
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the coin at least 2 faster than the player; with player speed 6, a speed of 3
        // becomes 8.
        speed = Mathf.Clamp(speed, playerScript.speed + 2, 999f);
        
        if (playerScript.thePlayerItself)
        
        {
        // Compares squared lengths to avoid a square root; closeDistance 3 compares against 9.
        if (((Vector2)(playerScript.thePlayerItself.position - transform.position)).sqrMagnitude < closeDistance * closeDistance)
        transform.position = Vector2.MoveTowards(transform.position, playerScript.thePlayerItself.position, Time.deltaTime*speed);
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
        
    }
}
