using UnityEngine;

public class Controlable : MonoBehaviour
{
	//Whether the block has any affects done on it yet
	public bool Active;
	
	//Temporary bools for checks n stuff
	private bool doOnce = false;
	private bool doOnce2 = false;
	
	//Currrent block parent
	private Transform parent;
	
	//Whether it is being held
	private bool held;
	
	//How long to hold it
	private float holdTime = 1.0f;
	
	//Time 
	private float timer;
	
	//Things that do stuff
	private float lerpSpeed = 3.0f;
	private float velocityScale = 3.5f;
	
	//Files or something
	private Vector3 velocity;
	private Vector3 offset;
	
	
	//Start the unity
	void Start ()
	{
	}
	
	//Update is called once per frame
	void Update ()
	{
		//targeting for the controlable
		Vector3 bubblePosition = renderer.bounds.center;
		// Half the diagonal of the world bounds, so the shader bubble encloses the whole renderer.
		float bubbleRadius = renderer.bounds.extents.magnitude;
		renderer.material.SetVector("_ObjWorldPosition",bubblePosition);
		renderer.material.SetFloat("_ObjRadius",bubbleRadius);
		
		
		//If the 'being held' is true
		if(held)
		{
			//Make the rigidbody ..not
			Vector3 delta = (parent.position - transform.position) * Time.deltaTime * lerpSpeed;
			rigidbody.MovePosition(transform.position + delta);
		    rigidbody.velocity += delta * velocityScale;
			
			//float giving it a tilt forward werrr
			Quaternion set =  Quaternion.Slerp(transform.rotation,
				parent.rotation,
				Time.deltaTime * lerpSpeed
				);
			rigidbody.MoveRotation(set);
			
			//Material float interpolate and stuff
			float thefloat = Mathf.Clamp((timer-Time.time + 0.25f)/holdTime,0.0f,1.0f);
			renderer.material.SetFloat("_Frozen",thefloat);

			
			//Wait for time
			if( timer < Time.time)
			{
				//HOLDTIMER EXPIRES apparently
				//If the thing is more than 10 meters away boost its velocity
				if(10 < Vector3.Distance(parent.position, transform.position))
				{
					rigidbody.velocity = rigidbody.velocity * velocityScale;
				}
				held = false;
				Destroy(parent.gameObject);
				renderer.material.SetFloat("_Frozen",0.0f);
			}
		}

	}
	
	//Precusr to swing
	public void Hold()
	{
		// A new hold replaces the previous target; the target is parented to the main camera so it
		// moves with the view.
		if(held) Destroy(parent.gameObject);
		//Basic math
		//Make hte parent for the rigidbody some stuff
		GameObject other = new GameObject("ControllableParent");
		other.transform.parent = Camera.main.transform;
		other.transform.position = transform.position;
		other.transform.rotation = transform.rotation;
		parent = other.transform;
		//Erm
		velocity = Vector3.zero;
		//Add hold time to timer to expire at later
		timer = Time.time + holdTime;
		//Set it as being held
		held = true;
	}
	
}
