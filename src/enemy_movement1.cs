/*
 * Forwards start_firing to the first enemy_weapon_controller on this object or its children.
 */
using UnityEngine;

public class enemy_movement1 : MonoBehaviour
{
    public void start_firing()
    {
        GetComponentInChildren<enemy_weapon_controller>().start_firing();
    }
}
