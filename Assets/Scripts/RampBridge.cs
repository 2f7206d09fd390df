/*
 * Plays a randomly pitched RampSound1 on every arrow hit and RampSound2 on other hits, each copy
 * destroyed after 2 seconds. RampSound2 is throttled by doOnce, which Update re-arms 2 seconds
 * after it plays.
 */
using UnityEngine;

public class RampBridge : MonoBehaviour {
	public GameObject RampSound1;
	public GameObject RampSound2;
	bool doOnce=true;
	float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// For example, non-arrow hits at 0 and 1.5 seconds give one sound, while a hit after 2
		// seconds sounds again.
		if (doOnce==false){
			timer+=Time.deltaTime;
			if (timer>=2){
				timer=0;
				doOnce=true;
			}
		}
	}
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag=="Arrow"){
			GameObject sound = Instantiate(RampSound1,transform.position, transform.rotation) as GameObject;
			Destroy(sound,2.0f);
			sound.audio.pitch=Random.Range(0.8f,1.2f);
			sound.audio.Play();
		}
		if (collision.gameObject.tag!="Arrow" && doOnce==true){
			GameObject sound = Instantiate(RampSound2,transform.position, transform.rotation) as GameObject;
			Destroy(sound,2.0f);
			sound.audio.pitch=Random.Range(0.8f,1.2f);
			sound.audio.Play();
			doOnce=false;
		}
		
	}
}
