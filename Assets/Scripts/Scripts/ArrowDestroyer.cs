using UnityEngine;

public class ArrowDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only objects tagged Arrow are destroyed; everything else passes.
		if(other.gameObject.tag == "Arrow")
		{
			Destroy(other.gameObject);
		}
	}
}
