using UnityEngine;

public class Spawner : MonoBehaviour
{

    private bool HasSpawnedFlyingSkull;
    public GameObject FlyingSkull;
    public float FlyingSkullSpawnRate;
    private Vector2 OffsetFlyingSkull;
    public float circleMultiplierFlyingSkull;

    private bool HasSpawnedBrain;
    public GameObject Brain;
    public float BrainSpawnRate;
    private Vector2 OffsetBrain;
    public float circleMultiplierBrain;

    private bool HasSpawnedMage;
    public GameObject Mage;
    public float MageSpawnRate;
    private Vector2 OffsetMage;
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

        OffsetFlyingSkull = (Vector2)player.position + Random.insideUnitCircle * circleMultiplierFlyingSkull;
        OffsetBrain = (Vector2)player.position + Random.insideUnitCircle * circleMultiplierBrain;

        FindRandLoc();

        OffsetFlyingSkull.y = Mathf.Clamp(OffsetFlyingSkull.y, player.position.y + 10f, player.position.y + 15f);
        OffsetBrain.y = Mathf.Clamp(OffsetBrain.y, player.position.y + 5f, player.position.y + 8f);

        if (!HasSpawnedFlyingSkull)
        {
            HasSpawnedFlyingSkull = true;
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
        Instantiate(FlyingSkull, OffsetFlyingSkull, Quaternion.identity);
        HasSpawnedFlyingSkull = false;
    }
    void SpawnBrain()
    {
        Instantiate(Brain, OffsetBrain, Quaternion.identity);
        HasSpawnedBrain = false;
    }
    void SpawnMage()
    {
        Instantiate(Mage, OffsetMage, Quaternion.identity);
        HasSpawnedMage = false;
    }

    void FindRandLoc()
    {
        randnum = Random.Range(0,5);
        if (randnum == 0)
        {OffsetMage = randLoc1.position;}

        if (randnum == 1)
        {OffsetMage = randLoc2.position;}

        if (randnum == 2)
        {OffsetMage = randLoc3.position;}

        if (randnum == 3)
        {OffsetMage = randLoc4.position;}

        if (randnum == 4)
        {OffsetMage = randLoc5.position;}
    }
}
