using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The soldier's attack mode, which enemy_movement2 hands over to.
/// </summary>
public class enemy_attacking_1 : MonoBehaviour
{
    public Animator anim_controller;

    private NavMeshAgent agent;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    public void play_hit_2()
    {
        anim_controller.SetBool("being_hit", true);
    }

    public void stop_movement()
    {
        agent.Stop();
    }

    /// <summary>
    /// enemy_movement2 is off in attack mode, so the patrol slot it still holds is freed through it here.
    /// </summary>
    public void release_position()
    {
        GetComponent<enemy_movement2>().release_position();
    }

    public void start_killing_player()
    {
        anim_controller.SetBool("killing", true);
        GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>().game_is_ended(false);
    }
}
