using UnityEngine;
using System.Collections;

public class SnapPlayerLook : MonoBehaviour {
	public Transform Player;
	//Turn to look along negative x
	void Start ()
	{
		StartCoroutine (CR ());
		
	}
	
	public IEnumerator CR()
	{
		// Waits one frame, so every other Start has run before the turn.
		yield return null;
		Player.LookAt (Player.position - (Vector3.right));
		
	}

}
