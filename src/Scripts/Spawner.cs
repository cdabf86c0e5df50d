/*
 * Follows the player and spawns three enemy types, each on its own repeating timer. When a type's
 * flag is clear, Update sets the flag and schedules its spawn method; the spawn clears the flag,
 * so the next frame schedules the next spawn, giving one spawn per rate period. Skulls and brains
 * appear at random points near the player, clamped into height bands above them. Mages appear at
 * one of five fixed transforms. Positions are recomputed every frame, so each spawn uses the last
 * values set before the delayed call runs.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{

    private bool HasSpawnedFlyingSkull;
    public GameObject FlyingSkull;
    public float FlyingSkullSpawnRate;
    private Vector2 SpawnPosFlyingSkull;
    public float circleMultiplierFlyingSkull;

    private bool HasSpawnedBrain;
    public GameObject Brain;
    public float BrainSpawnRate;
    private Vector2 SpawnPosBrain;
    public float circleMultiplierBrain;

    private bool HasSpawnedMage;
    public GameObject Mage;
    public float MageSpawnRate;
    private Vector2 SpawnPosMage;
    public float circleMultiplierMage;
    public Transform player;

    public Transform randLoc1;
    public Transform randLoc2;
    public Transform randLoc3;
    public Transform randLoc4;
    public Transform randLoc5;

    private int randnum;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.position;

        // Random offset within a circle of the given radius around the player.
        SpawnPosFlyingSkull = (Vector2)player.position + Random.insideUnitCircle * circleMultiplierFlyingSkull;
        SpawnPosBrain = (Vector2)player.position + Random.insideUnitCircle * circleMultiplierBrain;

        FindRandLoc();

        // Example: with the player at y 0, a rolled y of -3 is clamped to 10, so skulls appear
        // 10–15 above the player and brains 5–8 above.
        SpawnPosFlyingSkull.y = Mathf.Clamp(SpawnPosFlyingSkull.y, player.position.y + 10f, player.position.y + 15f);
        SpawnPosBrain.y = Mathf.Clamp(SpawnPosBrain.y, player.position.y + 5f, player.position.y + 8f);

        if (!HasSpawnedFlyingSkull)
        {
            HasSpawnedFlyingSkull = true;
            // Invoke delay is the spawn rate in seconds; the flag stops a second schedule while
            // one is pending.
            Invoke("SpawnFlyingSkull", FlyingSkullSpawnRate);
        }
        if (!HasSpawnedBrain)
        {
            HasSpawnedBrain = true;
            Invoke("SpawnBrain", BrainSpawnRate);
        }
        if (!HasSpawnedMage)
        {
            HasSpawnedMage = true;
            Invoke("SpawnMage", MageSpawnRate);
        }
    }
    void SpawnFlyingSkull()
    {
        Instantiate(FlyingSkull, SpawnPosFlyingSkull, Quaternion.identity);
        // Clearing the flag lets the next Update schedule another spawn.
        HasSpawnedFlyingSkull = false;
    }
    void SpawnBrain()
    {
        Instantiate(Brain, SpawnPosBrain, Quaternion.identity);
        HasSpawnedBrain = false;
    }
    void SpawnMage()
    {
        Instantiate(Mage, SpawnPosMage, Quaternion.identity);
        HasSpawnedMage = false;
    }

    void FindRandLoc()
    {
        // The integer overload excludes the maximum, so 0–4 each pick one of the five locations.
        randnum = Random.Range(0,5);
        if (randnum == 0)
        {SpawnPosMage = randLoc1.position;}

        if (randnum == 1)
        {SpawnPosMage = randLoc2.position;}

        if (randnum == 2)
        {SpawnPosMage = randLoc3.position;}

        if (randnum == 3)
        {SpawnPosMage = randLoc4.position;}

        if (randnum == 4)
        {SpawnPosMage = randLoc5.position;}
    }
}
