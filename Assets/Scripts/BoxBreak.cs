using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
	
[Serializable]
public class BoxBrokePiece : MonoBehaviour
{
  /// <summary>
  /// Shared by every piece, so at most one piece sound starts in any 0.2 s window across all boxes.
  /// </summary>
  public static float buffer = 0;
	
	public void OnCollisionEnter() 
	{
		if (Time.time >= buffer)
		{
			buffer = Time.time + 0.2f;
			audio.Play();
		}
	}
}

/// <summary>
/// Box break.
/// Handles self destruction (when the box collides with something above a velocity magnitude), and spawning of a broken box prefab
/// </summary>
[Serializable]
public class BoxBreak : MonoBehaviour
{
	private	float startingLifespan = 5.0f;
  
  public	float lifespan = 5.0f;
	public	float breakVelocity = 4.0f;
	public	GameObject breakPrefab = null;
	public	float explodeForce = 4.0f;
	public	float velocityBreakScale = 1.0f;
	/// <summary>
	/// time to wait for destruction of the broken pieces
	/// </summary>
	public	float waitBeforePartsDestroy = 8.0f;
	public	float partsSink = 1.0f;
	
	public	Vector3 velocity = Vector3.zero;
	public	Vector3 angularVelocity = Vector3.zero;
	
	/// <summary>
	/// Percentage of chance that the box part will be destroyed
	/// </summary>
	private	float stripping = 0.4f;
	public	Collider playerCollider = null; // <remarks> Set up in Start </remarks>
	
	private	bool broken = false;
  public AudioSetting boxBreak = new AudioSetting();

	public	static List<Collider> breakColliderList = new List<Collider>();
	
	public	virtual void Start() {
    // Keeps the configured lifespan as the value to reset to.
    startingLifespan = lifespan;

    // find the player (for collision handling)
    GameObject player = GameObject.FindWithTag("Player");
    // Needs an object tagged Player in the scene. Otherwise player is null and this line throws.
    playerCollider = player.GetComponent<Collider>();
	}
	
