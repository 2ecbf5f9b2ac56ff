/*
 * Tracks a humvee's health: damage subtracts from it, and at zero or below counts the kill once,
 * spawns the explosion if one is set, and destroys the vehicle.
 */
using UnityEngine;

public class humvee_controller : MonoBehaviour
{
    int my_pos_id = -1;
    bool is_destroyed;
    public int total_health = 50;
    public GameObject explosion;

    public void set_spawn_id(int id)
    {
        my_pos_id = id;
    }

    /// <summary>
    /// The flag keeps a destroyed humvee from being counted twice.
    /// </summary>
    public void damage(int damage_amount)
    {
        if (is_destroyed)
        {
            return;
        }
        total_health -= damage_amount;
        // With the default 50, two hits of 25 reach 0 and destroy it.
        if (total_health <= 0)
        {
            is_destroyed = true;
            GameManager.humvee_destroyed++;
            if (explosion != null)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }
}
