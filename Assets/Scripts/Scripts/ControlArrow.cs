using UnityEngine;

public class ControlArrow : MonoBehaviour{
	#region Variables
	private Transform newParent;
	private GameObject theObject;
	private bool doOnce = true;
	#endregion
	#region Unity Methods
	//Start
	void Start () {
		// Global setting: layers 10 and 11 stop colliding for every object.
		Physics.IgnoreLayerCollision(10,11);
		// One-off launch force along the arrow's local forward axis.
		rigidbody.AddRelativeForce(0,0,2500);
	}
	
	//Is Called once per frame
	void Update () 
	{

	}
	
	//Is called before update. makes 
	void FixedUpdate()
	{
		//if the platform has a parent and the arrow does not shoudl get it's status
		if(newParent != null & transform.parent == null)
		{
			// Once parented, rigidbody and collider are removed, so the arrow only moves with its
			// new parent.
			transform.parent = newParent;
			Destroy(rigidbody);
			Destroy(collider);
		}
	}
	
	//OnCollisionEnter(Collision collision) 
	//Gets the object that the arrow comes into contact with else activate baby 
	void OnCollisionEnter(Collision collision)
	{
		theObject = collision.collider.gameObject;
		//If it is a destadructable
		if(collision.gameObject.layer == 9)
		{
			//Put parent to destructable for update
			newParent = collision.transform;
			theObject = collision.collider.gameObject;
			//Lift the object tht it is attached to
			if(doOnce)
			{
				Controlable controlHold = theObject.GetComponent<Controlable>();
				if(controlHold)
				{
					controlHold.Hold();
				}
				// Hold runs at most once per arrow, even on repeated hits.
				doOnce = false;
			}
		}
	}
	#endregion
}
