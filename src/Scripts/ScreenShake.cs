using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    public float shakeAmt;
    public float shakeDuration;
    public bool MustShake;
    private float i;
    public Vector2 ShakePos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ShakePos = Random.insideUnitCircle * shakeAmt;

        if (MustShake)
        {i+= Time.deltaTime;}

        if (i >= shakeDuration)
        {MustShake = false;
        i = 0f;}
    }
}
