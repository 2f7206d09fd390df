using UnityEngine;

public class FreezeTimerPlatformInteraction : MonoBehaviour
{
	public float timer; //float to record how long the platform has been frozen
	private float freezeDuration; //Value to know how long to wait before refeeze
	public float maxHeight = 50.0f;
	private bool doOnce = true;

	//audio 
	public GameObject FreezeSound;
	public GameObject UnFreezeSound;
	public GameObject GroundHitSound;
	public GameObject GroundHitEffect;
	
	private bool GroundHitBool = true;
	private float timer2;
	private float impactDist = 15.0f;
	// Get the player obj
	private GameObject thePlayer;
	
	//Keep track of parent.
	private Transform originalParent;
	
	#region Unity Methods
	
	//Instantiate main components
	void Awake ()
	{
		thePlayer = GameObject.FindGameObjectWithTag("Player");
		//This basically takes your mass and reverses it
		freezeDuration = ((10.0f/rigidbody.mass) * 25.0f);
		originalParent = transform.parent;
		
	}
	
	//Refreze after a point
	void Update ()
	{
		//Suport for changing platforms with collider
		if(!GroundHitBool)
		{
			// Ground hit effects are re-armed two seconds after the last one.
			timer2 += Time.deltaTime;
			if(timer2 >= 2.0f)
			{
				timer2 = 0.0f;
				GroundHitBool = true;
			}
		}
		
		//If the platform shoudl refreeze
		if(rigidbody.isKinematic)
		{
			//Plays the begin 
			if(doOnce)
			{
				// Being kinematic counts as frozen. The freeze sound plays at most once per freeze
				// and only near the player; any collision re-arms it.
				if(Vector3.Distance(thePlayer.transform.position,transform.position) < impactDist)
				{
					//Freeze sound
					Destroy(Instantiate(FreezeSound,transform.position,transform.rotation), 2.0f);
					FreezeSound.audio.Play();
				}
				doOnce = false;
			}
			// _Frozen fades from 1 to 0 over freezeDuration, so halfway gives 0.5.
			float thefloat = Mathf.Clamp(timer/freezeDuration, 0.0f, 1.0f);
			//This effect is for arrow voodoo
			renderer.material.SetFloat("_Frozen",1.0f - thefloat);
			timer += Time.deltaTime; //Keep track of timer
			if (timer >= freezeDuration)//If it is
			{
				//Unfreeze sound
				if(Vector3.Distance(thePlayer.transform.position,transform.position) < impactDist)
				{
					Destroy(Instantiate(UnFreezeSound,transform.position,transform.rotation), 2.0f);
					UnFreezeSound.audio.Play();
				}
				rigidbody.isKinematic = false; // Bring back it's physics
				rigidbody.AddForce(0,1,0); //get it slighlty ungrounded
				timer = 0.0f; //Reset the timer
			}
		}
	}
	
	//Child to parent on enter
	void OnTriggerStay(Collider collider)
	{
		// Takes the parent of the marker volume so the platform moves with it; exit restores the
		// parent recorded in Awake.
		FreezeInteractionRelationship parentHelp = collider.gameObject.GetComponent<FreezeInteractionRelationship>();
		if(parentHelp)
		{
			transform.parent = parentHelp.transform.parent;
		}
	}
	
	
	//Restor to original parent upon exit
	void OnTriggerExit(Collider collider)
	{
		FreezeInteractionRelationship parentHelp = collider.gameObject.GetComponent<FreezeInteractionRelationship>();
		if(parentHelp)
		{
			transform.parent = originalParent;
		}
	}
	
	//Camera shake if velocity is high enough
	void OnCollisionEnter(Collision collision)
	{
		//If the arrow was what hit it don't shake the camera
		if(collision.gameObject.tag != "Arrow")
		{
			// Arrow hits never shake the camera or spawn ground effects, but they still re-arm the
			// freeze sound.
			if(collision.relativeVelocity.magnitude >= 5.0f)
			{
				if(Vector3.Distance(thePlayer.transform.position,transform.position) < impactDist)
				{	
					thePlayer.BroadcastMessage("CamShake");
				}
			}
		}
		
		doOnce = true;
		
		// Any collision at or above maxHeight unfreezes the platform.
		if(gameObject.transform.position.y >= maxHeight)
		{
			gameObject.rigidbody.isKinematic = false; //Bring back it's physics
		}
		if(collision.gameObject.tag != "Arrow")
		{
			if(GroundHitBool)
			{
				// Effects reach ten units farther than the sounds and camera shake.
				if(Vector3.Distance(thePlayer.transform.position,transform.position) < impactDist + 10)
				{
					foreach(ContactPoint contact in collision.contacts)
					{
						Destroy(Instantiate(GroundHitEffect,contact.point,Quaternion.identity), 2.0f);
						
					}
				}
				// Only one ground hit counts per two second window.
				GroundHitBool = false;
				if(Vector3.Distance(thePlayer.transform.position,transform.position) < impactDist)
				{	
					Destroy(Instantiate(GroundHitSound,transform.position,transform.rotation), 2.0f);
					if(GroundHitSound != null)
					{
						GroundHitSound.audio.Play();
					}
				}
			}
		}
	}
	#endregion
}
