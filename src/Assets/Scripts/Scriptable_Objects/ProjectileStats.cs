/*
 * Asset holding a projectile's damage, speed and knockback multiplier.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Projectile", menuName = "New Projectile")]
public class ProjectileStats : ScriptableObject
{
    public int damage;
    public float speed;
    public float knockbackMultiplier;
}
