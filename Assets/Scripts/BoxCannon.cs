using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// One throw: the animation clip name, its sounds, the boxes to spawn and the delay before the
/// cannon may act again. The Rnd fields are min/max pairs for a random velocity offset, and
/// magnitude is the speed toward the player.
/// </summary>
[Serializable]
public class ThrowData {
  public	string name = string.Empty;
  public  AudioSetting[] audioSettings = new AudioSetting[0];
	public	bool enabled = true;
	public	ThrowBoxData[] boxes = new ThrowBoxData[0];
	public	float delay = 0;
	
	/// <summary>
	/// Random rotation of the box upon throw.  will apply to all boxes being thrown
	/// </summary>
	public	bool randomRotation = true;
	public	Vector2 ZRnd = new Vector2(0.18f, 0.23f);
	public	Vector2 YRnd = new Vector2(0.16f, 0.23f);
	public	Vector2 XRnd = new Vector2(0.02f, 0.035f);
	public	Vector2 angularVelocityRnd = new Vector2(10.0f, 20.0f);
	public	float magnitude = 1.0f;
}
	
/// <summary>
/// Times are in seconds from the throw. A box is held for release minus spawnDelay, never less than
/// zero; for example, spawnDelay 0.5 and release 1.2 hold it for 0.7 s.
/// </summary>
[Serializable]
public class ThrowBoxData {
	public	Rigidbody prefab = null;
	public	Transform parent = null;
	public	float release = 0;
	public	float spawnDelay = 0;
}

[Serializable]
public class AnimationSetting {
  public  string name = string.Empty;
  public  float speed = 1.0f;
  public  float crossfade = 0.25f;
  public  AudioSetting[] audioSettings = new AudioSetting[0];

  /// <summary>
  /// The clip speed is set again before every crossfade, so a changed speed applies on the next
  /// play.
  /// </summary>
  public  virtual void Initialize(Animation a) {
    a[name].speed = speed;
  }

  public  virtual void CrossFade(Animation a) {
		Initialize(a);
		a.CrossFade(name, crossfade);
  }

  /// <summary>
  /// Ends once the Animation stops playing anything, not just this clip.
  /// </summary>
  public  virtual IEnumerator CrossFadeRoutine(Animation a) {
		CrossFade(a);
		while (a.isPlaying)
			yield return null;
  }
}

[Serializable]
public class AudioSetting {
	public AudioClip audioClip;
	public float pitch		= 1.0f;
	public float delay      = 0;
	public float volume		= 1.0f;
	public float minDistance	= 10f;
	public float maxDistance	= 30f;

	/// <summary>
	/// Copies the same fields PlayAudio sets, but leaves the delay to the caller.
	/// </summary>
	public void SetupAudioSource(AudioSource audioSource) {
		audioSource.clip = audioClip;
		audioSource.pitch = pitch;
		audioSource.volume = volume;
		audioSource.rolloffMode		= AudioRolloffMode.Linear;
		audioSource.minDistance		= minDistance;
		audioSource.maxDistance		= maxDistance;
	}
}

/// <summary>
/// Turns toward the player and, when facing them, picks at random between a sneeze, a roar or a box
/// throw.
/// </summary>
[Serializable]
public class BoxCannon : MonoBehaviour
{
	public	Transform player = null;
	public	float shotTimer = 0.0f;
	public	Animation animationTarget = null;
	public	float facingSpeed = 2.0f;
	
	public  DepthOfField dof = null; // <remarks> Needed to focus on this object when we're showing the cutscene </remarks>
	public	Renderer dofRenderer = null;
	
  public  int useIndex = -1;
  public	int startIndex = 1;
	/// <summary>
	/// Play any of the delayed animations?  Useful if we don't want to actually play the intro
	/// </summary>
	public  bool playIntro = true;
	public  bool doSneeze = true;
	public	AnimationSetting sneeze = new AnimationSetting();
	public	AnimationSetting roar = new AnimationSetting();
	public	AudioSetting boxPop = new AudioSetting(); 
	public	AudioSetting release = new AudioSetting(); 
  public  AudioSetting[] idleSounds = new AudioSetting[0];
	public	ThrowData[] throwData = new ThrowData[0];
		
