/*
 * Fires at the player. Update runs only in the GUI's normal mode and keeps the weapon aimed at the
 * player's starting position. While firing is off, it checks the range. Once start_firing or the
 * min_distance check enables firing, shoot spawns a bullet or rocket each time fire_rate has
 * passed since the last shot. Rocket weapons alternate between bursts of 50 bullets and single
 * rockets, and can_fire_change rerolls the mode at random after each burst or rocket.
 */
using UnityEngine;

public class enemy_weapon_controller : MonoBehaviour
{
	Transform player;

	bool can_fire;
	public float min_distance;

	public GameObject bullet_prefab;
	public Transform bullet_pos;
	/// <summary>
	/// Minimum seconds between shots. Rocket weapons swap this between its inspector value and 3
	/// seconds.
	/// </summary>
	public float fire_rate = 0.04f;
	float next_fire_time;

	Vector3 player_pos;
	public bool has_rocket;
	public GameObject rocket_prefab;
	float simple_fire_rate;
	float rocket_fire_rate;
	bool fire_rocket_on;
	int number_of_fire;

    InGameGUI gui_script;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Captured once in Start. Aiming and targets use this fixed point, not the player's
        // current position.
        player_pos = player.position;
		if(has_rocket)
		{
			simple_fire_rate = fire_rate;
			rocket_fire_rate = 3f;
			// Random.Range(0,2) yields 0 or 1, so the starting mode is a coin flip.
			switch(Random.Range(0,2))
			{
				case 0:
						fire_rocket_on = false;
						fire_rate = simple_fire_rate;
					break;
				case 1:
						fire_rocket_on = true;
						fire_rate = rocket_fire_rate;
					break;
			}
		}

        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
    }
	
	int counter;
	int bullet_counter;


   
	// Update is called once per frame
	void Update ()
	{
        if (gui_script.Mode != InGameGUI.normalmode)
        {
            return;
        }
		transform.LookAt(player_pos);
		if(can_fire == false)
		{
			counter++;
			// While firing is off, distance from the root object is measured every fifth frame.
			// Once can_fire is true, nothing sets it back to false.
			if(counter>=5)
			{
				counter = 0;
				
				float temp_distance = Vector3.Distance(player.position, transform.root.position);
				if(temp_distance < min_distance)
				{
					can_fire = true;
				}
			}
			return;
		}
		
		shoot();
	}
	
	public void shoot()
	{
        GameObject temp_bullet;
        enemy_bullet_mover bullet_mover_script;
        if (has_rocket == false)
		{
			// Example: with fire_rate 0.04, a shot at time 2.00 allows the next one only after
			// 2.04.
			if (Time.time > next_fire_time + fire_rate)
			{
               
           
                next_fire_time = Time.time ;
				temp_bullet = Instantiate(bullet_prefab, bullet_pos.position, Quaternion.identity);
				bullet_mover_script = temp_bullet.GetComponent<enemy_bullet_mover>();
                // Integer Random.Range(0,4) adds 0 to 3 units on x and y, so shots land at or
                // above and to one side of the target.
                bullet_mover_script.target = new Vector3(player_pos.x+ Random.Range(0,4), player_pos.y+ Random.Range(0,4), player_pos.z);

            }
		}
		else
		{
			if(fire_rocket_on == false)
			{
				if (Time.time > next_fire_time + fire_rate)
				{
				   
			   
					next_fire_time = Time.time ;
					temp_bullet = Instantiate(bullet_prefab, bullet_pos.position, Quaternion.identity);
				
					bullet_mover_script = temp_bullet.GetComponent<enemy_bullet_mover>();
                    bullet_mover_script.target = new Vector3(player_pos.x+ Random.Range(0,4), player_pos.y+ Random.Range(0,4), player_pos.z);
					number_of_fire++;
					// The mode is rerolled after 50 bullets. A rocket passes 1, so it rerolls
					// after every rocket.
					can_fire_change(50);
					
					bullet_counter++;
					// bullet_counter only increases, so the heavy-fire message goes to the main
					// camera on this weapon's first bullet and never again.
					if(bullet_counter == 1)
					{
						Camera.main.SendMessage("play_under_heavy_fire", SendMessageOptions.DontRequireReceiver);
					}

				}
			}
			else
			{
				if (Time.time > next_fire_time + fire_rate)
				
		        {
		           
		           
					next_fire_time = Time.time ;
					temp_bullet = Instantiate(rocket_prefab, bullet_pos.position, Quaternion.identity);
				
					bullet_mover_script = temp_bullet.GetComponent<enemy_bullet_mover>();
                    bullet_mover_script.target = new Vector3(player_pos.x+ Random.Range(0,4), player_pos.y+ Random.Range(0,4), player_pos.z);
					temp_bullet.transform.LookAt(bullet_mover_script.target);
					number_of_fire++;
					can_fire_change(1);

				}
			}
		}
		
	}
	public void start_firing()
	{
		can_fire = true;
	}
	/// <summary>
	/// When number_of_fire reaches max, it resets to 0 and picks a mode at random. The same mode
	/// can be picked again.
	/// </summary>
	public void can_fire_change(int max)
	{
		if(number_of_fire >= max )
		{
			
			number_of_fire = 0;
			switch(Random.Range(0,2))
			{
				case 0:
						fire_rocket_on = false;
						fire_rate = simple_fire_rate;
					break;
				case 1:
						fire_rocket_on = true;
						fire_rate = rocket_fire_rate;
					break;
			}
		}
	}
}
