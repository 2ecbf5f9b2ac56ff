/*
 * Drives an enemy's patrol before it engages. It asks the shared position_distributor for a free
 * destination, walks there with a NavMeshAgent, plays a random idle and then asks again. Hits and
 * start_action interrupt this with a hit or reaction animator state. Update waits for that state
 * to begin and then to end, and check_end_state decides what follows, which can disable this
 * component and enable enemy_attacking_1. Destinations are reserved through the distributor's
 * pos_free_lock_wand flags and are handed back by release_position on death. Most steps return
 * early once enemy_damage reports the enemy dead.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_movement2 : MonoBehaviour
{
    public Animator anim_controller;

    private NavMeshAgent agent;
    private position_distributor normal_pos_distributor;

    private Transform target_transform;

    private bool is_normal_moving;

    private bool waiting_end_state;
    private bool wait_for_anim_start;

    /// <summary>
    /// -1 means no spot is held yet. The value is passed to the distributor on each request and to
    /// release_wand_pos on death.
    /// </summary>
    private int mover_pos_number = -1;

    /// <summary>
    /// Set when the reaction state starts, so the reaction plays at most once per enemy.
    /// </summary>
    private bool is_chukanna;
    /// <summary>
    /// Once a hit sets this, start_action ignores every later call.
    /// </summary>
    private bool is_hitted;

    private int counter;

    /// <summary>
    /// Set by stop_movement. Update resumes the agent on the first frame after the golden bullet
    /// flag clears.
    /// </summary>
    bool golden_bullet_start;

    private enemy_damage damage_script;

    /// <summary>
    /// Animator state names compared by check_end_state: idle, hit while moving, reaction, and hit
    /// while standing.
    /// </summary>
    private string[] states = new string[] { "idle_state", "hit_state", "first_reaction_state", "hit_state_2" };
    private string current_state_name = string.Empty;

    void Awake()
    {
       
        damage_script = GetComponent<enemy_damage>();
        agent = GetComponent<NavMeshAgent>();
        // Needs a scene object tagged dest_wand with a position_distributor. Every mover shares
        // that distributor.
        normal_pos_distributor = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
    }



    void Start()
    {
        // A random delay of 0.01 to 0.3 seconds spreads the first destination requests over
        // several frames.
        Invoke("request_for_next_pos", Random.Range(0.01f, 0.3f));
    }

    void Update()
    {
        // Nothing runs during the golden bullet effect. This check must come before the resume
        // below, or the agent would restart while the effect is still on.
        if(golden_effect_controller_xray.is_golden_bullet)
        {
            return;
        }
        if(golden_bullet_start)
        {
            golden_bullet_start = false;
            start_movement();
        }
        if (damage_script.is_dead)
        {
            return;
        }
        // Distance is checked every fifth frame. Arriving within 1 unit clears the path and starts
        // an idle, and check_end_state later requests the next spot.
        if (is_normal_moving)
        {
            counter++;
            if (counter >= 5)
            {
                counter = 0;
               float  temp_dis = Vector3.Distance(transform.position, target_transform.position);
            
				if(temp_dis <= 1)
                {
                    agent.ResetPath();
                    is_normal_moving = false;

                    play_idle_anim();
                }
            }
        }
       
        // Two phases. wait_for_anim_start holds until the animator has actually entered
        // current_state_name, so the end check cannot fire before the transition begins.
        if (waiting_end_state)
        {
            if (wait_for_anim_start)
            {
                if (anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
                {
                    wait_for_anim_start = false;
                }
            }
            else
            {
                check_end_state();
            }
        }
    }
    /// <summary>
    /// Acts only once the animator has left the watched state. The end of idle requests a new
    /// destination. The end of a first hit starts one reaction. The end of the reaction or of a
    /// standing hit disables this component and enables enemy_attacking_1.
    /// </summary>
    public void check_end_state()
    {
        if (damage_script.is_dead)
         {
            return;
        }
        if (!anim_controller.GetCurrentAnimatorStateInfo(0).IsName(current_state_name))
        {
            waiting_end_state = false;
            if (current_state_name == states[0])
            {
                anim_controller.SetFloat("mover_speed", 0.2f);
                request_for_next_pos();

            }
            else if (current_state_name == states[1])
            {
                anim_controller.SetBool("being_hit", false);
                if (!is_chukanna)
                {
                    is_chukanna = true;
                    anim_controller.SetBool("being_react", true);
                    // With integer arguments, Random.Range returns 0, 1 or 2, so reaction variant
                    // 1 is chosen about one time in three.
                    if (Random.Range(0, 3) == 1)
                    {
                        anim_controller.SetFloat("rand_reaction", 1f);
                    }
                    else
                    {
                        anim_controller.SetFloat("rand_reaction", 0f);
                    }
                    waiting_end_state = true;
                    wait_for_anim_start = true;
                    current_state_name = states[2];
                }
            }
            else if (current_state_name == states[2])
            {
                anim_controller.SetBool("being_react", false);
                this.enabled = false;
                if (GetComponent<enemy_attacking_1>() != null)
                {
                    GetComponent<enemy_attacking_1>().enabled = true;
                }
            }
            else if (current_state_name == states[3])
            {
                anim_controller.SetFloat("mover_speed", 0.2f);
                anim_controller.SetBool("being_hit", false);
                this.enabled = false;
                if (GetComponent<enemy_attacking_1>() != null)
                {
                    GetComponent<enemy_attacking_1>().enabled = true;
                }
            }
        }



    }
    public void play_idle_anim()
    {
        if (damage_script.is_dead)
         {
            return;
        }
        // An integer from 0 to 2 picks one of three idle variants. mover_speed 0.1 marks the
        // standing state that hit_play_2 and start_action detect with the test < 0.11.
        int value = Random.Range(0, 3);
        anim_controller.SetFloat("rand_idle", value);
        anim_controller.SetFloat("mover_speed", 0.1f);
        waiting_end_state = true;
        wait_for_anim_start = true;
        current_state_name = states[0];
        

    }

    public void move_to_next_pos()
    {
        if (damage_script.is_dead)
         {
            return;
        }
        // Resume undoes any earlier Stop from a hit or a golden shot. Speed is rerolled on each
        // leg, between 1.1 and 1.9.
        agent.Resume();
        agent.SetDestination(target_transform.position);
        agent.speed = Random.Range(1.1f, 1.9f);
        anim_controller.SetFloat("mover_speed", 0.2f);

        is_normal_moving = true;
    }

   
    public void request_for_next_pos()
    {
        if (damage_script.is_dead)
         {
            return;
        }

        // The mover passes itself along with the spot it currently holds, which is -1 on the first
        // request.
        normal_pos_distributor.get_random_pos_2(this, mover_pos_number);
    }
    
    /// <summary>
    /// If the offered spot is already locked, another random spot is requested with -1 and nothing
    /// changes. Otherwise the spot is locked, remembered, and walking starts at once.
    /// </summary>
    public void next_pos_is(Transform target_transform_is, int next_pos_number)
    {

        if (damage_script.is_dead)
         {
            return;
        }
        if (normal_pos_distributor.pos_free_lock_wand[next_pos_number])
        {

            normal_pos_distributor.get_random_pos_2(this, -1);
            return;
        }
        normal_pos_distributor.pos_free_lock_wand[next_pos_number] = true;
        target_transform = target_transform_is;
        mover_pos_number = next_pos_number;


        move_to_next_pos();
    }
    /// <summary>
    /// Called by enemy_damage for a hit that does not kill. A moving enemy stops and plays
    /// hit_state. A standing enemy (mover_speed 0.1, under 0.11) plays hit_state_2. An enemy that
    /// is neither moving nor standing at that speed, such as one already in a hit or reaction, gets
    /// no new state.
    /// </summary>
    public void hit_play_2()
    {
        if (damage_script.is_dead)
         {
            return;
        }

        if (!is_hitted)
        {
            is_hitted = true;
        }
        if (is_normal_moving)
        {
            if (agent.hasPath)
            {
                agent.Stop();
            }
            is_normal_moving = false;
            anim_controller.SetBool("being_hit", true);

            waiting_end_state = true;
            wait_for_anim_start = true;
            current_state_name = states[1];
        }
        else 
        {
			if(anim_controller.GetFloat("mover_speed")<0.11f)
			{
            anim_controller.SetBool("being_hit", true);
            waiting_end_state = true;
            wait_for_anim_start = true;
            current_state_name = states[3];
			
			}
		}
    }
     
    /// <summary>
    /// Reached through enemy_damage.start_shooting. A moving enemy stops and plays its single
    /// reaction. A standing enemy switches to running and hands over to enemy_attacking_1 at once.
    /// </summary>
    public void start_action()
    {
        if (damage_script.is_dead)
         {
            return;
        }

        if (is_hitted == true)//sometimes when hit twice from same direction..
        {
            return;
        }
        if (is_normal_moving)
        {
            if (agent.hasPath)
            {
                agent.Stop();
            }
           
            if (!is_chukanna)
            {
                is_chukanna = true;
                anim_controller.SetBool("being_react", true);
                if (Random.Range(0, 3) == 1)
                {
                    anim_controller.SetFloat("rand_reaction", 1f);
                }
                else
                {
                    anim_controller.SetFloat("rand_reaction", 0f);
                }
                waiting_end_state = true;
                wait_for_anim_start = true;
                current_state_name = states[2];
            }
        }
        else
        {
			
			if(anim_controller.GetFloat("mover_speed")<0.11f)
			{
				anim_controller.SetFloat("mover_speed", 0.2f);
				anim_controller.SetBool("running", true);
				anim_controller.SetBool("being_hit", false);
				this.enabled = false;
				if (GetComponent<enemy_attacking_1>() != null)
				{
					GetComponent<enemy_attacking_1>().enabled = true;
				}
			}
			
        }

    }

   /// <summary>
   /// Used for the golden bullet freeze. golden_bullet_start makes Update resume the agent once the
   /// effect ends.
   /// </summary>
   public void stop_movement()
   {
        if (damage_script.is_dead)
         {
            return;
        }

        agent.Stop();
        golden_bullet_start = true;
   }
    public void start_movement()
    {
        if (damage_script.is_dead)
         {
            return;
        }
        agent.Resume();
    }
    /// <summary>
    /// This method does not test is_dead, because enemy_damage calls it during death, after is_dead
    /// is already true.
    /// </summary>
    public void release_position()
    {
        normal_pos_distributor.release_wand_pos(mover_pos_number);
    }
}
