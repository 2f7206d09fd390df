using UnityEngine;

public class BowSkin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Parents the bow to the main camera so it follows the view.
		transform.parent = Camera.mainCamera.transform;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