	public	virtual void Update() {
		// if kinematic, do not expire
		if (rigidbody.isKinematic)
			lifespan = startingLifespan;
		// decrements the lifespan timer
		lifespan -= Time.deltaTime;
		// kills the object if timer runs out
		if (!(lifespan >= 0))
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// store this information in LateUpdate, as velocity / angularVelocity are changed from other scripts in update
	/// </summary>
	public	virtual void LateUpdate() {
		// Break pushes the pieces with these values from the previous frame, not the velocity
		// after the impact.
		velocity = rigidbody.velocity;
		angularVelocity = rigidbody.angularVelocity;
	}

	public	virtual void OnTriggerEnter(Collider c) {
    if (c.gameObject.name == "DeathTrigger")
      StartCoroutine( Break(rigidbody.velocity, rigidbody.angularVelocity, explodeForce) );
	}

	public	virtual void OnTriggerStay(Collider c) {
    // While the box stays inside the trigger, it never expires.
    if (c.gameObject.name == "BoxSave")
      lifespan = startingLifespan;
	}

	/// <summary>
	/// Ignores collisions with arrows, and boxes already in the process of breaking
	/// </summary>
	public	virtual void OnCollisionEnter(Collision c) {
		// boxes ignore arrows
		if (c.collider.gameObject.tag == "Arrow")
			return;
		
		// do not break when coming into contact with another broken box
		if (c.collider.GetComponent<BoxBreak>())
			return;
		
		float coll = c.relativeVelocity.magnitude;
		// Strictly greater, so an impact exactly at breakVelocity does not break the box.
		if (breakVelocity < coll)
		{
			Debug.Log("Breaking with magnitude : " + coll);
			// The explosion grows with impact speed. With explodeForce 4 and speed 6, the force is
			// 24.
			StartCoroutine(Break(c.relativeVelocity, Vector3.zero, explodeForce * coll));
		}
	}
	
	public	virtual IEnumerator Break(Vector3 v, Vector3 a, float explosionForce) {
		// The guard holds because broken is set before the first yield, in the same frame as the
		// first call.
		if (broken)
			yield break;
		
		StartCoroutine( PlayAudio(transform.position, boxBreak) );
		
		// create a new listing of the broken box (the one with all of the pieces)
		GameObject go = (GameObject)Instantiate(breakPrefab, transform.position, transform.rotation);
		
		// take the transform of this object, and make it the same in our broken box
		// <remarks> This way the box can be tampered with AND we can have different sizes </remarks>
		go.transform.localScale = transform.localScale;
		
		// find all the rigidbodies (to select what ones will be destroyed and what ones will be pushed away)
		Rigidbody[] rigidbodies = go.GetComponentsInChildren<Rigidbody>();
		
		for (int i=0, count=rigidbodies.Length; i<count; i++) {
			// With stripping at 0.4, about 40% of the pieces are removed at once.
			if (Random.value < stripping)
				// destroy a random piece
				Destroy(rigidbodies[i].gameObject);
			else {
				// break the box with another box.  meaning, any piece added, will collide with all previously added pieces
				// this is done so that when they break apart, they do not collider with each other
				// <remarks> This means that the broken pieces will not collide later </remarks>
				BreakCollider(rigidbodies[i].collider, rigidbodies);
				
				// <remarks> This is done to preserve the velocity when the object was about to break </remarks>
				rigidbodies[i].AddForce(velocity * velocityBreakScale);
				// hitting when you are falling, force is up
				rigidbodies[i].AddExplosionForce(explosionForce, transform.position, transform.localScale.magnitude);
				rigidbodies[i].AddTorque(angularVelocity);
				
				// ignore player collisions
				Physics.IgnoreCollision(rigidbodies[i].collider, playerCollider);
				// The box's own collider stays enabled for another 0.25 s, so the pieces must not
				// push against it.
				Physics.IgnoreCollision(rigidbodies[i].collider, collider);
			}
		}
		
		// used to determine if we're done yet, and also, we do not want to die after the adding force / explosion force we have done above.  
		broken = true;
		
		// fixes bug
		renderer.enabled = false;
		StartCoroutine( KillSelf(0.25f) );
		// wait for the pieces to setle down
		yield return new WaitForSeconds(waitBeforePartsDestroy);
		
		// destroy the pieces left
		for (int i=0, count=rigidbodies.Length; i<count; i++) {
			// Pieces stripped earlier are destroyed by now and compare as null.
			if (!rigidbodies[i])
				continue;
			
			DestroyPiece(rigidbodies[i].collider);
		}
		
		// wait for the pieces to sink before destroying them
		yield return new WaitForSeconds(partsSink);
		
		// destroy this object, and the broken instance
		Destroy(gameObject);
		Destroy(go);
	}
	
	public	virtual IEnumerator KillSelf(float after) {
		// wait for waittime to pass
		yield return new WaitForSeconds(after);
		
		// protect from bug
		collider.enabled = false;
		// Once kinematic, Update keeps refilling lifespan, so the end of Break is what destroys
		// this object.
		rigidbody.isKinematic = true;
	}
	
	public	virtual void DestroyPiece(Collider c) {
		// With no contacts left, the piece can drop through what it rested on during partsSink.
		c.enabled = false;
	}
	// <remarks> not used, but what if we are in the middle of breaking apart pieces, and we have a new piece show up (or one gets left behind from careless destruction?) </remarks>
	public static void BreakCollider(Collider c) {
		// step back the index whenever an entry is removed from the list
		for (int i=0; i<breakColliderList.Count; i++) {
			// if we already have registered this then exit
			if (breakColliderList[i] == c)
				return;
			
			// if this index is no longer a box, remove 
			if (!breakColliderList[i]) {
				breakColliderList.RemoveAt(i);
				// Step back so the entry that moved into this index is not skipped.
				i--;
				continue;
			}
			
			// ignore collisions with any box that is currently enabled
			if (breakColliderList[i].enabled)
				Physics.IgnoreCollision(c, breakColliderList[i]);
		}
		
		// add the box to the list now, so that the next box will ignore this box if need be
		breakColliderList.Add(c);
	}
	// ignore colliders that the rigidbodies have
	public static void BreakCollider(Collider c, Rigidbody[] r) {
		for (int i=0, count=r.Length; i<count; i++) {
			if (r == null)
				continue;
			
			Collider rc = r[i].collider;
			if (!rc)
				continue;
			
			if (c == rc)
				continue;
			
			Physics.IgnoreCollision(c, rc);
		}
	}
	
	public	virtual IEnumerator PlayAudio(Vector3 position, AudioSetting a) {
		GameObject ASGO = new GameObject("AnimationAudioSource");
		Transform t = ASGO.transform;
		t.position = position;
		// Parented to the box, so if the box is destroyed first, the sound object and its audio go
		// with it.
		t.parent = transform;
		AudioSource audioSource = ASGO.AddComponent(typeof(AudioSource)) as AudioSource;
		audioSource.clip = a.audioClip;
		audioSource.pitch = a.pitch;
		audioSource.volume = a.volume;
		audioSource.rolloffMode		= AudioRolloffMode.Linear;
		audioSource.minDistance		= a.minDistance;
		audioSource.maxDistance		= a.maxDistance;
		// The delay argument is in samples at 44.1 kHz, so a delay of 0.5 seconds becomes 22050
		// samples.
		audioSource.Play((ulong)(a.delay * 44100.0f));
		// Waits for the delay plus the clip's playing time at this pitch. A 1 s clip at pitch 2
		// plays for 0.5 s.
		yield return new WaitForSeconds(a.delay + a.audioClip.length / a.pitch);
		Destroy(ASGO);
	}
}
