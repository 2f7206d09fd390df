using UnityEngine;

public class LookAtPlayer : MonoBehaviour {
	
	public GameObject PlayerObj;
	
	// Use this for initialization
	void Start () {
		// This overwrites any Inspector value and needs an object tagged "Player".
		PlayerObj = GameObject.FindWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.LookAt(PlayerObj.transform.position);
	}
}
