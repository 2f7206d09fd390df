using UnityEngine;

public class LiftArrowHitEffect : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Face the camera, then move 1 unit toward it, so the effect sits in front of the hit
		// surface.
		transform.LookAt(Camera.mainCamera.transform.position);
		transform.Translate(Vector3.forward*1);
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {		//Scales Effect to simulate rising dust
	// Compounds per physics step: after 10 steps, about 1.63 times the start size.
	transform.localScale= new Vector3(transform.localScale.x*1.05f,transform.localScale.y*1.05f,transform.localScale.z*1.05f);
	}
}
