/*
 * Each frame sets the limb sprites' sorting orders from the controller's facing, so the left and
 * right limbs swap front and back when the player turns.
 */
using UnityEngine;

public class PlayerVisual : MonoBehaviour
{
   public PlayerController PlayerScript;
   public SpriteRenderer LeftArm;
   public SpriteRenderer MagicArm;
   public SpriteRenderer LeftLeg;
   public SpriteRenderer RightLeg;

   void Start()
   {
      // Replaces any Inspector assignment with the first PlayerController found in the scene.
      PlayerScript = FindObjectOfType<PlayerController>();
   }
   
   void Update()
   {
      if (PlayerScript.facingRight)
      {
         LeftArm.sortingOrder = -1;
         MagicArm.sortingOrder = 2;

         LeftLeg.sortingOrder = -1;
         RightLeg.sortingOrder = 1;

      }
      else if (PlayerScript.facingRight == false)
      {
         LeftArm.sortingOrder = 1;
         MagicArm.sortingOrder = -2;

         LeftLeg.sortingOrder = 1;
         RightLeg.sortingOrder = -1;
      }
   }
}