	public virtual void Awake() {
		dof = (DepthOfField)Camera.main.GetComponent(typeof(DepthOfField));
		player = GameObject.FindWithTag("Player").transform;
	}
	
	/// <summary>
	/// The component is disabled during the intro so Update neither turns nor fires; the coroutine
	/// keeps running and re-enables it after the roar and first throw.
	/// </summary>
	public	virtual IEnumerator Start() {
		if (playIntro) {
			enabled = false;
			yield return new WaitForSeconds(1.0f);
			Animate(roar);
			yield return new WaitForSeconds(3.3f);
      		Throw(startIndex);
			enabled = true;
		}
	}
	
	public	virtual void Update() {
		// kill dof focus if the minotaur is not rendered
		if (dof && dofRenderer)
			if (dofRenderer.isVisible)
				dof.objectFocus = animationTarget.transform;
			else
				dof.objectFocus = null;
		// Turns toward the player on the horizontal plane only; blending the forward vectors by
		// facingSpeed gives a gradual turn.
		Vector3 p = player.position;
		p.y = animationTarget.transform.position.y;
		p -= animationTarget.transform.position;
		p.Normalize();
		Transform t = animationTarget.transform;
		t.LookAt(t.position + Vector3.Lerp(t.forward, p, Time.deltaTime * facingSpeed));
		
		// Acts only when facing within about 53 degrees of the player, the angle whose cosine is
		// 0.6.
		if (!(Vector3.Dot(t.forward, p) >= 0.6f))
			return;
		
		// shotTimer is the time the current action ends, so a new action is only chosen after it.
		if (!(shotTimer >= Time.time)) {
			// 10% sneeze, 10% roar and 80% throw; with doSneeze off, roar takes 20%.
			float seed = Random.value;
			if (0.1f > seed && doSneeze)
				Animate(sneeze);
			else if (0.2f > seed)
				Animate(roar);
			else
				Throw(useIndex);
		}
		
		// idle sounds + animation
		if (!animationTarget.isPlaying) {
			// idleSounds must hold at least one entry once the target stops animating.
			StartCoroutine( PlayAudio(animationTarget.transform.position, idleSounds[(int)(Random.value * idleSounds.Length)]) );
			animationTarget.Play("Idle1");
		}
	}
	
  public  virtual void Animate(AnimationSetting a) {
 		a.CrossFade(animationTarget);
		PlayAudio(animationTarget.transform.position, a.audioSettings);
		// The next action waits for the clip's length.
		shotTimer = Time.time + animationTarget[a.name].length;
 	}
	
  public  virtual void Throw() {
    Throw(throwData[(int)(Mathf.Floor(Random.value * throwData.Length))]);
  }

	/// <summary>
	/// Any index out of range, including the default useIndex of -1, picks a random throw.
	/// </summary>
	public	virtual void Throw(int i) {
    if (0 > i || throwData.Length <= i)
      Throw();
    else
      Throw(throwData[i]);
	}
	
  public  virtual void Throw(ThrowData td) {
		// A disabled throw leaves shotTimer unchanged, so Update can choose again on the next
		// frame.
		if (!td.enabled)
			return;
		
		// start the audio and animations right away, so the beginning of the throw animation does not have to synch with beginning of the throws
    animationTarget.Play(td.name);
		PlayAudio(animationTarget.transform.position, td.audioSettings);
		
		// The throw's own delay, not the clip length, decides when the next action may start.
		shotTimer = Time.time + td.delay; 
		
		for (int i=0; i<td.boxes.Length; i++) 
			StartCoroutine(Throw(td, td.boxes[i]));
	}
	
