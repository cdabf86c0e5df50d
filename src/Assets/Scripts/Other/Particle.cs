/*
 * Destroys its GameObject once more than two seconds have passed since it began updating.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    private ParticleSystem particle;
    private float lifeTimer;
    
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
    }
    

    void Update()
    {
        lifeTimer += Time.deltaTime;
        if(lifeTimer > 2)
        {
            Destroy(gameObject);
        }
    }
}
