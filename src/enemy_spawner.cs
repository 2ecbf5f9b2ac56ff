/*
 * Runs a level's enemy waves and vehicle arrivals. Awake builds the level's rocket budget from its
 * heli and humvee counts, reports that to the GUI and adds saved missiles. Start caches spawn
 * points and per-level limits. Update waits until the count of objects tagged enemy_soldier falls
 * to min_enemies, then spawns one soldier per frame at successive start positions, and after each
 * wave may add one helicopter and one humvee. When the last wave is counted, all remaining
 * vehicles are spawned at once and GameManager.waves_completed is set.
 */
using UnityEngine;


public class enemy_spawner : MonoBehaviour
{
	/// <summary>
	/// Indexed by level number. Start reads it without a bounds check, so it needs an entry for
	/// each level played.
	/// </summary>
	public int[] number_of_waves;
	
	public GameObject enemy_soldier_prefab;
	
	
	int min_enemies;//maximum enemies are already in array positions.
	
	array_start_pos start_positions_script;
	
	
	int counter;
	private bool can_gen_enemies;
	
	int number_to_generate;
	int start_rand;
	int max_start_pos;
	
	[HideInInspector]
	public bool waves_completed;
    /// <summary>
    /// Static, so other scripts can read the total without a reference. Awake overwrites it on each
    /// load.
    /// </summary>
    public static int max_rockets;
    int level_no;

	int current_wave;
	int max_waves ;
	
	public GameObject humvee_prefab;
	public int[] number_of_humvees;
	class_of_trans humvee_start_pos;
	int max_humvee_start_pos;
	int humvee_rand_pos;
	int humvee_generated;
	
	public int[] number_of_helis;
	class_of_trans heli_start_pos;
	int max_heli_start_pos;
	int ran_heli_start_pos;
	int heli_generated;
	public GameObject heli_prefab;
	
	/// <summary>
	/// Per-level soldier count for each wave, read into max_of_wave. Index 0 is not used.
	/// </summary>
	public int[] max_number_of_waves;
	int max_of_wave;

    InGameGUI gui_script;
    void Awake()
    {
		 
        level_no = GameManager.level_no;

        // Level 0 is treated as level 1.
        if (level_no == 0)
        {
            level_no = 1;
        }
		// Example: with 2 helis and 1 humvee listed for the level, max_rockets is 3 before saved
		// missiles are added. If the level lies outside either array, 3 is used.
		if(level_no < number_of_helis.Length && level_no < number_of_humvees.Length)
		{
			max_rockets = number_of_helis[level_no] + number_of_humvees[level_no];
		}
		else
		{
			max_rockets =3;
			Debug.Log("problem is with the level number and array in enemy_spawner");
		}
		
		
		// Seeds the key so that later reads find a stored value.
		if(!PlayerPrefs.HasKey("saved_missiles"))
		{
			PlayerPrefs.SetInt("saved_missiles" , 0);
		}
		
        if (GameObject.FindGameObjectWithTag("ingamegui") != null)
        {
            gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
            gui_script.total_level_rockets = max_rockets;
        }
        else
        {
            Debug.Log("enemy spawner::: issue in finding ingamegui script");
        }

        int saved_missiles = PlayerPrefs.GetInt("saved_missiles", 0);
        // Saved missiles are added after the GUI has received the level total. total_level_rockets
        // therefore excludes them, while max_rockets includes them.
        max_rockets = saved_missiles + max_rockets;
    }
	
	
    void Start()
    {
		waves_completed=false;
        can_gen_enemies = false;
        start_positions_script = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
        max_start_pos = start_positions_script.array_enemy_pos.Length;
		
		max_waves = number_of_waves[level_no];
		current_wave = 0;
		
		humvee_start_pos = GameObject.FindGameObjectWithTag("humvee_spawn_pos").GetComponent<class_of_trans>();
		max_humvee_start_pos = humvee_start_pos.trasn.Length;
		humvee_rand_pos = Random.Range(0, max_humvee_start_pos);
		
		
		heli_start_pos = GameObject.FindGameObjectWithTag("heli_spawn_pos").GetComponent<class_of_trans>();
		max_heli_start_pos = heli_start_pos.trasn.Length;
		ran_heli_start_pos = Random.Range(0, max_heli_start_pos);
		
		if(level_no < max_number_of_waves.Length && level_no>0)
		{
			max_of_wave = max_number_of_waves[level_no];
		}
		else
		{
			// Integer Random.Range excludes its upper bound, so the fallback is 10 to 14 soldiers
			// per wave.
			max_of_wave = Random.Range(10, 15);
			Debug.Log("maximum number of waves is not defined in aray");
		}
		
		
    }


