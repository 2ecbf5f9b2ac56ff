/*
 * A component whose only state is an array of enemy start transforms.
 */
using UnityEngine;

public class array_start_pos : MonoBehaviour
{
    public Transform[] array_enemy_pos;
}
