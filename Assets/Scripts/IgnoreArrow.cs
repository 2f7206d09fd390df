using UnityEngine;

public class IgnoreArrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Global setting, reapplied every frame for layers 10 and 11.
	Physics.IgnoreLayerCollision (10, 11);
	}
}
