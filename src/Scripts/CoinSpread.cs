/*
 * Spawned where a monster dies. It drops that monster's reward in coins one at a time, each at a
 * random point within emition units. The first coin drops at once; Waiting then counts it off and
 * allows the next.
 */
using UnityEngine;

public class CoinSpread : MonoBehaviour
{
    public GameObject goldCoin;
    public MonsterStats monsterStats;
    public float spreadDuration;
    private float durationBetweenSpread;
    public float emition;
    private Vector2 SpreadDistance;
    private Vector3 SpreadPosition;
    private int coinsLeft;
    private bool Spread;

    // Start is called before the first frame update
    void Start()
    {
        coinsLeft = monsterStats.reward;
        // Example: reward 5 and spreadDuration 1 give 0.2 s between coins, so drops happen at 0,
        // 0.2, 0.4, 0.6 and 0.8 s. A reward of 0 spawns no coins.
        durationBetweenSpread = spreadDuration / monsterStats.reward;
    }

    // Update is called once per frame
    public void Update()
    {
        SpreadDistance = Random.insideUnitCircle * emition;
        SpreadPosition = new Vector3(transform.position.x + SpreadDistance.x, transform.position.y + SpreadDistance.y, 0);
        
        if (!Spread && coinsLeft > 0)
        {Instantiate(goldCoin, SpreadPosition, Quaternion.identity);
        Spread = true;
        Invoke("Waiting", durationBetweenSpread);}
    }
    void Waiting()
    {
        coinsLeft -= 1;
        Spread = false;
    }
}
