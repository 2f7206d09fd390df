/*
 * A trigger volume. When the Player-tagged object enters, it resets the save timer and writes the
 * level, except in the web player, and then destroys itself if AutoDestruct is set. Unless Visible
 * is set, it is hidden at Start.
 */
using UnityEngine;

public class CheckPointVolume : MonoBehaviour {

	public bool Visible;
	private PlayerLevelSaver Saver;
	
	public bool AutoDestruct = true;
	
	// Use this for initialization
	void Start () {
		if(!Visible){
			renderer.enabled = false;
		}
		Saver = GameObject.FindWithTag("Player").GetComponent("PlayerLevelSaver") as PlayerLevelSaver;
	}
	
	void OnTriggerEnter(Collider CollObj){
		if(CollObj.gameObject.tag == "Player")
		{
			if(!Application.isWebPlayer)
			{
				Saver.ResetSaveTimer();
				Saver.WriteLevel(true);
			}
			
			if(AutoDestruct)
			{
				Destroy(gameObject);
			}
		}
	}
}
