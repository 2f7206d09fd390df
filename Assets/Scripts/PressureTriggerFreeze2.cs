/*
 * Works like PressureTriggerFreeze without particles, sound or the DoorOpener option. After the
 * switch animation it always pushes EffectedObject up with 500000 force, makes it kinematic 1
 * second later, then re-arms the push after 5 more seconds.
 */
using UnityEngine;
using System.Collections;

public class PressureTriggerFreeze2 : MonoBehaviour {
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
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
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
			}
		}
	
	}
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag!="Player" && collision.gameObject.tag!="Arrow"){
			TriggerObject=collision.gameObject;
			
			buttonObject.Play();	
			// Without a switchDirector, only the button animation plays and nothing is pushed.
			if (switchDirector){
				switchDirector.Play();
				StartCoroutine(AnimEvent());
			}
		}
	}
	
	public IEnumerator AnimEvent(){
		yield return new WaitForSeconds(switchDirector.clip.length);
		timerOn=true;
		if (doOnce){
			EffectedObject.gameObject.rigidbody.AddForce(0,500000, 0);
			doOnce=false;
		}
	}
	
}
