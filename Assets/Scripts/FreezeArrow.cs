/*
 * Launches the arrow forward with a randomly pitched launch sound and, on hitting an object on
 * layer 9 or 19, freezes that object through its FreezeTimer. It also remembers that object as
 * newParent. FixedUpdate then parents the arrow to that object and strips its physics, so the
 * arrow rides along.
 */
using UnityEngine;
 public class FreezeArrow : MonoBehaviour {
	GameObject newParent;
	public GameObject FreezeArrowSound;
	public GameObject FreezeArrowHitWall;
	bool doOnce1=true;
	public GameObject FreezeArrowHitEffect;
	bool doOnce=true;
	// Use this for initialization
	void Start () {
		// IgnoreLayerCollision is global, so these settings affect every object on layers 10 and
		// 11, not just this arrow.
		Physics.IgnoreLayerCollision (10, 11);
		Physics.IgnoreLayerCollision (10, 10);
		// 2500 units of force along the arrow's own z axis, its forward direction.
		rigidbody.AddRelativeForce(0,0,2500);
		FreezeArrowSound.audio.pitch=Random.Range(0.4f,0.8f);
		FreezeArrowSound.audio.Play ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void FixedUpdate(){
		// Runs only once, because after reparenting transform.parent is no longer null. Removing
		// the rigidbody and collider keeps physics from pulling the arrow off its target.
		if(newParent !=null & transform.parent==null){
			transform.parent=newParent.transform;
			Destroy(rigidbody);
			Destroy(collider);
		}
	}

	
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.layer == 9&&doOnce){
			// doOnce is shared by both layer checks, so at most one hit effect spawns per arrow.
			Destroy(Instantiate(FreezeArrowHitEffect,collision.contacts[0].point,Quaternion.identity),0.4f);
			doOnce=false;
		}
		if (collision.gameObject.layer == 19&&doOnce){
			Destroy(Instantiate(FreezeArrowHitEffect,collision.contacts[0].point,Quaternion.identity),0.4f);
			doOnce=false;
		}
		// doOnce1 is cleared on the first collision of any kind, so the wall effect and sound can
		// only come from that first contact.
		if(doOnce1){
		if (collision.gameObject.layer != 9){
			Destroy (Instantiate(FreezeArrowHitWall,transform.position, transform.rotation),2.0f);
			audio.Play ();
		}
		doOnce1=false;
		
		}
		if (collision.gameObject.layer == 9) {
			
			// Zeroing timer restarts the countdown, and frozenBool makes FreezeTimer.Update hold
			// the object kinematic until freezeDuration passes.
			if(collision.gameObject.GetComponent<FreezeTimer>()!=null){
			collision.gameObject.GetComponent<FreezeTimer>().timer=0;
			}
			newParent=collision.gameObject;
			if(collision.gameObject.GetComponent<FreezeTimer>()!=null){
			collision.gameObject.GetComponent<FreezeTimer>().frozenBool=true;
			}
			
			}
		if (collision.gameObject.layer == 19){
			
			if(collision.gameObject.GetComponent<FreezeTimer>()!=null){
				collision.gameObject.GetComponent<FreezeTimer>().timer=0;
			}
			newParent=collision.gameObject;
			if(collision.gameObject.GetComponent<FreezeTimer>()!=null){
				collision.gameObject.GetComponent<FreezeTimer>().frozenBool=true;
			}
			
		}
			
			
	}
	

}
