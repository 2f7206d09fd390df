using UnityEngine;

//The end game object will send this script a signal to save the game.

public class PlayerSaveObject : MonoBehaviour {
	
	public float gapTime = 4;
	
	private float Timer;
	private bool started;
	private PlayerLevelSaver Saver;
	
	// Use this for initialization
	void Start () {
		// PlayerLevelSaver must sit on this same GameObject.
		Saver = gameObject.GetComponent(typeof(PlayerLevelSaver)) as PlayerLevelSaver;
	}
	
	// Update is called once per frame
	void Update () {
		// While started, further collectables cannot save again. After gapTime seconds (4 by
		// default), the timer resets and the next one can.
		if(started && Timer <= gapTime){
			Timer += Time.deltaTime;
		}
		
		if(Timer > gapTime){
			Timer = 0;
			started = false;
		}
	}
	
	private void OnTriggerEnter(Collider CollObj){
		//Might have multiple collectables, so watch out for that!
		if(CollObj.tag == "collectable" && !started){
			Saver.WriteLevel(true);
			started = true;
		}
	}
}
