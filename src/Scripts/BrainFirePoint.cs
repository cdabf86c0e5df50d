using UnityEngine;

public class BrainFirePoint : MonoBehaviour
{
    private Transform player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Points local +X at the player; spit copies this rotation and flies along its own +X.
        transform.right = player.position - transform.position;
    }
}
