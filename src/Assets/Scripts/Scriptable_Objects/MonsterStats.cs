/*
 * Asset holding a monster's health, damage, speed, reward and knockback values.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Monster", menuName = "New Monster")]
public class MonsterStats : ScriptableObject
{
    public int health;
    public int damage;
    public float speed;
    public int reward;
    public Vector2 knockback;
}
