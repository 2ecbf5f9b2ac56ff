using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The patrol slots, one lock flag a slot. enemy_movement2.next_pos_is locks the slot it takes.
/// </summary>
public class position_distributor : MonoBehaviour
{
    public Transform[] positions;
    [HideInInspector]
    public bool[] pos_free_lock_wand;

    void Awake()
    {
        pos_free_lock_wand = new bool[positions.Length];
    }

    /// <summary>
    /// Hands a random slot that is neither locked nor current to the mover and frees current. With no
    /// such slot, nothing is handed on.
    /// </summary>
    public void get_random_pos_2(enemy_movement2 mover, int current)
    {
        List<int> free_slots = new List<int>();
        for (int i = 0; i < positions.Length; i++)
        {
            if (!pos_free_lock_wand[i] && i != current)
            {
                free_slots.Add(i);
            }
        }
        if (free_slots.Count == 0)
        {
            return;
        }
        int next = free_slots[Random.Range(0, free_slots.Count)];
        release_wand_pos(current);
        mover.next_pos_is(positions[next], next);
    }

    public void release_wand_pos(int n)
    {
        if (n != -1)
        {
            pos_free_lock_wand[n] = false;
        }
    }
}
