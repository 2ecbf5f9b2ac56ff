/*
 * Moves a bullet straight toward a target point at speed_of_bullet units per second. On arrival it
 * damages the object it was aimed at if that is a soldier, then destroys itself. The shooter sets
 * the point with set_final_target, which also turns the bullet to face it, and the hit object with
 * set_final_gb.
 */
using UnityEngine;

public class simple_bullet_mover : MonoBehaviour
{
    private Vector3 final_target;
    private GameObject final_gb;
    public float speed_of_bullet = 1000f;
    float bullet_damage_value = 10f;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {        
    }


    // Update is called once per frame
    void Update()
    {
        // At a timeScale of zero or below the bullet freezes in place.
        if (Time.timeScale <= 0) return;
        {
            transform.position = Vector3.MoveTowards(transform.position, final_target, speed_of_bullet* Time.deltaTime);
            // MoveTowards lands exactly on the target, so the equality test works. With no hit
            // object set, the bullet stays parked at the target.
            if (transform.position == final_target && final_gb != null)
            {
                manipulate_final_effect();
            }
        }
    }
    public void set_final_target(Vector3 target_to_set)
    {
        final_target = target_to_set;
        transform.LookAt(final_target);
    }

    public void set_final_gb(GameObject gb_to_set)
    {
        if (gb_to_set != null)
        {
            final_gb = gb_to_set;
        }
    }

    public void manipulate_final_effect()
    {
        // Only soldiers, tagged "enemy_soldier", take damage. Any other hit just removes the bullet.
        if (final_gb.tag == "enemy_soldier")
        {
            bullet_damage_value = bullet_manager.Instance.bullet_damage_capacity;
            final_gb.SendMessage("damage_is", bullet_damage_value);
        }
        Destroy(gameObject);
    }
}
