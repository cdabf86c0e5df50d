using UnityEngine;

public class IgnoreLayers : MonoBehaviour
{
/// <summary>
/// Runs once and changes global Physics2D settings, which stay in effect after this object is gone.
/// Layer numbers must match the project's layer list.
/// </summary>
private void Start() 
	{
		//MonsterLayer and monster layer
		Physics2D.IgnoreLayerCollision(10, 12);

		//monster layer and monsterbullet
		Physics2D.IgnoreLayerCollision(11, 11);

		//monster layer and ground
		Physics2D.IgnoreLayerCollision(11, 12);

		//monster layer and monster hitbox
		Physics2D.IgnoreLayerCollision(11, 14);

		//ground and monster hitbox
		Physics2D.IgnoreLayerCollision(12, 14);

		//monster hitbox and monster hitbox
		Physics2D.IgnoreLayerCollision(14, 14);

		//bullet and bullet
		Physics2D.IgnoreLayerCollision(15, 15);

		//bullet and ground
		Physics2D.IgnoreLayerCollision(15, 12);

		//monsterbullet and player
		Physics2D.IgnoreLayerCollision(11,9);

		//ground and ground
		Physics2D.IgnoreLayerCollision(12,12);


	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
