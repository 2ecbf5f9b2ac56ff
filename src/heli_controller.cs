/*
 * Flies a helicopter to a destination, turns it to face the player and starts its weapon, and
 * tracks damage until it is destroyed. Start picks the destination from the heli_dest_pos list. It
 * uses the spawn id when that is a valid index and a random index otherwise. Update steers and
 * moves forward until it is within 20 units of the target, then turns toward the player until
 * nearly aligned and sends start_firing to the weapon. explode and damage each count the kill in
 * GameManager once and remove the object.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour
{
	Transform player;
	bool flying;
	
	Transform temp_target ;
	int counter ;
	bool need_rotation;
	/// <summary>
	/// Stays -1 unless my_spawn_id arrives. The spawner sends it right after Instantiate, which is
	/// before Start reads it.
	/// </summary>
	int my_pos_id = -1;
	public GameObject weapon;
	
	bool is_destroyed;
	
	int total_health;
	
	public GameObject air_strike_explosion;
	
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
		class_of_trans heli_dest_pos = GameObject.FindGameObjectWithTag("heli_dest_pos").GetComponent<class_of_trans>();
		int i;
		if(my_pos_id==-1 || my_pos_id>= heli_dest_pos.trasn.Length)
		{
			
			 i =Random .Range(0, heli_dest_pos.trasn.Length);
			 
		}
		else
		{
			i = my_pos_id;
		}
		
		
		temp_target = heli_dest_pos.trasn[i];
		
		flying = true;
		
		// Destruction needs health below zero, so damage must total at least 25. Example: three
		// hits of 9 leave -3.
		total_health = 24;
    }
	
	
	
	// Update is called once per frame
	void Update ()
	{
		if(flying)
		{
			Quaternion targetRotation = Quaternion.LookRotation(temp_target.position - transform.position);
			// A fixed slerp fraction of 0.03 per frame turns the heli gradually while it moves
			// forward at 8 units per second, so its path curves toward the target.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.03f);
			
			     transform.Translate(Vector3.forward * 8 * Time.deltaTime);
			  need_rotation = true;
		}
		else
		{
			if(need_rotation)
			{
				Quaternion targetRotation = Quaternion.LookRotation(player.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 0.06f);
				
				Vector3 direction =  (player.position - transform.position).normalized;
				//if direction is forward then dot is 1
				float dot = Vector3.Dot(direction, transform.forward);
			  
				// A dot above 0.95 means about 18 degrees or less. The heli then snaps to face the
				// player and sends start_firing once, because need_rotation is cleared.
				if(dot>0.95f)
				{
					transform.LookAt(player.position);
					need_rotation = false;
					if(weapon!=null)
					{
						weapon.SendMessage("start_firing");
					}
				}
			}
		
			return;
		}
		
		// counter is never reset, so from the seventh flying frame onward the distance is checked
		// every frame.
		counter ++;
		if(counter >= 7)
		{
			float temp_distance = Vector3.Distance( transform.position, temp_target.position);
			if(temp_distance<20)
			{
				flying = false;
			}
		}
	}
	
	/// <summary>
	/// Counts and removes the heli without spawning the explosion effect. is_destroyed stops a
	/// second count.
	/// </summary>
	public void explode()
	{
		if(!is_destroyed)
		{
			is_destroyed =true;
			GameManager.heli_destroyed++;
			Destroy(gameObject);
		}
	}
	
	public void damage(int damage_amount)
	{
		if(is_destroyed)
		{
			return;
		}
		total_health-=damage_amount;
		if(total_health<0 && !is_destroyed)
		{
			is_destroyed =true;
			GameManager.heli_destroyed++;
			if(air_strike_explosion!=null)
			{
				Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
			}
			
			Destroy(gameObject);
		}
	}
	
	public void my_spawn_id(int id)
	{
		my_pos_id = id;
	}
}
