/*
 * Sizes a rain particle emitter by its scale, moves it down onto the ground, and turns emission
 * off when the main camera is over 55 units away.
 */
using UnityEngine;

public class RainDrops : MonoBehaviour
{
	static float globalScale = 5.0f;
	Transform player;
	Transform myTransform;
	ParticleEmitter myParticles;
	
	public float emission = 1.0f;
	
	void Start()
	{
		myParticles = particleEmitter;
		myTransform = transform;
		player = Camera.main.transform;
		
		// Height independent rain volume.
	    Vector3 scale = transform.localScale;
	    // Height is replaced by the mean of x and z, so a 10 by 2 by 10 box counts as 10 by 10 by
	    // 10.
	    scale.y = (scale.x + scale.z) / 2.0f;
		
		// Set emission dependent on volume size
	    float volume = scale.magnitude;
	    myParticles.minEmission = 25f * volume * emission * globalScale;
	    myParticles.maxEmission = 50f * volume * emission * globalScale;
	
		// Put it on the ground
	    RaycastHit hit;
	    // Only moves it when something lies within 100 units below.
	    if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100)) {
	        Vector3 pos = transform.position;
	        pos.y = hit.point.y;
	        transform.position = pos;
	    }
		
		renderer.enabled = false;
	}
	
	void Update()
	{
	    if (55 < Vector3.Distance(myTransform.position, player.position)) {
	        myParticles.emit = false;
	    } else {
	        myParticles.emit = true;
	    }
	}
}
