/*
 * Stores the spawn id it receives through my_spawn_id.
 */
using UnityEngine;

public class enemy_properties : MonoBehaviour
{
    int my_id;

    void Start()
    {

    }

    public void my_spawn_id(int id)
    {
        my_id = id;
    }
}
