using UnityEngine;

public class LevelAdvance : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// GetKey is true on every frame held, not once per press.
	if (Input.GetKey("left ctrl") && Input.GetKey("right")){
			print(Application.loadedLevel);
			Application.LoadLevel(Application.loadedLevel+1);
			
		}
	}
}
