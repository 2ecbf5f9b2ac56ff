/*
 * Fades a RawImage's alpha up to 1 along an animation curve. The first activation starts from half
 * alpha in Start, and later re-enables restart from transparent in OnEnable. Update advances a 0
 * to 1 progress value until it reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class curve_fadeout : MonoBehaviour {
	
	public AnimationCurve curve;
	private Vector3 targetToReach;
	private Vector3 currentPosition;
	private float incrementStep;
	private Transform thisTransform;

	[Range(0.0f, 1.0f)]
	public float speed = 1f;
	public bool QuickSlideOnEnable = true;
	public Vector3 quickSlideDistance = new Vector3(-200,0,0);
	bool first_time=true;
	Color initial_color;
	Color target_color;
	
	RawImage this_image;
	
	void OnEnable () {

		// OnEnable runs before Start on the first activation; this skip leaves that setup to
		// Start.
		if(first_time)
			return;

		this_image=GetComponent<RawImage>();

		initial_color=this_image.color;

		target_color=new Vector4(initial_color.r,initial_color.g,initial_color.b,1);


		if(QuickSlideOnEnable)
		{
			this_image.color=new Vector4(initial_color.r,initial_color.g,initial_color.b,0);
			incrementStep = 0.0f;
		}
	}
	
	// Use this for initialization
	void Start () {
		first_time=false;
		this_image=GetComponent<RawImage>();

		initial_color=this_image.color;

		
		target_color=new Vector4(initial_color.r,initial_color.g,initial_color.b,1);

		if(QuickSlideOnEnable)
		{
			this_image.color=new Vector4(initial_color.r,initial_color.g,initial_color.b,0.5f);
			incrementStep = 0.0f;
		}
	}
	
	void Update () {

		if(incrementStep >= 1.0f){
			return;
		}
		
		// With time nearly stopped, deltaTime gives almost no progress, so a fixed 0.03 per frame
		// keeps the fade moving while paused; it finishes in about 34 frames.
		if (Time.timeScale<=0.1f){
			incrementStep += 0.03f;
			this_image.color=Vector4.Lerp(this_image.color,target_color,incrementStep);
		}
		
		// Lerps from the current colour each frame, so the alpha eases toward the target rather
		// than following the curve exactly.
		this_image.color=Vector4.Lerp(this_image.color,target_color,curve.Evaluate(incrementStep));
		incrementStep += speed * Time.deltaTime;
	}
}
