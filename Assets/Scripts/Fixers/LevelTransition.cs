using UnityEngine;

/// <summary>
/// Loads a scene TransitionDelay seconds after the player enters the trigger, by name or by build
/// index.
/// </summary>
public class LevelTransition : MonoBehaviour {
	
	public bool UseName = false;
	public string SceneName = "Type name here...";
	public int SceneNumber = 1;
	public float TransitionDelay = 2f;
	
	private float Timer;
	private bool triggered;
	
	private PlayerHUD HUDobj;
	
	// Use this for initialization
	void Start () {
		// An object named PlayerHUD with a PlayerHUD component must exist when Start runs.
		HUDobj = (PlayerHUD) GameObject.Find("PlayerHUD").GetComponent("PlayerHUD");
	}
	
	// Update is called once per frame
	void Update () {
		
		//Timer stuff
		if(triggered){
			// Once triggered, the timer is never reset, and entering the trigger again changes
			// nothing.
			Timer += Time.deltaTime;
			
			//Timer & load
			if(Timer >= TransitionDelay){
				if(UseName){
					Application.LoadLevel(SceneName);		//Named levels
				}
			 	else{
					Application.LoadLevel(SceneNumber);	//or numbered levels
				}
			 }
		}
	}
	
	void OnTriggerEnter(Collider CollObj){			//If player hits the trigger...
		if(CollObj.gameObject.tag == "Player"){
			HUDobj.DisplayLevelTransition();		//Call on the HUD to display for however long
			triggered = true;						//Trigger internally
		}
	}
}
