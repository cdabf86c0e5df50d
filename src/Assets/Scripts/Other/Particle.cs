using UnityEngine;

public class Particle : MonoBehaviour
{
    private ParticleSystem particle;
    private float i;
    
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
    }
    

    void Update()
    {
        i += Time.deltaTime;
        if(i > 2)
        {
            Destroy(gameObject);
        }
    }
}
