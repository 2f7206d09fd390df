/*
 * On every collision, plays BridgeSound1 when the other object is tagged "Arrow" and BridgeSound2
 * otherwise. Each spawned copy gets a random pitch from 0.8 to 1.2 and is destroyed after 2
 * seconds.
 */
using UnityEngine;

public class HingeBridge : MonoBehaviour {
	public GameObject BridgeSound1;
	public GameObject BridgeSound2;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision collision){
			if (collision.gameObject.tag=="Arrow"){
				GameObject sound = Instantiate(BridgeSound1,transform.position, transform.rotation) as GameObject;
				Destroy(sound,2.0f);
				sound.audio.pitch=Random.Range(0.8f,1.2f);
				sound.audio.Play();
		}
			if (collision.gameObject.tag!="Arrow"){
				GameObject sound = Instantiate(BridgeSound2,transform.position, transform.rotation) as GameObject;
				Destroy(sound,2.0f);
				sound.audio.pitch=Random.Range(0.8f,1.2f);
				sound.audio.Play();
			
		}
			
		}

	}
