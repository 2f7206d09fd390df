/*
 * Keeps this object at the main camera's position each frame and slerps its rotation toward the
 * camera's facing, so it lags behind quick turns.
 */
using UnityEngine;

public class CrossbowLag : MonoBehaviour {
	
	public float CatchupSpeed = 10.0f;
	
	private Camera mainCam;
	private Quaternion destRot;
	// Use this for initialization
	void Start () {
		mainCam = GameObject.FindWithTag("MainCamera").camera;
		transform.rotation = mainCam.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = mainCam.transform.position;
		
		// LookRotation keeps the camera's forward direction but uses world up, so camera roll is
		// dropped.
		destRot = Quaternion.LookRotation(mainCam.transform.forward);
		
		transform.rotation = Quaternion.Slerp(transform.rotation, destRot, Time.deltaTime*CatchupSpeed);
		
	}
}
