using UnityEngine;
using System.Collections;

public class force_to_rigidbody : MonoBehaviour {
	public float force =5;
	// Use this for initialization
	void Start ()
	{
		// Overrides the inspector value. A negative force times Vector3.left pushes toward local
		// +x.
		force = -7f;
		GetComponent<Rigidbody>().AddRelativeForce(force*Vector3.left);
		StartCoroutine(make_kinematics());
	}
	
	IEnumerator make_kinematics()
	{
		yield return new WaitForSeconds(1.5f);
		
		GetComponent<Rigidbody>().isKinematic = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The force is applied every frame, so it depends on frame rate.
		GetComponent<Rigidbody>().AddRelativeForce(force*Vector3.left);
	}
}
