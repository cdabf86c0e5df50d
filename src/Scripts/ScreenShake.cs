using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    public float shakeAmt;
    public float shakeDuration;
    public bool MustShake;
    private float shakeTimer;
    public Vector2 ShakePos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A new offset within radius shakeAmt is drawn every frame, even when not shaking.
        ShakePos = Random.insideUnitCircle * shakeAmt;

        // Setting MustShake elsewhere starts a shake, which ends after shakeDuration; the timer
        // only resets when it runs out, so a shake restarted midway ends early.
        if (MustShake)
        {shakeTimer+= Time.deltaTime;}

        if (shakeTimer >= shakeDuration)
        {MustShake = false;
        shakeTimer = 0f;}
    }
}
