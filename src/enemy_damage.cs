/*
 * Tracks an enemy soldier's health and runs its hit and death handling. damage_is takes damage
 * from a 100-point pool and spawns blood. A hit that leaves health above zero is passed on as a
 * hit reaction to enemy_movement2 or enemy_attacking_1, whichever is enabled. At zero or below it
 * sets is_dead and calls died_actions, which hands back the mover's claimed spot, turns off
 * navigation, retags the object, raises the kill count and GUI, starts the die animation and
 * schedules destruction. enemy_spawner calls start_shooting and my_spawn_id by SendMessage right
 * after it instantiates a soldier. golden_shot_stop_navmesh_agent freezes the movers and the
 * animator.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_damage : MonoBehaviour
{

	/// <summary>
	/// Optional. Every use checks it first, so it may be left unassigned.
	/// </summary>
	public GameObject hud;
	
    private bool state_is;
    private NavMeshAgent navmesh;
	[HideInInspector]
    public bool is_dead;
    /// <summary>
    /// Each instance starts at 100. The 1000-point instant kills drive it far below zero.
    /// </summary>
    private int health_value = 100;
    private int spwn_id_is;
    public GameObject blood_prefab;
    public GameObject explosion_prefeb;
    public GameObject barrel_explosion;
    public Animator animator;
	[HideInInspector]
	public int text_no;
     void Start()
    {
		// Searched in children, so the model may sit under a child object.
		// golden_shot_stop_navmesh_agent falls back to a mover's anim_controller if this search
		// finds nothing.
		animator = GetComponentInChildren<Animator>();
	
        navmesh = GetComponent<NavMeshAgent>();
    }


    void Update()
    {
    }
    /// <summary>
    /// Damage is truncated to int before it is subtracted, so 0.9 removes nothing and 25.7 removes
    /// 25. Calls after death return at once, which keeps died_actions and the kill count from
    /// running twice.
    /// </summary>
    public void damage_is(float damage_done)
    {
        if (is_dead == false)
        {
            health_value = health_value - (int)damage_done;

            // Blood appears for every hit taken while alive, including the killing one.
            Instantiate(blood_prefab, transform.position, Quaternion.identity);
            if (health_value <= 0)
            {
                is_dead = true;
                // Example: at 30 health, a 40-point hit leaves -10, so the enemy dies here and the
                // hit reactions below are skipped.
                died_actions();
                if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
                {
                    GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_enemy_die_sound");
                }
				
				if(hud)
				{
					hud.SetActive(false);
				}
			
            }
            else
            {
                // Each behaviour is tested for isActiveAndEnabled, so only the phase that is
                // currently running plays its hit animation.
                if (GetComponent<enemy_movement2>() != null)
                {
                    if (GetComponent<enemy_movement2>().isActiveAndEnabled)
                    {
                        GetComponent<enemy_movement2>().hit_play_2();
                    }
                }
                if (GetComponent<enemy_attacking_1>() != null)
                {
                    if (GetComponent<enemy_attacking_1>().isActiveAndEnabled)
                    {
                        GetComponent<enemy_attacking_1>().play_hit_2();
                    }
                }
            }
        }
    }
	
	public void turn_hudd_off()
	{
		if(hud)
		{
			hud.SetActive(false);
		}
	}
	
    /// <summary>
    /// Releases the destination spot held by an active enemy_movement2, so the distributor can
    /// offer it again. Disables the NavMeshAgent and NavMeshObstacle so the body neither steers nor
    /// blocks other agents' paths.
    /// </summary>
    public void died_actions()
    {
        if (GetComponent<enemy_movement2>() != null)
        {
            if (GetComponent<enemy_movement2>().isActiveAndEnabled)
            {
                GetComponent<enemy_movement2>().release_position();
                GetComponent<enemy_movement2>().enabled = false;
            }

        }
        if (GetComponent<enemy_attacking_1>() != null)
        {
            if (GetComponent<enemy_attacking_1>().isActiveAndEnabled)
            {
                GetComponent<enemy_attacking_1>().release_position();
            }
        }

        if (GetComponent<NavMeshAgent>() != null)
        {
            if (GetComponent<NavMeshAgent>().isActiveAndEnabled)
            {
                GetComponent<NavMeshAgent>().enabled = false;
            }
        }
        if (GetComponent<NavMeshObstacle>() != null)
        {
            if (GetComponent<NavMeshObstacle>().isActiveAndEnabled)
            {
                GetComponent<NavMeshObstacle>().enabled = false;
            }
        }
      
        // The new tag drops the body from the spawner's count of objects tagged enemy_soldier, so
        // the next wave can start while the corpse is still visible.
        gameObject.tag = "dead_soldier";
   
        GameManager.soldier_killed++;
        // GameManager.soldier_killed is static. The GUI is refreshed right after the increment so
        // the displayed total matches it.
        InGameGUI gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        gui_script.update_soldier_killed();

        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
           
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_you_spotted");
        }

        animator.SetBool("die", true);
        // Destruction waits five seconds so the die animation can play. destroy_me is found by
        // name through Invoke.
        Invoke("destroy_me", 5f);
    }
    public void destroy_me()
    {
        Destroy(gameObject);
    }
    public void die_with_barrel_explosion()
    {
        // 1000 is well above the starting 100, so a living enemy dies outright. The explosion
        // below is spawned even if the enemy was already dead.
        damage_is(1000f);
        Instantiate(barrel_explosion, transform.position, Quaternion.identity);
    }
    public void die_with_air_strike()
    {
        damage_is(1000f);
        Instantiate(explosion_prefeb, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// enemy_movement1 enemies start firing and switch to the scared run. enemy_movement2 enemies
    /// receive start_action only while that component is enabled.
    /// </summary>
    public void start_shooting()
    {
         if(GetComponent<enemy_movement1>()!=null)
        {
            GetComponent<enemy_movement1>().start_firing();
			animator.SetBool("scared_run", true);
        }
         if (GetComponent<enemy_movement2>() != null)
         {
			 if (GetComponent<enemy_movement2>().isActiveAndEnabled)
			 {
				 GetComponent<enemy_movement2>().start_action();
			 }
         }
    }
    public void my_spawn_id()
    {
    }

	
	/// <summary>
	/// Stops and disables whichever mover is active, then freezes the animator by setting its speed
	/// to zero. If Start found no animator, the active mover's anim_controller is used instead.
	/// </summary>
	public void golden_shot_stop_navmesh_agent()
	{
		
        if (GetComponent<enemy_movement2>() != null)
        {
            
			if (GetComponent<enemy_movement2>().isActiveAndEnabled)
            {
				GetComponent<enemy_movement2>().stop_movement();
				GetComponent<enemy_movement2>().enabled = false;
				if(!animator)
				{
					animator = GetComponent<enemy_movement2>().anim_controller;
				}
            }
        }
		
		if (GetComponent<enemy_attacking_1>() != null)
        {
            
			if (GetComponent<enemy_attacking_1>().isActiveAndEnabled)
            {
                 GetComponent<enemy_attacking_1>().stop_movement();
				GetComponent<enemy_attacking_1>().enabled = false;
				if(!animator)
				{
					animator = GetComponent<enemy_attacking_1>().anim_controller;
				}
            }
        }
		animator.speed = 0;
	}
}
