using UnityEngine;

/// <summary>
/// Freezable crate. It is held kinematic while frozen, the shader fades over freezeDuration, and
/// then it is released. Also plays impact shakes, dust and sounds near the player.
/// </summary>
public class FreezeTimer : MonoBehaviour {
	public float timer;
	float freezeDuration;
	public float maxHeight=50;
	public GameObject FreezeSound;
	bool doOnce=true;
	public GameObject UnFreezeSound;
	public GameObject GroundHitSound;
	bool GroundHitBool=true;
	public GameObject GroundHitEffect;
	float timer2;
	float impactDist=15;
	GameObject thePlayer;
	public bool frozenBool=false;

	// Use this for initialization
	void Awake(){
		thePlayer=GameObject.FindGameObjectWithTag("Player");
		if (gameObject.tag!="SpecialCrate2"){
			// The duration is inversely proportional to mass. For mass 5: 10/5*25 = 50 s, or
			// 10/5*600 = 1200 s for SpecialCrate2.
			freezeDuration=(10/rigidbody.mass*25);}else{freezeDuration=(10/rigidbody.mass*600);}//if object is one of the crates, freezeDuration is changed for the second arrow type (squash, stretch)
	}
	// Update is called once per frame
	void Update () {
		//shader notation to pass pos/radius to box object to enable special shader effects [localized]
		Vector4 objWorldPosition = renderer.bounds.center;
		// The renderer bounds are sent to the material every frame so the localized shader effect
		// follows the object.
		float objRadius=renderer.bounds.extents.magnitude;
		renderer.material.SetVector("_ObjWorldPosition", objWorldPosition); 
		renderer.material.SetFloat("_ObjRadius", objRadius);
		// GroundHitBool re-arms one second after an impact, so ground-hit effects play at most
		// about once per second.
		if (GroundHitBool == false) {					//Makes sure audio is played when no close objects are present
			timer2+=Time.deltaTime;						//and prevents destroyed particle effect from trying to stay upright on ground
			if (timer2>=1){
				timer2=0;
				GroundHitBool=true;
			}
		} 
		if (frozenBool==true){					
			timer+=Time.deltaTime;							//controls when an object is frozen
			// e runs from 0 to 1 across freezeDuration, so _Frozen fades from 1 to 0.
			float e=Mathf.Clamp(timer/freezeDuration,0.0f,1.0f);		//o-1 timer based on mass, used to interpolate shader 
			renderer.material.SetFloat("_Frozen", 1-e);
			// Set every frame while frozen, so the body stays kinematic until the timer runs out.
			rigidbody.isKinematic=true;
			if(timer>=freezeDuration){
				if (Vector3.Distance(thePlayer.transform.position,transform.position)<impactDist){
				Destroy(Instantiate(UnFreezeSound,transform.position, transform.rotation),2.0f);
					UnFreezeSound.audio.Stop();
				UnFreezeSound.audio.Play();
			}
				rigidbody.isKinematic=false;
				rigidbody.AddForce(0,1,0);
				timer=0;
				frozenBool=false;
			}
		}
		// A Door that becomes kinematic is marked frozen, which starts the timer. Its freeze sound
		// plays once per doOnce cycle.
		if (gameObject.tag=="Door" && rigidbody.isKinematic==true){
			if (doOnce){
				if (Vector3.Distance(thePlayer.transform.position,transform.position)<impactDist){
				Destroy(Instantiate(FreezeSound,transform.position, transform.rotation),2.0f);
					FreezeSound.audio.Stop();
				FreezeSound.audio.Play();
			}
				doOnce=false;
			}
			frozenBool=true;
		}
		// Any kinematic object plays the freeze sound once. doOnce is re-armed by every non-arrow
		// collision.
		if (rigidbody.isKinematic && doOnce){
			if (Vector3.Distance(thePlayer.transform.position,transform.position)<impactDist)
			{
				Destroy(Instantiate(FreezeSound,transform.position, transform.rotation),2.0f);
				FreezeSound.audio.Play();
			}
			doOnce=false;
		}
	}
	void OnCollisionEnter(Collision collision){
		// Arrow hits are ignored here; their own scripts handle them.
		if (collision.gameObject.tag!="Arrow"){
		doOnce=true;
			// The camera shakes only for impacts of at least 3 units/s within impactDist (15) of
			// the player.
			if (collision.relativeVelocity.magnitude>=3 && Vector3.Distance(thePlayer.transform.position,transform.position)<impactDist){		//Detecting velocity
			thePlayer.BroadcastMessage ("CamShake");														//and how close the player is then envokes a public void cam shake
		}
			// At or above maxHeight, any collision releases the object from kinematic.
			if (gameObject.transform.position.y>=maxHeight){
				gameObject.rigidbody.isKinematic=false;
			}
			if (GroundHitBool){
				// Dust is spawned per contact point within 25 units of the player, and the hit
				// sound within 45.
				if (Vector3.Distance(thePlayer.transform.position,transform.position)<impactDist+10){
				foreach (ContactPoint contact in collision.contacts)
				{
					Destroy(Instantiate(GroundHitEffect,contact.point,Quaternion.identity),2.0f);
				}
			}
				GroundHitBool=false;
				if (Vector3.Distance(thePlayer.transform.position,transform.position)<impactDist*3){
					Destroy(Instantiate(GroundHitSound,transform.position, transform.rotation),2.0f);
						if(GroundHitSound!=null){
						GroundHitSound.audio.Stop();
						GroundHitSound.audio.pitch=Random.Range(0.6f,1.0f);
						GroundHitSound.audio.Play();
						}
				}
			}
		}
	}
	}
