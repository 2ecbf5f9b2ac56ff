/*
 * Pops an object in by scaling it uniformly from initial_scale_factor to final_scale_factor along
 * a curve, then activates next_obj once. When is_sound_depended is set, a hit sound plays at the
 * start and the pop lasts as long as the clip, with sound_end_effect spawned once partway through.
 * Start covers the first activation and OnEnable each later one; both reset the one-time flags and
 * hide next_obj.
 */
using UnityEngine;

public class popup_scaling : MonoBehaviour {

	public AnimationCurve curve;
	private Vector3 targetToReach;
	private Vector3 currentPosition;
	[HideInInspector]
	public float incrementStep;
	private Transform thisTransform;

	public GameObject[] next_obj;

	Vector3 start_scale;
	Vector3 final_scale;

	public float initial_scale_factor;
	public float final_scale_factor;

	public bool is_sound_depended;
	public AudioClip hit_sound;
	AudioSource sound_player;
	/// <summary>
	/// Clip length in seconds, which sets the pop's duration in sound mode; it is set only when the
	/// sound actually plays.
	/// </summary>
	float sound_time;

	public GameObject sound_end_effect;
	
	[Range(0.0f, 1.0f)]
	public float speed = 1f;
	public bool QuickSlideOnEnable = true;
	public Vector3 quickSlideDistance = new Vector3(-200,0,0);
	public float instantiate_z_pos=-22;

	bool once;
	bool effect_once;
	bool first_time=true;
	void OnEnable () {

		if(first_time)
			return;

		once=false;
		effect_once=false;

		if(next_obj.Length > 0)
		{
			foreach(GameObject obj in next_obj)
			obj.SetActive(false);
		}
		
		thisTransform = GetComponent<Transform>();
		targetToReach = thisTransform.position;
		
		if(QuickSlideOnEnable)
		{
			transform.localScale=new Vector3(initial_scale_factor,initial_scale_factor,initial_scale_factor);
			incrementStep = 0.0f;
			// The sound, and the length that times the pop, are skipped while
			// GameManager1.isSoundMute is true.
			if(is_sound_depended==true && GameManager1.isSoundMute==false)
			{
				sound_player=GetComponent<AudioSource>();
				sound_player.PlayOneShot(hit_sound,1f);
				sound_time=hit_sound.length;
				once=false;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		first_time=false;
		once=false;
		effect_once=false;
		if(next_obj.Length > 0)
		{
			foreach(GameObject obj in next_obj)
				obj.SetActive(false);
		}
		
		if(QuickSlideOnEnable)
		{
			transform.localScale=new Vector3(initial_scale_factor,initial_scale_factor,initial_scale_factor);
			incrementStep = 0.0f;
			if(is_sound_depended==true && GameManager1.isSoundMute==false)
			{
				sound_player=GetComponent<AudioSource>();
				sound_player.PlayOneShot(hit_sound,1f);
				sound_time=hit_sound.length;
			}
		}
	}
	
	void Update () {
		if(incrementStep >= 1.0f){
			
			if(!once)
			{
				once=true;
				if(next_obj.Length > 0)
				{
					foreach(GameObject obj in next_obj)
						obj.SetActive(true);
				}
			}
			return;
		}
		
		// Paused frames add a fixed 0.03 on top of the normal step, since deltaTime is near zero.
		if (Time.timeScale<=0.1f){
			incrementStep += 0.03f;
			transform.localScale=Vector3.Lerp(transform.localScale,new Vector3(final_scale_factor,final_scale_factor,final_scale_factor),curve.Evaluate(incrementStep));
		}
		if(is_sound_depended)
		{
			
			transform.localScale=Vector3.Lerp(transform.localScale,new Vector3(final_scale_factor,final_scale_factor,final_scale_factor),curve.Evaluate(incrementStep));
			// Dividing by the clip length makes progress reach 1 when the clip ends; a 2 s clip
			// reaches 0.3, and spawns the effect, at 0.6 s.
			incrementStep += (Time.deltaTime/sound_time);
			
			// Spawns sound_end_effect once at 30% progress, at instantiate_z_pos depth. It has a
			// flag of its own, so the completion still shows next_obj.
			if(incrementStep >= 0.3f && effect_once==false)
			{
				effect_once=true;
				Instantiate(sound_end_effect,new Vector3(transform.position.x,transform.position.y,instantiate_z_pos),Quaternion.identity);
			}
			
		}
		else
		{
			transform.localScale=Vector3.Lerp(transform.localScale,new Vector3(final_scale_factor,final_scale_factor,final_scale_factor),curve.Evaluate(incrementStep));
			incrementStep += speed * Time.deltaTime;
		}
	}
}
