/*
 * Fades an Image's alpha from initial_offset to final_offset along a curve, then activates the
 * next_obj objects once and, if should_disable is set, deactivates itself. Start handles the first
 * activation. Each later OnEnable hides next_obj, resets the one-time flag and restarts from
 * initial_offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class curve_fadeout_image : MonoBehaviour {
	
	public AnimationCurve curve;
	private Vector3 targetToReach;
	private Vector3 currentPosition;
	[HideInInspector]
	public float incrementStep;
	private Transform thisTransform;
	public bool should_disable;
	public GameObject[] next_obj;

	[Range(0.0f, 1.0f)]
	public float speed = 1f;
	public bool QuickSlideOnEnable = true;
	public Vector3 quickSlideDistance = new Vector3(-200,0,0);
	bool once;
	bool first_time=true;
	Color initial_color;
	Color target_color;
	public float initial_offset=0.5f;

	public float final_offset=1f;

	Image this_image;
	void OnEnable () {

		if(first_time)
			return;

		once=false;

		if(next_obj.Length > 0)
		{
			foreach(GameObject obj in next_obj)
			obj.SetActive(false);
		}
		
		this_image=GetComponent<Image>();
		
		initial_color=this_image.color;
		
		// The target keeps the current colour's rgb, so only alpha changes.
		target_color=new Vector4(initial_color.r,initial_color.g,initial_color.b,final_offset);
		
		
		if(QuickSlideOnEnable)
		{
			this_image.color=new Vector4(initial_color.r,initial_color.g,initial_color.b,initial_offset);
			incrementStep = 0.0f;
		}
	}
	
	// Use this for initialization
	void Start () {
		first_time=false;
		this_image=GetComponent<Image>();
		
		initial_color=this_image.color;
		
		
		target_color=new Vector4(initial_color.r,initial_color.g,initial_color.b,final_offset);
		
		if(QuickSlideOnEnable)
		{
			this_image.color=new Vector4(initial_color.r,initial_color.g,initial_color.b,initial_offset);
			incrementStep = 0.0f;
		}
	}
	
	void Update () {
		
		if(incrementStep >= 1.0f){ // go in this condition if the animation is completed
			
			
			if(should_disable){
				// Deactivation comes in the same frame before next_obj are activated, so the
				// chained objects still appear.
				gameObject.SetActive(false);
			}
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
		
		// This uses a 0.9 threshold, not the 0.1 used by curve_fadeout, so slowed play as well as
		// pause adds the fixed 0.03 step.
		if (Time.timeScale<=0.9f){
			incrementStep += 0.03f;
			this_image.color=Vector4.Lerp(this_image.color,target_color,incrementStep);


		}
		
		this_image.color=Vector4.Lerp(this_image.color,target_color,curve.Evaluate(incrementStep));
		incrementStep += speed * Time.deltaTime;
	}
}
