using UnityEngine;

public class BoxDrop : MonoBehaviour {
	//Box you want to drop
	public GameObject Box2Drop;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision)
	{
		//if arrow hit 
		if(collision.gameObject.tag == "Arrow")
		{
			//Drop the box
			Box2Drop.rigidbody.isKinematic = false;
			// isKinematic must be cleared first; forces have no effect on kinematic bodies.
			Box2Drop.rigidbody.AddRelativeForce(0,1,0);
		}

	}
}
