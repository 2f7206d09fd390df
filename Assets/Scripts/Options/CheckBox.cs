/*
 * A click flips the flag and shows or hides CheckObj to match, SetActive sets both from code, and
 * GetValue reads the flag.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour {
	
	public GameObject CheckObj;
	private bool ACTIVE = false;
	
	// Use this for initialization
	void Start () {
		CheckObj.renderer.enabled = ACTIVE;
	}
	
	void OnMouseDown(){
		if(ACTIVE == true){
			ACTIVE = false;
		}
		else{
			ACTIVE = true;
		}
		CheckObj.renderer.enabled = ACTIVE;
	}
	
	public void SetActive(bool val){
		ACTIVE = val;
		CheckObj.renderer.enabled = val;
	}
	
	public bool GetValue(){
		return ACTIVE;
	}
}
