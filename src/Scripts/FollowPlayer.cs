/*
 * Moves the camera to the player's position plus Offset at a fixed z of -10 each frame. While
 * ScreenShake.MustShake is set, it also adds ScreenShake's random ShakePos.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;
    public Vector2 Offset;
    private ScreenShake shakeScript;
    private Vector2 DesiredPos;
    // Start is called before the first frame update
    void Start()
    {
        shakeScript = Object.FindObjectOfType<ScreenShake>();
    }

    // Update is called once per frame
    void Update()
    {    
        DesiredPos =  new Vector2(player.position.x + Offset.x, player.position.y + Offset.y);
        if (!shakeScript.MustShake)
        {transform.position = new Vector3(DesiredPos.x, DesiredPos.y, -10);}

        // ShakePos is rerolled each frame by ScreenShake, so the camera jitters around the follow
        // point.
        if (shakeScript.MustShake)
        {transform.position = new Vector3(DesiredPos.x + shakeScript.ShakePos.x , DesiredPos.y + shakeScript.ShakePos.y , -10);}
    }
}
