using UnityEngine;

/// <summary>
/// After 5 seconds counted in fixed steps, spawns both effects at the arrow's pose, then destroys
/// it.
/// </summary>
public class DestroyArrow : MonoBehaviour {
	//particle effect for later use
	public GameObject DestroyArrowEffect;
	public GameObject DestroyArrowEffect2;
	//Timer for when to destroy it
	private float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		//Upd time
		timer += Time.deltaTime;
		//IF the time is greater than 5 seconds
		if(timer >= 5.0f)
		{
			//Particles
			Instantiate(DestroyArrowEffect, transform.position, transform.rotation);
			Instantiate(DestroyArrowEffect2, transform.position, transform.rotation);
			//Destroy obj
			Destroy(gameObject);
		}
	
	}
}
