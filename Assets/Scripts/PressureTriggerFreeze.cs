/*
 * A button triggered by collisions with anything not tagged Player or Arrow. It plays the button
 * animation and, if a switchDirector is assigned, plays that animation, lights the particles and
 * starts AnimEvent. After the clip's length, AnimEvent starts a 1 second timer and either sends
 * "DoorOpener" to EffectedObject or pushes it up with 500000 force. When the timer expires, the
 * object is made kinematic where it stands and the particles switch off. A 5 second close timer
 * then re-arms doOnce.
 */
using UnityEngine;
using System.Collections;

public class PressureTriggerFreeze : MonoBehaviour {
	GameObject TriggerObject;
	public GameObject EffectedObject;
	float maxTime=1;
	float timer;
	bool timerOn=false;
	bool doOnce=true;
	public Animation switchDirector;
	public Animation buttonObject;
	bool closeTimer=false;
	float closetime;
	public bool beckOverride=false;
	public GameObject ParticleEffectObject;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Collisions during these 5 seconds still replay the animations, but AnimEvent skips the
		// push or door message.
		if (closeTimer==true){
			closetime+=Time.deltaTime;
			if (closetime>=5){
				doOnce=true;
				closetime=0;
				closeTimer=false;
			}
		}
		if (timerOn==true){
			timer+=Time.deltaTime;
			if (timer>=maxTime){
				EffectedObject.gameObject.rigidbody.isKinematic=true;
				closeTimer=true;
				timer=0;
				timerOn=false;
				ButtonParticlesDeActivate();
			}
		}
	
	}
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag!="Player" && collision.gameObject.tag!="Arrow"){
			TriggerObject=collision.gameObject;
			
			buttonObject.Play();	
			if (switchDirector){
				switchDirector.Play();
				StartCoroutine(AnimEvent());
				ButtonParticlesActivate();
			}
		}
	}
	
	/// <summary>
	/// Each qualifying collision starts its own run. timer is zeroed only on expiry, so a run that
	/// finishes while the hold is counting does not extend it.
	/// </summary>
	public IEnumerator AnimEvent(){
		yield return new WaitForSeconds(switchDirector.clip.length);
		timerOn=true;
		if (doOnce){
			if (beckOverride){
				EffectedObject.gameObject.SendMessage("DoorOpener");
			}else{
			EffectedObject.gameObject.rigidbody.AddForce(0,500000, 0);
			}
			audio.Play();
			doOnce=false;
		}
	}
	
	void ButtonParticlesActivate(){
		// GetComponentsInChildren also includes components on ParticleEffectObject itself.
		ParticleEmitter[] parentEmitter = ParticleEffectObject.GetComponentsInChildren<ParticleEmitter>();
		TrailRenderer[] parentTrails = ParticleEffectObject.GetComponentsInChildren<TrailRenderer>();
		foreach (ParticleEmitter child in parentEmitter){
			child.emit=true;
		}
		foreach (TrailRenderer child in parentTrails){
			child.enabled=true;
		}
	}
	
	void ButtonParticlesDeActivate(){
		ParticleEmitter[] parentEmitter = ParticleEffectObject.GetComponentsInChildren<ParticleEmitter>();
		TrailRenderer[] parentTrails = ParticleEffectObject.GetComponentsInChildren<TrailRenderer>();
		foreach (ParticleEmitter child in parentEmitter){
			child.emit=false;
		}
		foreach (TrailRenderer child in parentTrails){
			child.enabled=false;
		}
	}
	
}
