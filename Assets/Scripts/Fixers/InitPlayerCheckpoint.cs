/*
 * At start, unless the stored state is marked as a new game, puts the Player-tagged object at the
 * stored position and rotation and gives the HUD the stored coin count.
 */
using UnityEngine;

public class InitPlayerCheckpoint : MonoBehaviour {
	
	public GameObject StorageObj;
	public GameObject HUDobj;
	
	private GameObject PlayerObj;
	private TempStorageObj Storage;
	private PlayerHUD HUD;
	
	// Use this for initialization
	void Start () {
		Storage = (TempStorageObj) StorageObj.GetComponent("TempStorageObj");
		HUD = (PlayerHUD) HUDobj.GetComponent("PlayerHUD");
		PlayerObj = GameObject.FindWithTag("Player");
		
		// A new game keeps the scene's own spawn point and starting coins.
		if(!Storage.NewGame){
			PlayerObj.transform.position = Storage.playerPosition;
			PlayerObj.transform.rotation = Storage.playerRotation;
			
			RestoreCoins();
		}
	}
	
	void RestoreCoins(){
		//Give the player their stored coins back
		HUD.SetCoinage(Storage.Coinage);
	}
}