  public  virtual IEnumerator Throw(ThrowData td, ThrowBoxData tbd) {
		yield return new WaitForSeconds(tbd.spawnDelay);
		
		Rigidbody newBox = (Rigidbody)Instantiate(tbd.prefab);
    Transform t = newBox.transform;
		
		// rotate the object before performing any operations
		// <remarks> If we were just spawning it, it would be the equivalent of 'parenting it', because the rotation in the prefab would be preserved </remarks>
		if (td.randomRotation)
			t.rotation = Random.rotation;
		
		// <remarks> We are doing a slow spawn, we want the box to spawn near the minotaur's hands at all times </remarks>
		t.parent = tbd.parent;
		t.localPosition = Vector3.zero; // <reamrks> use localPosition, as we can be parented to a moving object, and only one of the positional definitions matter </remarks>

    StartCoroutine(PlayAudio(t.position, boxPop));

		// Counted from spawn, because spawnDelay has already passed by this point.
		float tmr = Mathf.Max(tbd.release - tbd.spawnDelay, 0);
		while (0 < tmr) {
			// Kinematic is set every frame so the box follows the hands instead of falling.
			newBox.isKinematic = true;
			tmr -= Time.deltaTime;
			yield return null;
		}
		
		// <remarks>
		// if we destroyed the box inside the minotaur's hands, return, don't calculate velocity, as we'll get errors
		// </remarks>
		if (!newBox)
			yield break; // <remarks> Stop executing here - we will not use an else bracket as the box has been destroyed </remarks>

    StartCoroutine(PlayAudio(t.position, release));

		// The box ignores the cannon's own colliders, except those on layer 9.
		if (newBox.collider) {
			Collider[] cols = animationTarget.gameObject.GetComponentsInChildren<Collider>();
			for (int i=0, c=cols.Length; i<c; i++)
				if (newBox.collider != cols[i] && cols[i].gameObject.layer != 9)
					Physics.IgnoreCollision(newBox.collider, cols[i]);
		}

		newBox.isKinematic = false;
		// <remarks> Unparent it from the minotaur </remarks>
		t.parent = null;
		// <remarks> Vector that points to player, set by magnitude </remarks>
		Vector3 velocity = (player.position - t.position).normalized * td.magnitude;
		
    // A random offset is drawn within each range and passed through the cannon's
    // InverseTransformDirection before being added to the aim.
    Vector3 iDir = Vector3.zero;
		iDir.x = Random.Range(td.XRnd.x, td.XRnd.y);
		iDir.y = Random.Range(td.YRnd.x, td.YRnd.y);
		iDir.z = Random.Range(td.ZRnd.x, td.ZRnd.y);
    iDir = animationTarget.transform.InverseTransformDirection(iDir);
    velocity += iDir;

		// <remarks> Spin box at random speed /w random velocity </remarks>
		newBox.angularVelocity = Random.insideUnitSphere * Random.Range(td.angularVelocityRnd.x, td.angularVelocityRnd.y);
		newBox.velocity = velocity;
	}
	
  public  virtual void DecreaseWaitTimes() {
  }

  public  virtual void PlayAudio(Vector3 position, AudioSetting[] a) {
    foreach (AudioSetting aa in a)
      StartCoroutine(PlayAudio(position, aa));
  }

  /// <summary>
  /// Each sound gets a temporary child AudioSource that is destroyed after the delay plus clip
  /// length divided by pitch. A 2 s clip at pitch 2 with a 0.5 s delay lives for 1.5 s. Settings
  /// without a clip are skipped.
  /// </summary>
  public  virtual IEnumerator PlayAudio(Vector3 position, AudioSetting a) {
    if (!a.audioClip)
      yield break;

		GameObject ASGO = new GameObject("AnimationAudioSource");
		Transform t = ASGO.transform;
		t.position = position;
		t.parent = transform;
		AudioSource audioSource = ASGO.AddComponent(typeof(AudioSource)) as AudioSource;
		audioSource.clip = a.audioClip;
		audioSource.pitch = a.pitch;
		audioSource.volume = a.volume;
		audioSource.rolloffMode		= AudioRolloffMode.Linear;
		audioSource.minDistance		= a.minDistance;
		audioSource.maxDistance		= a.maxDistance;
		// Play's delay is counted in samples at 44.1 kHz, so a 0.5 s delay becomes 22050.
		audioSource.Play((ulong)(a.delay * 44100.0f));
		yield return new WaitForSeconds(a.delay + a.audioClip.length / a.pitch);
		Destroy(ASGO);
	}
}
