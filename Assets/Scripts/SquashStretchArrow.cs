using UnityEngine;

public class SquashStretchArrow : MonoBehaviour {
	public string ArrowTag="Squashed";	//The tag it gives: "Squashed" or "Stretched", NoFreeze reads it
	// Use this for initialization
	void Start () {
		// This is global: layers 10 and 11 stop colliding for every object.
		Physics.IgnoreLayerCollision (10, 11);
		rigidbody.AddRelativeForce(0,0,2500);
	}
	
	void OnCollisionEnter(Collision collision){
		// A second hit of either kind resets the target to "Normal".
		if(collision.gameObject.GetComponent<NoFreeze>()!=null){
			if (collision.gameObject.tag=="Squashed" || collision.gameObject.tag=="Stretched"){
				collision.gameObject.tag="Normal";		//Already squashed or stretched, so it goes back
			}else{
				collision.gameObject.tag=ArrowTag;
			}
		}
	}
}