    void Update()
    {
       	
		// Once every wave is counted, Update only records completion and returns.
		if(current_wave>= max_waves)
		{
			
			if(!waves_completed)
			{
				GameManager.waves_completed = true;
				
			}
			
			waves_completed = true;
			return;

			
		}
		
        if (can_gen_enemies == false)
        {
           
            // The soldier count is checked once counter reaches 5. counter is not reset, so after
            // that the check runs on every idle frame.
            counter++;
            if (counter >= 5)
            {
                GameObject[] enemy_soldier_list = GameObject.FindGameObjectsWithTag("enemy_soldier");
               // With min_enemies at its default of 0, a wave starts only when no object tagged
               // enemy_soldier remains. Dead soldiers have been retagged and do not count.
               if(enemy_soldier_list.Length<= min_enemies)
               {
                   number_to_generate = Random.Range(1, max_of_wave);
					number_to_generate = max_of_wave;
                   
                    start_rand =   Random.Range(0, max_start_pos) ;
					start_rand =   0;
                    can_gen_enemies = true;
					if(GameObject.FindGameObjectWithTag("interactive_sound")!=null)
					{
						GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_wave_sound");
					}
               }

            }

        }
        else
        {

            // One soldier spawns per frame, and start_rand steps through the start positions and
            // wraps to 0. Example: with 3 positions and 5 soldiers, they appear at positions 0, 1,
            // 2, 0, 1.
            if (number_to_generate > 0)
            {
			
                GameObject temp_enemy = Instantiate(enemy_soldier_prefab, start_positions_script.array_enemy_pos[start_rand].position, Quaternion.identity) ;
                // start_shooting does not require a receiver. my_spawn_id is sent with the default
                // option, which does require one.
                temp_enemy.SendMessage("start_shooting", SendMessageOptions.DontRequireReceiver);
				temp_enemy.SendMessage("my_spawn_id",  start_rand);
				start_rand++;
                number_to_generate= number_to_generate -1;
                if (start_rand >= max_start_pos)
                {
                    start_rand = 0;
                }
            }
            else
            {
                can_gen_enemies = false;
				
				// A wave counts as finished when its last soldier is spawned, not when it is
				// cleared. One heli and one humvee follow each wave until the level's counts are
				// used up.
				current_wave = current_wave + 1;
				if(level_no < number_of_helis.Length && heli_generated < number_of_helis[level_no])
				{
					make_heli();
					heli_generated++;
				}
				if(level_no < number_of_humvees.Length && humvee_generated < number_of_humvees[level_no])
				{
					make_humvee();
					humvee_generated++;
				}
				
				if(current_wave>= max_waves)
				{
					GameManager.waves_completed = true;
					
					while(level_no < number_of_humvees.Length && humvee_generated < number_of_humvees[level_no])
					{
						
						make_humvee();
						humvee_generated++;
					}
					while(level_no < number_of_helis.Length && heli_generated < number_of_helis[level_no])
					{
						
						make_heli();
						heli_generated++;
					}
				}
            }
        }
    }
	
	/// <summary>
	/// Spawns at the next humvee position in turn, wraps at the end of the list, and passes the
	/// index through set_spawn_id. A null prefab spawns nothing, though the callers still increment
	/// their counters.
	/// </summary>
	public void make_humvee()
	{
		if (humvee_prefab != null)
		{
			GameObject temp_humvee = Instantiate(humvee_prefab, humvee_start_pos.trasn[humvee_rand_pos].position, Quaternion.identity);
			temp_humvee.SendMessage("set_spawn_id", humvee_rand_pos);
			humvee_rand_pos++;
			if(humvee_rand_pos>= max_humvee_start_pos)
			{
				humvee_rand_pos = 0;
			}
		}
	}
	
	public void make_heli()
	{
		if (heli_prefab != null)
		{
			GameObject temp_heli = Instantiate(heli_prefab, heli_start_pos.trasn[ran_heli_start_pos].position, Quaternion.identity);
			temp_heli.SendMessage("my_spawn_id", ran_heli_start_pos);
			ran_heli_start_pos++;
			if(ran_heli_start_pos>= max_heli_start_pos)
			{
				ran_heli_start_pos = 0;
			}
		}
	}
	
	/// <summary>
	/// Schedules one humvee every 10 seconds (at 10, 20, 30 seconds and so on), starting from a
	/// freshly rolled position.
	/// </summary>
	public void invoke_humvees()//its being called from elsewhere.
	{
		
		humvee_rand_pos = Random.Range(0, max_humvee_start_pos);
		if(level_no < number_of_humvees.Length && number_of_humvees[level_no]>0)
		{
			for(int i=1; i<= number_of_humvees[level_no]; i++)
			{
				Invoke("make_humvee", i*10);
			}
		
		}
		
	}
	
	
	/// <summary>
	/// Like invoke_humvees but with 12-second spacing. It continues from the current heli position
	/// instead of rolling a new one.
	/// </summary>
	public void invoke_heli()
	{
		for(int i=1; level_no < number_of_helis.Length && i<=number_of_helis[level_no]; i++)
		{
			Invoke("make_heli", i*12 );
		}
		
	}
}
