/*
 * Each frame while time runs, moves the bullet straight toward target by speed_of_bullet times
 * deltaTime, destroying it once it lands exactly there.
 */
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour
{
    [HideInInspector]
    public Vector3 target;
    public float speed_of_bullet = 100f;

    void Update()
    {
        if (Time.timeScale <= 0) return;
        transform.position = Vector3.MoveTowards(transform.position, target, speed_of_bullet * Time.deltaTime);
        if (transform.position == target)
        {
            Destroy(gameObject);
        }
    }
}
