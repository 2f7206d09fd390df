/*
 * Launches the arrow forward and, on hitting an object on layer 9 or 19, unfreezes it and hands it
 * back to physics. It then pushes that object upward and sticks to it with the same deferred
 * parenting in FixedUpdate. Unfreezing means clearing FreezeTimer.frozenBool, setting _Frozen to 0
 * and clearing isKinematic. Layer 19 targets always get 2000 upward force, while layer 9 targets
 * get 25000 only when not already rising. The hit sounds and effect spawn once per arrow through
 * doOnce.
 */
using UnityEngine;

public class LiftArrow : MonoBehaviour {
	Transform newParent;
	public GameObject LiftArrowHitEffect;
	public GameObject LiftArrowSound;
	public GameObject LiftEffectSound;
	public GameObject BoxHitSound;
	public GameObject LiftArrowHitWall;
	bool doOnce=true;
	bool doOnce1=true;
	// Use this for initialization
	void Start () {
		// These calls are global and change collisions between layer 10 and layers 16, 11 and 18
		// for all objects.
		Physics.IgnoreLayerCollision (10, 16);
		Physics.IgnoreLayerCollision (10, 11);
		Physics.IgnoreLayerCollision (10, 18);
		rigidbody.AddRelativeForce(0,0,2500);
		
		LiftArrowSound.audio.pitch=Random.Range(0.8f,1.2f);
		LiftArrowSound.audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate(){
		if(newParent !=null & transform.parent==null){
			transform.parent=newParent;
			Destroy(rigidbody);
			Destroy(collider);
		}
	}
	void OnCollisionEnter(Collision collision){
		if(doOnce1){
		// The wall effect and sound need the first collision to be off both target layers. doOnce1
		// is cleared either way, so a first hit on a target suppresses them for good.
		if (collision.gameObject.layer !=9 && collision.gameObject.layer !=19){
			Destroy (Instantiate(LiftArrowHitWall,transform.position, transform.rotation),2.0f);
			audio.Play ();
		}
		doOnce1=false;
		}
		if (collision.gameObject.layer == 19){
			if(collision.gameObject.GetComponent<FreezeTimer>()!=null){
				// FreezeTimer.Update writes _Frozen only while frozenBool is true, so once the
				// flag is cleared this 0 stays on the material.
				collision.gameObject.GetComponent<FreezeTimer>().renderer.material.SetFloat("_Frozen", 0); 
				collision.gameObject.GetComponent<FreezeTimer>().frozenBool=false;
			}
			newParent=collision.transform;
				collision.rigidbody.AddForce(0,2000,0);
			
			// FreezeTimer re-freezes the object only when something sets frozenBool true again.
			collision.rigidbody.isKinematic=false;
			
			if (doOnce){
				// The box hit sound lives for 1 second and the lift sound for 2, counted from
				// spawn.
				GameObject boxSound = Instantiate(BoxHitSound,transform.position, transform.rotation) as GameObject;
				Destroy(boxSound,1);
				boxSound.audio.pitch=Random.Range(0.4f,0.8f);
				boxSound.audio.Play();
				Destroy(Instantiate(LiftArrowHitEffect,collision.contacts[0].point,Quaternion.identity),0.4f);
				GameObject liftSound = Instantiate(LiftEffectSound,transform.position,transform.rotation) as GameObject;
				Destroy(liftSound,2);
				liftSound.audio.Stop();
				liftSound.audio.pitch=Random.Range(0.4f,0.8f);
				liftSound.audio.Play();
				doOnce=false;
			}
			
		}	
		if (collision.gameObject.layer == 9){
			if(collision.gameObject.GetComponent<FreezeTimer>()!=null){
				collision.gameObject.GetComponent<FreezeTimer>().renderer.material.SetFloat("_Frozen", 0); 
				collision.gameObject.GetComponent<FreezeTimer>().frozenBool=false;
			}
			newParent=collision.transform;
			// This guard keeps a second arrow from stacking another 25000 push on a box already
			// rising at, for example, 3 units per second.
			if (collision.rigidbody.velocity.y<1){
				collision.rigidbody.AddForce(0,25000,0);
			}
			collision.rigidbody.isKinematic=false;
			
			// doOnce is shared with the layer 19 branch, so one arrow plays these sounds once even
			// across several contacts.
			if (doOnce){
				GameObject boxSound = Instantiate(BoxHitSound,transform.position, transform.rotation) as GameObject;
				Destroy(boxSound,1);
				boxSound.audio.pitch=Random.Range(0.4f,0.8f);
				boxSound.audio.Play();
				Destroy(Instantiate(LiftArrowHitEffect,collision.contacts[0].point,Quaternion.identity),0.4f);
				GameObject liftSound = Instantiate(LiftEffectSound,transform.position,transform.rotation) as GameObject;
				Destroy(liftSound,2);
				liftSound.audio.pitch=Random.Range(0.4f,0.8f);
				liftSound.audio.Play();
				doOnce=false;
			}
			
		}	
		
		
		
	}
	
}
