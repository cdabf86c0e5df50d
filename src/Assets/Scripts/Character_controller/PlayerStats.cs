/*
 * Holds the player's starting stats, copied by PlayerController on Start.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour
{
    public int health;
    public int damage;
    public float speed;
    public int gold;
}
