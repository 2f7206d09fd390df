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
				Destroy(Instantiate(BridgeSound1,transform.position, transform.rotation),2.0f);
				BridgeSound1.audio.pitch=Random.Range(0.8f,1.2f);
				BridgeSound1.audio.Play();
		}
			if (collision.gameObject.tag!="Arrow"){
				Destroy(Instantiate(BridgeSound2,transform.position, transform.rotation),2.0f);
				BridgeSound2.audio.pitch=Random.Range(0.8f,1.2f);
				BridgeSound2.audio.Play();
			
		}
			
		}

	}
